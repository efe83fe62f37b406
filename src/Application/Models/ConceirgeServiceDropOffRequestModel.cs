/*
 * A request with the chosen pick-up slot id and a pick-up date given as a string.
 */
namespace Application.Models
{
    public class ConceirgeServiceDropOffRequestModel : BaseModel
    {
        public int PickUpTimeSlotId { get; set; }
        public string PickUpDate { get; set; }
    }
}
