/*
 * Summarises a booking's services: the service lines, a pending-approval flag and money amounts.
 * Subtotal, discount, tax rate, tax and total are held as separate nullable values, and none of
 * them is computed here.
 */
namespace Application.Models
{
    public class ServiceSummaryDetails
    {
        public List<ServicesDetails> BookingServiceDetails { get; set; }

        public bool? IsServiceApprovalPending { get; set; }

        public decimal? Subtotal { get; set; }

        public decimal? Discount { get; set; }

        public decimal? TaxPercentage { get; set; }

        public decimal? Tax { get; set; }

        public decimal? Total { get; set; }
    }
}
