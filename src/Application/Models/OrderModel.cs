/*
 * Order input: an optional booking id, payment method, concierge flag and selected mileage. It
 * also holds an optional package amount, tax percentage and total, three notification opt-in flags
 * and a pickup time slot id.
 */
namespace Application.Models
{
    public class OrderModel : BaseModel
    {
        public int? BookingId { get; set; }
        public string PaymentMethod { get; set; }
        public bool WithOutConcierge { get; set; }
        public int MileageSelectedForBooking { get; set; }
        public decimal? PackageAmount { get; set; }
        public decimal? TaxPercentage { get; set; }
        public decimal? TotalAmount { get; set; }
        public bool SendEmailNotification { get; set; }
        public bool SendSmsNotification { get; set; }
        public bool SendOffersAndNewsLetter { get; set; }
        public int PickUpTimeSlotId { get; set; }
    }
}
