namespace Application.Models
{
    public class UpdateBookingServicesRequestModel
    {
    }
}
