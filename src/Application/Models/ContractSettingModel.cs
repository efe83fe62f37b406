/*
 * Company contract settings: an optional day count and a list of per-service contract settings.
 */
namespace Application.Models
{
    public class ContractSettingModel : BaseModel
    {
        public int CompanyId { get; set; }
        public int? NoOfDaysToMandateBookingApproval { get; set; }
        public List<ServiceContractSettings> ServiceContractSettings { get; set; }
    }
}
