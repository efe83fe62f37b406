namespace Application.Models
{
    public class BookingDetailsByHistory
    {
    }
}
