namespace Application.Models
{
    public class DropOffTimeSlots
    {
        public int Id { get; set; }
        public string TimeSlot { get; set; }
    }
}
