/*
 * Flat vehicle row with plate, status, make and model names, an optional contract end date,
 * manager and employee names, cost center, employee designation title and client name.
 */
namespace Application.Models
{
    public class GetCompanyVehiclesByMangerResponseModel
    {
        public int Id { get; set; }
        public string LicensePlateNumber { get; set; }
        public string CarStatusValue { get; set; }
        public string VehicleManufactureName { get; set; }
        public string VehicleModelName { get; set; }
        public DateTime? ContractEndDate { get; set; }
        public string ManagerName { get; set; }
        public string EmployeeName { get; set; }
        public string CostCenter { get; set; }
        public string EmployeeDesignationTitle { get; set; }
        public string ClientName { get; set; }
    }
}
