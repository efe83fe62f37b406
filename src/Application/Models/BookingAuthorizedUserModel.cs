namespace Application.Models
{
    public class BookingAuthorizedUserModel
    {
        public bool? PickUp { get; set; }
        public bool? Delivery { get; set; }

        public int Id { get; set; }

        public string UserName { get; set; }

        public string Mobile { get; set; }

        public string UserType { get; set; }
    }
}
