namespace Application.Models
{
    public class BookingAuthorizedUserModel
    {
        public bool? PickUp { get; set; }
        public bool? Delivery { get; set; }
    }
}
