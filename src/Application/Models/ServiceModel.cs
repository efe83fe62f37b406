/*
 * One product group with a plain selected flag that is false when unset.
 */
namespace Application.Models
{
    public class ServiceModel
    {
        public int ProductGroupId { get; set; }
        public string ProductGroupName { get; set; }
        public bool IsSelected { get; set; }
    }
}
