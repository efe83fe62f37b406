/*
 * A vehicle summary: whether a manager owns the car, the plate, manufacturer, model number and
 * fuel type.
 */
namespace Application.Models
{
    public class CompanyVehicleDetailModel
    {
        public bool? IsManagerOwnedCar { get; set; }
        public string LicensePlateNumber { get; set; }
        public string VehichleManufactureName { get; set; }
        public string VehicleModelNnumber { get; set; }
        public string VehicleFuelType { get; set; }
    }
}
