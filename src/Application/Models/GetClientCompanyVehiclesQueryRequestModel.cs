/*
 * Paged vehicle query that does not extend BaseModel, so it declares its own page and action
 * names. OnlyMyVehicles is a plain bool that defaults to false, and the rest are optional filters.
 */
namespace Application.Models
{
    public class GetClientCompanyVehiclesQueryRequestModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string ManagerAspnetUserId { get; set; }
        public bool OnlyMyVehicles { get; set; }
        public string CarPlateNumber { get; set; }
        public string EmployeeName { get; set; }
        public string EmployeeEmail { get; set; }
        public int? ClientId { get; set; }
        public string CarStatus { get; set; }
    }
}
