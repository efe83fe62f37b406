/*
 * A partial update of company cart-value settings; every field is nullable, so any subset can be
 * sent and a missing field stays null instead of becoming false or 0.
 */
namespace Application.Models
{
    public class CompanyCartValueSettingPatchRequestModel
    {
        public bool? GenerateSingleInvoice { get; set; }
        public string SetApprovalPricesBy { get; set; }
        public decimal? MaxAgreedApprovalPriceByCartValue { get; set; }
        public decimal? OePriceByCartValue { get; set; }
        public bool? IsSendOeForCareReview { get; set; }
        public bool? IfShowPricesToClientManager { get; set; }
        public bool? IfShowPricesToEmployee { get; set; }
        /// <summary>
        /// Both day counts are nullable ints, and no range is enforced here.
        /// </summary>
        public int? CartBookingDelDays { get; set; }
        public int? CartBookingDelReminderDays { get; set; }
    }
}
