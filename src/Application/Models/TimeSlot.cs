/*
 * One date's slot strings plus the CSS class for that date.
 */
namespace Application.Models
{
    public class TimeSlot
    {
        public string Date { get; set; }
        public List<string> Slot { get; set; }
        public string SelectedDateCSS { get; set; }
    }
}
