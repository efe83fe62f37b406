/*
 * Request carrying one company id alongside the inherited BaseModel fields.
 */
namespace Application.Models
{
    public class FixedServicesPriceListRequest : BaseModel
    {
        public int CompanyId { get; set; }
    }
}
