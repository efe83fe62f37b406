/*
 * One vehicle row in a company list: its identity and model, mileage, contract end date, employee
 * and manager, company, fuel, postcode, booking status and flags.
 */
namespace Application.Models
{
    public class CompanyVehicleModelList
    {
        public int Id { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string VariantName { get; set; }
        /// <summary>
        /// CurrentMileage and TotalMileageInContract are nullable, while EnteredMileage below is a
        /// plain int that reads 0 when it is not set.
        /// </summary>
        public int? CurrentMileage { get; set; }
        public int? TotalMileageInContract { get; set; }
        public string EmployeeAspnetUserId { get; set; }
        public bool? IsManagerOwnedCar { get; set; }
        public int? CompanyId { get; set; }
        public string CompanyName { get; set; }
        public string ManagerName { get; set; }
        public DateTime? ContractEndDate { get; set; }
        /// <summary>
        /// A nested status object, which is null unless it is assigned.
        /// </summary>
        public BookingStatusModel BookingStatus { get; set; }
        public string FuelType { get; set; }
        public string ManagerEmail { get; set; }
        public bool? IsDemoCompany { get; set; }
        public bool? WithOutConcierge { get; set; }
        public string Postcode { get; set; }
        public int EnteredMileage { get; set; }
    }
}
