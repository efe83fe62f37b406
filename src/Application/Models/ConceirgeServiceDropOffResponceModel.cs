/*
 * An optional drop-off date together with its available time slots.
 */
namespace Application.Models
{
    public class ConceirgeServiceDropOffResponceModel
    {
        public DateTime? DropOffDate { get; set; }
        public List<DropOffTimeSlots> DropOffTimeSlots { get; set; }
    }
}
