/*
 * Service query by company id that also carries a parent company id.
 */
namespace Application.Models
{
    public class GetAllServicesByCompanyIdQueryRequestModel : BaseModel
    {
        public int CompanyId { get; set; }
        public int ParentCompanyId { get; set; }
    }
}
