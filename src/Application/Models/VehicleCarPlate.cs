/*
 * Holds a licence plate split into three string parts.
 */
namespace Application.Models
{
    public class VehicleCarPlate
    {
        public string LicensePlateNumber1 { get; set; }
        public string LicensePlateNumber2 { get; set; }
        public string LicensePlateNumber3 { get; set; }
    }
}
