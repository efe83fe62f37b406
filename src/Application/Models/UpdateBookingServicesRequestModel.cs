/*
 * Carries a booking's new service list with the selected mileage, a section name and a notify
 * flag; the list starts empty rather than null.
 */
namespace Application.Models
{
    public class UpdateBookingServicesRequestModel
    {
        public int BookingId { get; set; }
        public int MileageSelectedForBooking { get; set; }
        public string SectionName { get; set; }
        public bool SendUpdateNotification { get; set; }
        public List<ServicePriceMatrixDetails> ServicePriceMatrixDetails { get; set; } = new();
    }
}
