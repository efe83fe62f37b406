/*
 * Pages a vehicle search by manager, plate and car status, with page and action names.
 * onlyMyVehicles is a plain bool, so it is false when not sent.
 */
namespace Application.Models
{
    public class SearchEmployeeVehicleQuery
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string managerAspnetUserId { get; set; }
        public string carPlateNumber { get; set; }
        public string CarStatus { get; set; }
        public bool onlyMyVehicles { get; set; }
    }
}
