/*
 * Designation query carrying a company id plus the BaseModel fields.
 */
namespace Application.Models
{
    public class GetCompanyDesignationByCompanyIdQueryRequestModel : BaseModel
    {
        public int CompanyId { get; set; }
    }
}
