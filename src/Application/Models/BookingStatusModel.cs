namespace Application.Models
{
    public class BookingStatusModel
    {
        public int Id { get; set; }
        public string Status { get; set; }
        public bool? IsSelected { get; set; }
        public string StatusCode { get; set; }
        public int? BookingId { get; set; }
    }
}
