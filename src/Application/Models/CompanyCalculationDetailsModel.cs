/*
 * A reduced calculation summary: the tax percentage, the total including tax and discount, and the
 * service amount.
 */
namespace Application.Models
{
    public class CompanyCalculationDetailsModel
    {
        public decimal? TaxPercentage { get; set; }
        public decimal? TotalAmountIncludingTaxAndDiscount { get; set; }

        public decimal? ServiceAmount { get; set; }
    }
}
