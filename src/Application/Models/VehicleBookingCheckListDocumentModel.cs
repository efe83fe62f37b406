/*
 * Identifies a booking by an optional id and a booking number.
 */
namespace Application.Models
{
    public class VehicleBookingCheckListDocumentModel
    {
        public int? BookingId { get; set; }
        public string BookingNo { get; set; }
    }
}
