/*
 * Booking state for a dynamic booking flow: an optional booking id and status, remarks, the
 * selected services, and the vehicle, mileage, owner, company, postcode, city and concierge data.
 */
namespace Application.Models
{
    public class DynamicBookingPropertyModel
    {
        public int? BookingId { get; set; }
        public string StatusCode { get; set; }
        public string Remarks { get; set; }
        public List<SelectedServices> ServiceList { get; set; }
        /// <summary>
        /// LicensePlateId is a plain int id held beside the string LicensePlateNumber, and it reads
        /// 0 when it is not set.
        /// </summary>
        public int LicensePlateId { get; set; }
        public string Make { get; set; }
        public string Model { get; set; }
        public string VariantName { get; set; }
        public string LicensePlateNumber { get; set; }
        public int? CurrentMileage { get; set; }
        public int? TotalMileageInContract { get; set; }
        public string EmployeeAspnetUserId { get; set; }
        public bool? IsManagerOwnedCar { get; set; }
        public int? CompanyId { get; set; }
        public string CompanyName { get; set; }
        /// <summary>
        /// EnteredMileage is a non-nullable int, unlike the nullable CurrentMileage and
        /// TotalMileageInContract above.
        /// </summary>
        public int EnteredMileage { get; set; }
        public string Postcode { get; set; }
        public bool IsWithOutConcierge { get; set; }
        public string City { get; set; }
    }
}
