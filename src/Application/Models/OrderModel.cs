namespace Application.Models
{
    public class OrderModel : BaseModel
    {
        public int? BookingId { get; set; }
        public string PaymentMethod { get; set; }
        public bool WithOutConcierge { get; set; }
        public int MileageSelectedForBooking { get; set; }
    }
}
