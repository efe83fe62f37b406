/*
 * Patch payload with one optional dynamic pricing margin percentage.
 */
namespace Application.Models
{
    public class PricingAndDiscountSettingsPatchRequestModel
    {
        public decimal? DynamicPricingMarginPercentage { get; set; }
    }
}
