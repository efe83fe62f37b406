namespace Application.Models
{
    public class GetBookingGridModel
    {
    }
}
