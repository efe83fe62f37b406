/*
 * One chosen service with name and sub-component; the additional-service flag, WerkStarsId and
 * PriceMatrixId are nullable, while ServiceId always holds an int.
 */
namespace Application.Models
{
    public class SelectedServices
    {
        public bool? IsAdditionalService { get; set; }
        public int? WerkStarsId { get; set; }
        public int? PriceMatrixId { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public string SubComponentName { get; set; }
    }
}
