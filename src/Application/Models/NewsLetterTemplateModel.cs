/*
 * Newsletter template for one company: type, display name, subject, body, two optional dates, and
 * an active flag that defaults to false.
 */
namespace Application.Models
{
    public class NewsLetterTemplateModel : BaseModel
    {
        public int CompanyId { get; set; }
        public string NewsLetterType { get; set; }
        public string NewsLetterDisplayName { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime? SendToDate { get; set; }
        public DateTime? DateToSend { get; set; }
        public bool IsActive { get; set; }
    }
}
