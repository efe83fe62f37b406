namespace Application.Models
{
    public class BookingAuthorizedUserModel
    {
    }
}
