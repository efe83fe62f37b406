/*
 * A booking status option: display text, code, sort order, a selected flag and an optional booking
 * id.
 */
namespace Application.Models
{
    public class BookingStatusModel
    {
        public string Status { get; set; }
        public bool? IsSelected { get; set; }
        public int? SortBy { get; set; }

        public int Id { get; set; }

        public int? BookingId { get; set; }

        public string StatusCode { get; set; }
    }
}
