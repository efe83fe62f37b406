namespace Application.Models
{
    public class ToDoBookingRequest
    {
    }
}
