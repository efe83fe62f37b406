namespace Application.Models
{
    public class BookingAddressModel
    {
    }
}
