namespace Application.Models
{
    public class CreateBookingModel
    {
    }
}
