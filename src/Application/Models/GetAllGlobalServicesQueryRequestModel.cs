/*
 * Query request carrying a company id plus the BaseModel fields.
 */
namespace Application.Models
{
    public class GetAllGlobalServicesQueryRequestModel : BaseModel
    {
        public int CompanyId { get; set; }
    }
}
