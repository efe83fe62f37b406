/*
 * Additional-work items with an optional subtotal, tax percentage, tax amount and total, each held
 * as a separate stored value.
 */
namespace Application.Models
{
    public class PendingAdditionalWorkDetails
    {
        public List<AdditionalWorkItemDetails> AdditionalWorkItemDetails { get; set; }

        public decimal? Subtotal { get; set; }

        public decimal? TaxPercentage { get; set; }

        public decimal? Tax { get; set; }

        public decimal? Total { get; set; }
    }
}
