/*
 * Splits a vehicle's bookings into active and past lists.
 */
namespace Application.Models
{
    public class VehicleBookingHistoryModel
    {
        public List<VehicleBookingHistroyAll> ActiveBooking { get; set; }
        public List<VehicleBookingHistroyAll> PastBooking { get; set; }
    }
}
