namespace Application.Models
{
    public class TierHotelModel
    {
    }
}
