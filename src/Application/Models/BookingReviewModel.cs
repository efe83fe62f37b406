/*
 * Data for reviewing a booking: the selected price-matrix services, remarks, mileage, pickup date
 * and time, garage, employee, manager and vehicle details, and the tax and price totals.
 */
namespace Application.Models
{
    public class BookingReviewModel
    {
        public List<ServiceMatixModel> ServicePriceMatrixDetails { get; set; }
        public string Remarks { get; set; }
        public int MileageSelectedForBooking { get; set; }
        public DateTime? PickupDate { get; set; }
        /// <summary>
        /// PickupTime is a string that is kept apart from the nullable PickupDate.
        /// </summary>
        public string PickupTime { get; set; }
        public GarageDetailModel GarageDetail { get; set; }
        public UserDetailModel EmployeeDetail { get; set; }
        public UserDetailModel ManagerDetail { get; set; }
        public CompanyVehicleDetailModel CompanyVehicleDetail { get; set; }
        /// <summary>
        /// The four price fields are independent nullable values, and this class does not compute
        /// TotalPriceWithTax from TotalPrice and TaxPercentage.
        /// </summary>
        public decimal? TaxPercentage { get; set; }
        public decimal? TotalPrice { get; set; }
        public decimal? TaxPercentagePrice { get; set; }
        public decimal? TotalPriceWithTax { get; set; }
    }
}
