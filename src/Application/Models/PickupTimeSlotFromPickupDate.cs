/*
 * Carries a pickup date as a string rather than a DateTime, along with an app name.
 */
namespace Application.Models
{
    public class PickupTimeSlotFromPickupDate : BaseModel
    {
        public string PickUpDate { get; set; }
        public string AppName { get; set; }
    }
}
