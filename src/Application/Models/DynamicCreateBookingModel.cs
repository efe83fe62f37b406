namespace Application.Models
{
    public class DynamicCreateBookingModel
    {
    }
}
