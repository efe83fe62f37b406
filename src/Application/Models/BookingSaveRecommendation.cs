/*
 * A request that saves approval decisions for a booking's recommendation items; its PageName and
 * ActionName hide the BaseModel members of the same names.
 */
namespace Application.Models
{
    public class BookingSaveRecommendation : BaseModel
    {
        public int BookingId { get; set; }
        public List<BookingRecommendationItems> BookingRecommendationItems { get; set; }

        public string PageName { get; set; }

        public string ActionName { get; set; }
    }
}
