/*
 * Holds one service name from a booking's service history.
 */
namespace Application.Models
{
    public class BookingServiceHistories
    {
        public string ServiceName { get; set; }
    }
}
