/*
 * Company settings returned to callers: invoicing and price visibility, approval and OE price
 * values, cart deletion timing, link expiry, garage category codes, the pricing margin, and tyre
 * defaults.
 */
namespace Application.Models
{
    public class CompanySettingResponseModel
    {
        public bool? GenerateSingleInvoice { get; set; }
        public decimal? OePriceByCartValue { get; set; }
        public bool? IsSendOeForCareReview { get; set; }
        public decimal? MaxAgreedApprovalPriceByCartValue { get; set; }
        public bool? IfShowPricesToClientManager { get; set; }
        public bool? IfShowPricesToEmployee { get; set; }
        public int? CartBookingDelDays { get; set; }
        public int? CartBookingDelReminderDays { get; set; }
        public int? LinkExpiryDay { get; set; }
        /// <summary>
        /// The garage category code is carried in two forms, a list and a single string, and the
        /// class does not derive one from the other.
        /// </summary>
        public List<string> GarageCategoryCodeList { get; set; }
        public string GarageCategoryCode { get; set; }
        public decimal? DynamicPricingMarginPercentage { get; set; }
        /// <summary>
        /// The tyre depth and size values are doubles while the money values are decimals, so these
        /// measurements are stored as binary floating point.
        /// </summary>
        public double? MinimumWinterTyreDepth { get; set; }
        public double? MinimumSummerTyreDepth { get; set; }
        public double? TyreApprovalSharingLimit { get; set; }
        public double? TyreRimSize { get; set; }
        public double? DefaultProfileDepth { get; set; }
        /// <summary>
        /// Tyre options are referred to by nullable integer ids rather than by names.
        /// </summary>
        public int? TyreRimTypeId { get; set; }
        public int? TyreRunFlatId { get; set; }
        public int? TyreBrandCategoryId { get; set; }
        public int? TyreBrandId { get; set; }
    }
}
