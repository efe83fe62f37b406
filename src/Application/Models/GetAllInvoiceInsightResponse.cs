/*
 * A list of booking details together with an optional total price.
 */
namespace Application.Models
{
    public class GetAllInvoiceInsightResponse
    {
        public List<BookingDetail> Booking { get; set; }
        public decimal? TotalPrice { get; set; }
    }
}
