/*
 * Company approval settings: the string SetPreApprovedPricesBy, one cap by cart value, and a list
 * of caps by product group.
 */
namespace Application.Models
{
    public class ApproveSettingsModel : BaseModel
    {
        public int CompanyId { get; set; }
        public string SetPreApprovedPricesBy { get; set; }
        public decimal? MaxAgreedApprovalPriceByCartValue { get; set; }
        /// <summary>
        /// Both kinds of cap are stored side by side, and this class does not enforce which one
        /// SetPreApprovedPricesBy selects.
        /// </summary>
        public List<AgreedApprovalPriceByService> MaxAgreedApprovalPriceByService { get; set; }
    }
}
