namespace Application.Models
{
    public class BookingAuthorizedUserModel
    {
        public string UserName { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string UserType { get; set; }
        public bool? PickUp { get; set; }
        public bool? Delivery { get; set; }
    }
}
