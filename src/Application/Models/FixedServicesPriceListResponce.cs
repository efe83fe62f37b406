/*
 * One price-list row for a service: ids, name, price type and two optional decimal prices, one of
 * them including markup.
 */
namespace Application.Models
{
    public class FixedServicesPriceListResponce
    {
        public int Id { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string PriceType { get; set; }
        public decimal? Price { get; set; }
        public decimal? PriceInclMarkup { get; set; }
    }
}
