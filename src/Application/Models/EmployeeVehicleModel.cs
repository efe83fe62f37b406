/*
 * Carries one vehicle row as flat values: plate, status text, make and model names, an optional
 * contract end date, an assignee name, two KBA fields and a cost center.
 */
namespace Application.Models
{
    public class EmployeeVehicleModel
    {
        public int Id { get; set; }
        public string LicensePlateNumber { get; set; }
        public string CarStatusValue { get; set; }
        public string VehicleManufactureName { get; set; }
        public string VehicleModelName { get; set; }
        public DateTime? ContractEndDate { get; set; }
        public string AssignVehicleName { get; set; }
        public string KBAField21 { get; set; }
        public string KBAField22 { get; set; }
        public string CostCenter { get; set; }
    }
}
