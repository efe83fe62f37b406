/*
 * Vehicle data for one booking. It holds identity, dates and booking mileage, plus technical data:
 * doors, power, drive, displacement, fuel, two KBA fields, emission class and dimensions. It also
 * carries the last inspection's date and service name.
 */
namespace Application.Models
{
    public class GetCompanyVehicleByBookingIdResponse
    {
        public string LicensePlateNumber { get; set; }
        public string VehichleManufacture { get; set; }
        public string VehicleModel { get; set; }
        public DateTime? Availability { get; set; }
        public DateTime? VehicleRegistrationDate { get; set; }
        /// <summary>
        /// The numeric fields from here on are nullable ints, so each may be absent.
        /// </summary>
        public int? BookingMileage { get; set; }
        public int? Doors { get; set; }
        public string VehicleType { get; set; }
        public int? HorsePower { get; set; }
        public string Drive { get; set; }
        public int? Displacement { get; set; }
        public string FuelType { get; set; }
        public string KbaField21 { get; set; }
        public string KbaField22 { get; set; }
        public string EmissionClass { get; set; }
        public int? Length { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public LastInspectionServiceDetail LastInspectionServiceDetail { get; set; }
    }
}
