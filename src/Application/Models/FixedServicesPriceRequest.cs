/*
 * Request that pairs a company id and a service id with a price type and an optional fixed price.
 */
namespace Application.Models
{
    public class FixedServicesPriceRequest : BaseModel
    {
        public int CompanyId { get; set; }
        public int ServiceId { get; set; }
        public string PriceType { get; set; }
        public decimal? FixedPrice { get; set; }
    }
}
