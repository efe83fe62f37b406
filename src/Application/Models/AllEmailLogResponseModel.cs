/*
 * One row of an email log listing: a long id, the notification type, subject, name, booking number
 * and an optional creation date.
 */
namespace Application.Models
{
    public class AllEmailLogResponseModel
    {
        public long Id { get; set; }
        public string NotificationType { get; set; }
        public string Subject { get; set; }
        public string Name { get; set; }
        public string BookingNo { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
