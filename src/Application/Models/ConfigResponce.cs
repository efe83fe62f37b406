/*
 * A company name and two hide-link settings that are held as strings, not as booleans.
 */
namespace Application.Models
{
    public class ConfigResponce
    {
        public string CompanyName { get; set; }
        public string HideGmsBookingLink { get; set; }
        public string HideSelfBookingLink { get; set; }
    }
}
