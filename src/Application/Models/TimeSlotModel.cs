/*
 * Wraps a single time slot held as text.
 */
namespace Application.Models
{
    public class TimeSlotModel
    {
        public string TimeSlot { get; set; }
    }
}
