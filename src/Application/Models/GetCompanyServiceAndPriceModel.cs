/*
 * A service with an optional price, an add-to-cart flag, a nullable tyre-change flag and an
 * attached liquid name and price.
 */
namespace Application.Models
{
    public class GetCompanyServiceAndPriceModel
    {
        public int Id { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public decimal? Price { get; set; }
        public bool AddToCart { get; set; }
        public bool? IsTyreChangeService { get; set; }

        public GarageLiquidModel GarageLiquid { get; set; }
    }
}
