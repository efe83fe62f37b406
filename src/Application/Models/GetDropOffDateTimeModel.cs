/*
 * An optional drop-off date with its list of time slots.
 */
namespace Application.Models
{
    public class GetDropOffDateTimeModel
    {
        public DateTime? DropOffDate { get; set; }
        public List<DropOffTimeSlots> DropOffTimeSlots { get; set; }
    }
}
