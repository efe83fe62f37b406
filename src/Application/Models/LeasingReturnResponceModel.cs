/*
 * Booking media lists grouped under string keys in a dictionary.
 */
namespace Application.Models
{
    public class LeasingReturnResponceModel
    {
        public Dictionary<string, List<BookingMedias>> BookingMedias { get; set; }
    }
}
