namespace Application.Models
{
    public class TimeSlotModel
    {
    }
}
