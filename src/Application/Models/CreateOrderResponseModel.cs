/*
 * A nullable flag that tells whether the chosen time slot was already taken.
 */
namespace Application.Models
{
    public class CreateOrderResponseModel
    {
        public bool? IsTimeSlotAlreadyTaken { get; set; }
    }
}
