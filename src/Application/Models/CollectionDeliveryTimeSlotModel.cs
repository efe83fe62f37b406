/*
 * Wraps time slots in a list that starts empty rather than null.
 */
namespace Application.Models
{
    public class CollectionDeliveryTimeSlotModel
    {
        public List<AvailableTimeSlots> AvailableTimeSlots { get; set; } = new List<AvailableTimeSlots>();
    }
}
