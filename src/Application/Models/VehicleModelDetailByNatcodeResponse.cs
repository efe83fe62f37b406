/*
 * Answer to a Natcode look-up: non-nullable manufacturer and model ids; the variant id, kW and
 * horsepower may be null.
 */
namespace Application.Models
{
    public class VehicleModelDetailByNatcodeResponse
    {
        public string Natcode { get; set; }
        public int VehicleManufactureId { get; set; }
        public int VehicleModelId { get; set; }
        public int? VehicleModelVariantId { get; set; }
        public int? PowerKw { get; set; }
        public int? HorsePower { get; set; }
    }
}
