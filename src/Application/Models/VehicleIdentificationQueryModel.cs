/*
 * Query for identifying a vehicle; annotation validation requires KbaField21, KbaField22 and
 * RegDate. RegistrationDate is a non-nullable DateTime without Required, so it holds
 * DateTime.MinValue when not sent.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class VehicleIdentificationQueryModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        [Required] public string KbaField21 { get; set; }
        [Required] public string KbaField22 { get; set; }
        [Required] public DateTime? RegDate { get; set; }
        public DateTime RegistrationDate { get; set; }
        public string HSN { get; set; }
        public string TSN { get; set; }
    }
}
