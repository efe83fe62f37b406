/*
 * One service row from a price matrix: service id and name, sub-component, optional price and
 * matrix id, tyre-change flag and GarriRoServiceId. Both booking service update models carry lists
 * of these.
 */
namespace Application.Models
{
    public class ServicePriceMatrixDetails
    {
        public string SubComponentName { get; set; }
        public int? PriceMatrixId { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public decimal? Price { get; set; }
        public bool? IsTyreChangeService { get; set; }
        public int? GarriRoServiceId { get; set; }
    }
}
