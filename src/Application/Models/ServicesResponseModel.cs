/*
 * One service offered for selection: ids, name, sub-component, optional price, and the plain flags
 * AddToCart and ServiceDisable, which are false when unset. Id is nullable; ServiceId is not.
 */
namespace Application.Models
{
    public class ServicesResponseModel
    {
        public int? Id { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string SubComponentName { get; set; }
        public bool? IsAdditionalService { get; set; }
        public int? WerkStarsId { get; set; }
        public bool AddToCart { get; set; }
        public bool ServiceDisable { get; set; }
        public decimal? Price { get; set; }
    }
}
