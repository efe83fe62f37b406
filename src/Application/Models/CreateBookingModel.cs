/*
 * A request to create a booking: the vehicle and user, the selected price-matrix services,
 * mileage, remarks, pickup and drop-off dates and times, address ids, postcode, the concierge and
 * consent flags, and the wheel location.
 */
namespace Application.Models
{
    public class CreateBookingModel : BaseModel
    {
        public int? PickupAddressId { get; set; }
        public int? DeliveryAddressId { get; set; }
        public string ERPOrderId { get; set; }
        public List<ServicePriceMatrixDetails> ServicePriceMatrixDetails { get; set; }
        public int MileageSelectedForBooking { get; set; }
        public int CompanyVehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// WithOutConcierge and IsTermsPoliciesConsentAccepted are plain bools, so a request that
        /// leaves them out reads false.
        /// </summary>
        public bool WithOutConcierge { get; set; }
        /// <summary>
        /// The dates are nullable DateTime values, while the times are held as separate strings.
        /// </summary>
        public DateTime? PickupDate { get; set; }
        public string PostCode { get; set; }
        public bool IsTermsPoliciesConsentAccepted { get; set; }
        public string PickupTime { get; set; }
        public DateTime? DropOffDate { get; set; }
        public string DropOffTime { get; set; }
        public int? WheelLocationId { get; set; }
    }
}
