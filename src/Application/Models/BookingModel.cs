namespace Application.Models
{
    public class BookingModel
    {
        public string BookingNo { get; set; }
        public string Status { get; set; }
        public string PricingModel { get; set; }
        public string CompanyName { get; set; }
        public string VehichleManufactureName { get; set; }
        public string VehicleModelNnumber { get; set; }
        public string VehicleFuelType { get; set; }
        public string ManagerName { get; set; }
        public string EmployeeName { get; set; }
        public string LicensePlateNumber { get; set; }
        public int MileageSelectedForBooking { get; set; }
        public int? VehicleAgeYearPartWhileBooking { get; set; }
        public int? VehicleAgeMonthPartWhileBooking { get; set; }
        public string ERPOrderId { get; set; }
        public string ModifiedByName { get; set; }
        public string Remarks { get; set; }
        public DateTime? ModifiedDate { get; set; }
        public List<ServicePriceMatrixDetails> ServicePriceMatrixDetails { get; set; }
        public List<BookingAuthorizedUserModel> AuthorizedUser { get; set; } = new();
        public CompanyCalculationDetailsModel CompanyCalculationDetails { get; set; }
        public BookingAddressModel PickupAddress { get; set; }
        public BookingAddressModel DropAddress { get; set; }
        public DateTime? PickupDate { get; set; }
        public string PickupTime { get; set; }
        public DateTime? DropOffDate { get; set; }
        public string DropOffTime { get; set; }
        public string EmployeePhone { get; set; }
        public string EmployeeEmail { get; set; }
        public string ManagerPhone { get; set; }
        public string ManagerEmail { get; set; }
        public bool? IsWheelServiceAdded { get; set; }
        public string DisplayTyreProfile { get; set; }
        public string DisplayWheelLocationType { get; set; }
        public string DisplayWheelHotelAddress { get; set; }
        public string StorageNumber { get; set; }
        public string WheelLocationType { get; set; }
        public GarageDetailModel GarageDetail { get; set; }
    }
}
