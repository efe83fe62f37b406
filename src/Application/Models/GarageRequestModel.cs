namespace Application.Models
{
    public class GarageRequestModel : BaseModel
    {
        public string AspnetUserId { get; set; }
        public int? BookingId { get; set; }
    }
}
