namespace Application.Models
{
    public class GarageRequestModel
    {
        public int BookingId { get; set; }
        public string AspnetUserId { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
    }
}
