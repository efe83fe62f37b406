namespace Application.Models
{
    public class BookingSaveRecommendation : BaseModel
    {
        public int BookingId { get; set; }
        public List<BookingRecommendationItems> BookingRecommendationItems { get; set; }
    }
}
