/*
 * One invoice of a booking: booking number, invoice number, an optional date and the document URL.
 */
namespace Application.Models
{
    public class BookingInvoiceHistoryModel
    {
        public string BookingNo { get; set; }
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public string InvoiceUrl { get; set; }
    }
}
