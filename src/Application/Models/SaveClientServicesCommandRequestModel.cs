/*
 * Carries the list of service ids to save for one company.
 */
namespace Application.Models
{
    public class SaveClientServicesCommandRequestModel : BaseModel
    {
        public int CompanyId { get; set; }
        public List<int> ServiceIdList { get; set; }
    }
}
