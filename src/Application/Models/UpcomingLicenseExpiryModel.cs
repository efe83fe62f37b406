/*
 * One vehicle row for driving-licence checks: ids, user, plate, licence number, optional control
 * date, and contact mobile and email.
 */
namespace Application.Models
{
    public class UpcomingLicenseExpiryModel
    {
        public int Id { get; set; }
        public string VehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public DateTime? LicenseControlDate { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
    }
}
