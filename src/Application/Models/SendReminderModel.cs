/*
 * Wraps the list of reminder settings to send.
 */
namespace Application.Models
{
    public class SendReminderModel : BaseModel
    {
        public List<ReminderModel> ReminderSettings { get; set; }
    }
}
