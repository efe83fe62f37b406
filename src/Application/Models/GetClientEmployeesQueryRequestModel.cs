/*
 * Paged employee query for a manager, with optional filters on name, email, plate, licence number,
 * licence control date and client. The date and the client id are nullable.
 */
namespace Application.Models
{
    public class GetClientEmployeesQueryRequestModel : BaseModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string ManagerAspnetUserId { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeEmail { get; set; }
        public string CarPlateNumber { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public DateTime? LicenseControlDate { get; set; }
        public int? ClientId { get; set; }
    }
}
