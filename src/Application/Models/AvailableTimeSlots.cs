/*
 * One time slot: a numeric Id with its display text.
 */
namespace Application.Models
{
    public class AvailableTimeSlots
    {
        public int Id { get; set; }
        public string TimeSlot { get; set; }
    }
}
