namespace Application.Models
{
    public class PickupTimeSlotFromPickupDate
    {
    }
}
