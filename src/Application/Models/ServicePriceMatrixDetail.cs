/*
 * Holds only a sub-component name, unlike the fuller ServicePriceMatrixDetails.
 */
namespace Application.Models
{
    public class ServicePriceMatrixDetail
    {
        public string SubComponentName { get; set; }
    }
}
