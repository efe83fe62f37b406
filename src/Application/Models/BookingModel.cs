namespace Application.Models
{
    public class BookingModel
    {
    }
}
