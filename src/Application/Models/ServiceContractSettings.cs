/*
 * One product group and whether it is selected. IsSelected is nullable, unlike in ServiceModel, so
 * "not set" is distinct from false.
 */
namespace Application.Models
{
    public class ServiceContractSettings
    {
        public int ProductGroupId { get; set; }
        public string ProductGroupName { get; set; }
        public bool? IsSelected { get; set; }
    }
}
