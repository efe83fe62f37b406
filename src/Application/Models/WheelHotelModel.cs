/*
 * A wheel hotel's id, name, phone number and address as one text.
 */
namespace Application.Models
{
    public class WheelHotelModel
    {
        public int Id { get; set; }
        public string WheelHotelName { get; set; }
        public string PhoneNo { get; set; }
        public string Address { get; set; }
    }
}
