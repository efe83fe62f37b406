/*
 * An archived message record: service name, recipient user name, subject, template key, full body
 * text and an optional creation time.
 */
namespace Application.Models
{
    public class ArchiveModel
    {
        public int Id { get; set; }
        public string ServiceName { get; set; }
        public string ToUserName { get; set; }
        public string Subject { get; set; }
        public string TemplateKeyName { get; set; }
        public string Body { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
