/*
 * A breakdown of company amounts: service, additional work and their combined sum, discount, the
 * amount excluding tax, the tax percentage, the tax, and the total. Each is a stored nullable
 * value, and the class computes none of them from the others.
 */
namespace Application.Models
{
    public class CompanyCalculationDetails
    {
        public decimal? ServiceAmount { get; set; }
        public decimal? AdditionalWorkAmount { get; set; }
        public decimal? ServiceAndAdditionalWorkAmount { get; set; }
        public decimal? DiscountAmount { get; set; }
        public decimal? ServiceAddiionalWorkDiscountExcTaxAmount { get; set; }
        public decimal? TaxPercentage { get; set; }
        public decimal? TotalTaxAmount { get; set; }
        public decimal? TotalAmountIncludingTaxAndDiscount { get; set; }
    }
}
