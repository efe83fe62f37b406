/*
 * One email log entry: its subject, recipient address, body and optional creation time.
 */
namespace Application.Models
{
    public class EmailLogByIdResponseModel
    {
        public string Subject { get; set; }
        public string ToEmail { get; set; }
        public string Body { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
