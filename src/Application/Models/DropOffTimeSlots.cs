/*
 * A drop-off time slot with an id, its display text and an optional sort order.
 */
namespace Application.Models
{
    public class DropOffTimeSlots
    {
        public int Id { get; set; }
        public string TimeSlot { get; set; }
        public int? SortBy { get; set; }
    }
}
