/*
 * Pairs a date and displayed slot text with a CSS class and a TimeSpan slot value.
 */
namespace Application.Models
{
    public class SlotSelectedAndCSS
    {
        public string Date { get; set; }
        public string DispalySlots { get; set; }
        public string SelectedSlotCSS { get; set; }
        public TimeSpan availableSlots { get; set; }
    }
}
