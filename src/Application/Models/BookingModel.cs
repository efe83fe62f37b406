namespace Application.Models
{
    public class BookingModel : BaseModel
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
        public List<ServiceMatixModel> ServicePriceMatrixDetails { get; set; }

        public List<BookingAuthorizedUserModel> AuthorizedUser { get; set; }

        public int Id { get; set; }

        public string AspnetUserId { get; set; }

        public string ManagerAspnetUserId { get; set; }

        public DateTime? BookingDate { get; set; }

        public DateTime? PickupDate { get; set; }

        public string PickupTime { get; set; }

        public string PostCode { get; set; }

        public int? CompanyVehicleId { get; set; }

        public string CompanyInvoiceUrl { get; set; }

        public string GarageDiagnosisText { get; set; }

        public bool IsChangeAllowedForManager { get; set; }

        public bool? IsManagerOwnedCar { get; set; }

        public string TireProtocolDocumentPath { get; set; }

        public string uvvProtocolDocumentPath { get; set; }

        public string TyreProfile { get; set; }

        public int? WheelLocationId { get; set; }

        public string WheelLocationType { get; set; }

        public BookingGarageDetail GarageDetail { get; set; }

        public CompanyCalculationDetails CompanyCalculationDetails { get; set; }

        public BookingDriverModel CollectionDriver { get; set; }

        public BookingDriverModel DeliveryDriver { get; set; }

        public string EmployeePhone { get; set; }

        public string EmployeeEmail { get; set; }

        public string ManagerPhone { get; set; }

        public string ManagerEmail { get; set; }

        public DateTime? DropOffDate { get; set; }

        public string DropOffTime { get; set; }

        public bool? WithOutConcierge { get; set; }

        public int? PickupAddressId { get; set; }

        public int? DeliveryAddressId { get; set; }

        public UserDetailModel EmployeeDetail { get; set; }

        public UserDetailModel ManagerDetail { get; set; }


        public BookingAddressModel PickupAddress { get; set; }

        public BookingAddressModel DropAddress { get; set; }

        public bool? IsWheelServiceAdded { get; set; }

        public string DisplayTyreProfile { get; set; }

        public string DisplayWheelLocationType { get; set; }

        public string DisplayWheelHotelAddress { get; set; }

        public string StorageNumber { get; set; }

        public string StatusCode { get; set; }

        public bool? IsUvvAddedAutomatically { get; set; }
    }
}
