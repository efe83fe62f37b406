/*
 * Request with a booking id held as a string, plus action and page names.
 */
namespace Application.Models
{
    public class LeasingRequestModel
    {
        public string BookingId { get; set; }
        public string ActionName { get; set; }
        public string PageName { get; set; }
    }
}
