namespace Application.Models
{
    public class ServicePriceMatrixDetails
    {
        public string SubComponentName { get; set; }
        public string ServiceName { get; set; }
    }
}
