/*
 * Asks for vehicle model details by Natcode and registration date.
 */
namespace Application.Models
{
    public class VehicleModelDetailByNatcodeRequestModel
    {
        public string Natcode { get; set; }
        public DateTime RegistrationDate { get; set; }
    }
}
