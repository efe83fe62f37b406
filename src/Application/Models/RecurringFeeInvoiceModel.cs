/*
 * Invoice record with an id, a number, an optional date and a file path string.
 */
namespace Application.Models
{
    public class RecurringFeeInvoiceModel
    {
        public int Id { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime? InvoiceDate { get; set; }
        public string InvoicePath { get; set; }
    }
}
