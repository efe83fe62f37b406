/*
 * Employee record extending BaseModel: user id, first and last name, licence number, plate,
 * optional licence control and last-modified dates, designation title and client name.
 */
namespace Application.Models
{
    public class GetEmployeeResponseModel : BaseModel
    {
        public string AspnetUserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public string LicensePlateNumber { get; set; }
        public DateTime? LicenseControlDate { get; set; }
        public DateTime? LastModifiedDate { get; set; }
        public string DesignationTitle { get; set; }
        public string ClientName { get; set; }
    }
}
