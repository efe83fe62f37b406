/*
 * Groups invoice booking details with the booked service lines and a nullable subtotal; the
 * subtotal is stored and is not computed here.
 */
namespace Application.Models
{
    public class BookingDetail
    {
        public InvoiceBookingDetails BookingDetails { get; set; }
        public List<InvoiceBookedService> BookedServices { get; set; }
        public decimal? SubTotal { get; set; }
    }
}
