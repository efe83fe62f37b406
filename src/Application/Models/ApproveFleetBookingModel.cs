namespace Application.Models
{
    public class ApproveFleetBookingModel
    {
    }
}
