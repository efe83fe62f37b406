/*
 * Booking media lists grouped under string keys in a dictionary.
 */
namespace Application.Models
{
    public class GetCarPicsModel
    {
        public Dictionary<string, List<BookingMedia>> BookingMedias { get; set; }
    }
}
