namespace Application.Models
{
    public class BookingSaveRecommendation
    {
    }
}
