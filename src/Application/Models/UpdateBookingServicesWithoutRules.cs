/*
 * Mirrors UpdateBookingServicesRequestModel, but mileage is a string here and the service list
 * stays null until set.
 */
namespace Application.Models
{
    public class UpdateBookingServicesWithoutRules
    {
        public int BookingId { get; set; }
        public string mileageSelectedForBooking { get; set; }
        public bool isUpdateBookingServicesWithoutRules { get; set; }
        public List<ServicePriceMatrixDetails> ServicePriceMatrixDetails { get; set; }
    }
}
