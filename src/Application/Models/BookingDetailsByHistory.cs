namespace Application.Models
{
    public class BookingDetailsByHistory : BaseModel
    {
        public int BookingId { get; set; }
    }
}
