/*
 * Describes one priced service: matrix id, service id, name, code, sub-component, price,
 * additional-service flag, WerkStarsServiceId, GarriRoServiceId and garage liquid data. Every
 * value-type field is nullable, so any of them can be absent.
 */
namespace Application.Models
{
    public class ServiceMatixModel
    {
        public int? PriceMatrixId { get; set; }
        public int? ServiceId { get; set; }
        public string ServiceName { get; set; }
        public decimal? Price { get; set; }
        public string ServiceCode { get; set; }
        public string SubComponentName { get; set; }
        public bool? IsAdditionalService { get; set; }
        public int? WerkStarsServiceId { get; set; }
        public int? GarriRoServiceId { get; set; }
        public GarageLiquidModel GarageLiquid { get; set; }
    }
}
