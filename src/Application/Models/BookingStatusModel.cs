namespace Application.Models
{
    public class BookingStatusModel
    {
    }
}
