namespace Application.Models
{
    public class ServicePriceMatrixDetails
    {
        public string SubComponentName { get; set; }
        public int? PriceMatrixId { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
    }
}
