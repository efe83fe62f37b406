namespace Application.Models
{
    public class BookingStatusModel
    {
        public string Status { get; set; }
        public bool? IsSelected { get; set; }
        public int? SortBy { get; set; }
    }
}
