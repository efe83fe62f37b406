namespace Application.Models
{
    public class BookingMedia
    {
        public int Id { get; set; }
        public string MediaUrl { get; set; }
    }
}
