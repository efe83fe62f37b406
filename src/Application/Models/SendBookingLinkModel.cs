namespace Application.Models
{
    public class SendBookingLinkModel
    {
        public string LicensePlateNumber { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string AspNetUserId { get; set; }
        public string ErpOrderId { get; set; }
    }
}
