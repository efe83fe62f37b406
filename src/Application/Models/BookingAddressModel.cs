namespace Application.Models
{
    public class BookingAddressModel
    {
        public string Street { get; set; }
        public string House { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string AdditionalDirections { get; set; }
    }
}
