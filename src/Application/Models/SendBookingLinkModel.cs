namespace Application.Models
{
    public class SendBookingLinkModel
    {
    }
}
