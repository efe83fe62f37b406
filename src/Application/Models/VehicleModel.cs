/*
 * Carries a company vehicle's full data: identity, plate, make and model ids, registration,
 * contract, mileage, inspection, insurance, tyre and wheel storage, cost center and the managing
 * users. Annotation validation requires VIN, the third plate part, contract start and end, total
 * contract mileage, current mileage, tyre profile, cost center text and cost center id.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class VehicleModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string PricingModel { get; set; }
        [RequiredWhenDynamic] public int? CompanyId { get; set; }
        public string Natcode { get; set; }
        [Required] public string Vin { get; set; }
        public string LicensePlateNumber { get; set; }
        public string LicensePlateNumber1 { get; set; }
        public string LicensePlateNumber2 { get; set; }
        /// <summary>
        /// Only this third plate part is Required; the other two parts and the combined
        /// LicensePlateNumber may be null.
        /// </summary>
        [Required] public string LicensePlateNumber3 { get; set; }
        public string KbaField21 { get; set; }
        public string KbaField22 { get; set; }
        public string FuelType { get; set; }
        /// <summary>
        /// VehicleManufactureId and VehicleModelId are plain ints, so they hold 0 when not sent,
        /// and no annotation checks them.
        /// </summary>
        public int VehicleManufactureId { get; set; }
        public int VehicleModelId { get; set; }
        public int? VehicleModelVariantId { get; set; }
        public string MotorCode { get; set; }
        public DateTime? VehicleRegistrationDate { get; set; }
        public int? HorsePower { get; set; }
        public int? PoweKw { get; set; }
        public string CarStatusValue { get; set; }
        /// <summary>
        /// Required on a nullable type makes a missing date or number fail validation, which a
        /// non-nullable type could not do because it always has a value.
        /// </summary>
        [Required] public DateTime? ContractStartDate { get; set; }
        [Required] public DateTime? ContractEndDate { get; set; }
        public int? MileagePerContractPerYear { get; set; }
        [Required] public int? TotalMileageInContract { get; set; }
        public int? LastMileageByFuelCompany { get; set; }
        [Required] public int? CurrentMilleage { get; set; }
        public DateTime? LastMOTDate { get; set; }
        public DateTime? LastUvvDate { get; set; }
        public int? LastInspectionMileage { get; set; }
        public DateTime? LastInspectionDate { get; set; }
        public string InsuranceName { get; set; }
        public string InsuranceContractNumber { get; set; }
        public decimal? InsuranceDeductible { get; set; }
        public string WorkShopSystem { get; set; }
        [Required] public string TyreProfile { get; set; }
        public string WheelLocationType { get; set; }
        public DateTime? StorageDate { get; set; }
        public string StorageNumber { get; set; }
        public int? WheelLocationId { get; set; }
        public string Season { get; set; }
        public string Size { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null unless a caller assigns null.
        /// </summary>
        public List<CompanyVehicleWheelSize> VehicleWheelSizes { get; set; } = new();
        [Required] public string CostCenter { get; set; }
        public int? LeasingCompanyId { get; set; }
        public string ContractNumber { get; set; }
        [Required] public int? CostCenterId { get; set; }
        public string SelectedValue { get; set; }
        public string SelectedUser { get; set; }
        public string VehicleManageBy { get; set; }
        public string AspnetUserId { get; set; }
        public string ManagerAspnetUserId { get; set; }
        public int? CustomerManagerId { get; set; }
        public int? ClientManagerId { get; set; }
    }
}
