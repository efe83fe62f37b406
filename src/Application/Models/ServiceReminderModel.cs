/*
 * One company's reminder template: type, display name, subject and body, plus an active flag that
 * is false when unset.
 */
namespace Application.Models
{
    public class ServiceReminderModel : BaseModel
    {
        public int CompanyId { get; set; }
        public string ServiceReminderType { get; set; }
        public string ServiceReminderDisplayName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public bool IsActive { get; set; }
    }
}
