/*
 * One booking approval: its type, booking id and decision flag.
 */
namespace Application.Models
{
    public class ToDoBooking
    {
        public string ApprovalType { get; set; }
        public int BookingId { get; set; }
        public bool IsApproved { get; set; }
    }
}
