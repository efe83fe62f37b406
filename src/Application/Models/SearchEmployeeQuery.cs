/*
 * Pages an employee search filtered by manager, name, plate, licence number and licence control
 * date, and carries page and action names. Only the date filter is a nullable value type, so it
 * can be left out.
 */
namespace Application.Models
{
    public class SearchEmployeeQuery : BaseModel
    {
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string managerAspnetUserId { get; set; }
        public string employeeName { get; set; }
        public string carPlateNumber { get; set; }
        public string drivingLicenceNumber { get; set; }
        public DateTime? licensecontrolDate { get; set; }

        public string PageName { get; set; }

        public string ActionName { get; set; }
    }
}
