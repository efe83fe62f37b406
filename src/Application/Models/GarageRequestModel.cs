/*
 * Request keyed by a user id and an optional booking id, with page and action name strings.
 */
namespace Application.Models
{
    public class GarageRequestModel : BaseModel
    {
        public string AspnetUserId { get; set; }
        public int? BookingId { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
    }
}
