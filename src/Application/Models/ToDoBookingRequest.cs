/*
 * Sends a batch of booking approvals in one request.
 */
namespace Application.Models
{
    public class ToDoBookingRequest : BaseModel
    {
        public List<ToDoBooking> ToDoBookingList { get; set; }
    }
}
