/*
 * Pick-up slots that reuse the DropOffTimeSlots type, with its Id, TimeSlot and SortBy.
 */
namespace Application.Models
{
    public class ConceirgeServiceAvailableResponceModel
    {
        public List<DropOffTimeSlots> PickUpTimeSlots { get; set; }
    }
}
