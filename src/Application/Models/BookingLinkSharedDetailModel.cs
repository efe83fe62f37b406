/*
 * A shared booking link record: who shared it and with whom, the plate and booking number, the
 * link status, the dates for sharing, expiry and reminder, and the manager and client names.
 */
namespace Application.Models
{
    public class BookingLinkSharedDetailModel : BaseModel
    {
        /// <summary>
        /// This is separate from the inherited BaseModel Id, so both ids can be carried at once.
        /// </summary>
        public int BookingLinkSharedDetailId { get; set; }
        public string LinkStatus { get; set; }
        /// <summary>
        /// Two status strings are kept, LinkStatus and DBLinkStatus, and this class does not keep
        /// them in step.
        /// </summary>
        public string DBLinkStatus { get; set; }
        public string AspnetUserId { get; set; }
        public string ClientAspnetUserId { get; set; }
        public string LicensePlateNumber { get; set; }
        public string BookingNo { get; set; }
        public string LinkSharedUser { get; set; }
        public string LinkSharedUserName { get; set; }
        public string LinkSharedOnEmail { get; set; }
        public DateTime? LinkSharedDate { get; set; }
        public DateTime? LinkExpiryDate { get; set; }
        public DateTime? ReminderSentDate { get; set; }
        public bool? ExcludeReshare { get; set; }
        public string ManagerName { get; set; }
        public string ClientName { get; set; }
    }
}
