/*
 * One booking history row: ids, booking number, name, plate, booked services as one string, date,
 * mileage, status, pricing model and a nullable without-concierge flag. Id and BookingId are
 * separate int fields.
 */
namespace Application.Models
{
    public class VehicleBookingHistroyAll
    {
        public int Id { get; set; }
        public int BookingId { get; set; }
        public string BookingNo { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string BookedServices { get; set; }
        public DateTime? BookingDate { get; set; }
        public int? Mileage { get; set; }
        public string Status { get; set; }
        public string PricingModel { get; set; }
        public bool? WithOutConcierge { get; set; }
    }
}
