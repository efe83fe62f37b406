/*
 * Flat booking row extending BaseModel with identifiers, client, plate, employee, service text,
 * status and substatus, pickup details, wheel location, booking type and pricing model. Every
 * field is a string or a nullable value type, so any of them may be absent.
 */
namespace Application.Models
{
    public class FleetBooking : BaseModel
    {
        public bool? SelectRow { get; set; }
        public string ApprovalType { get; set; }
        public string BookingNo { get; set; }
        public string ClientName { get; set; }
        public string LicensePlateNumber { get; set; }
        public string EmployeeName { get; set; }
        public string Services { get; set; }
        public DateTime? BookingDate { get; set; }
        public string Status { get; set; }
        public string BookingSubstatus { get; set; }
        public DateTime? PickupDate { get; set; }
        /// <summary>
        /// The pickup time is held as text, separately from PickupDate.
        /// </summary>
        public string PickupTime { get; set; }
        public string DisplayWheelLocationType { get; set; }
        public string WheelHotelAddress { get; set; }
        public string ModifiedByName { get; set; }
        public string BookingType { get; set; }
        public int? CompanyId { get; set; }
        public string PricingModel { get; set; }
        public bool? WithOutConcierge { get; set; }
    }
}
