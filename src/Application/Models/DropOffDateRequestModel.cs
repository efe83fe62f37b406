/*
 * A drop-off request given a pick-up date as a string and a pick-up slot id.
 */
namespace Application.Models
{
    public class DropOffDateRequestModel : BaseModel
    {
        public string PickUpDate { get; set; }
        public int PickUpTimeSlotId { get; set; }
    }
}
