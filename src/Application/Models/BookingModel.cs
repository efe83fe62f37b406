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
        public List<ServicePriceMatrixDetails> ServicePriceMatrixDetails { get; set; }

        public List<BookingAuthorizedUserModel> AuthorizedUser { get; set; }
    }
}
