/*
 * Employee licence row: ids, name, plate, licence number, an optional control date and client
 * name. VehicleId is nullable, so a row may carry no vehicle id.
 */
namespace Application.Models
{
    public class GetEmployeeLicenseExpiryResponseModel
    {
        public int Id { get; set; }
        public int? VehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public DateTime? LicenseControlDate { get; set; }
        public string ClientName { get; set; }
    }
}
