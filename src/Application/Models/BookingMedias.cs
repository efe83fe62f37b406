/*
 * One booking media item: its id, URL and where it was taken.
 */
namespace Application.Models
{
    public class BookingMedias
    {
        public int Id { get; set; }
        public string MediaUrl { get; set; }
        public string MediaTakenAtLocation { get; set; }
    }
}
