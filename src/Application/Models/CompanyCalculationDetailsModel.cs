namespace Application.Models
{
    public class CompanyCalculationDetailsModel
    {
        public decimal? ServiceAmount { get; set; }
        public decimal? TaxPercentage { get; set; }
        public decimal? TotalAmountIncludingTaxAndDiscount { get; set; }
    }
}
