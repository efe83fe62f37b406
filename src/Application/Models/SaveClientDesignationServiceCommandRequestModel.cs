/*
 * Carries the list of service ids to save for one designation.
 */
namespace Application.Models
{
    public class SaveClientDesignationServiceCommandRequestModel : BaseModel
    {
        public int DesignationId { get; set; }
        public List<int> ServiceIdList { get; set; }
    }
}
