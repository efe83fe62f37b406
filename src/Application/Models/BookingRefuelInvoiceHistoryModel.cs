/*
 * One refuel invoice: its number, an optional date, a nullable amount and the document URL.
 */
namespace Application.Models
{
    public class BookingRefuelInvoiceHistoryModel
    {
        public string InvoiceNumber { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public decimal? Amount { get; set; }
        public string InvoiceUrl { get; set; }
    }
}
