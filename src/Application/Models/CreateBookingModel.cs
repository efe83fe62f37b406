namespace Application.Models
{
    public class CreateBookingModel
    {
        public int? PickupAddressId { get; set; }
        public int? DeliveryAddressId { get; set; }
        public string ERPOrderId { get; set; }
    }
}
