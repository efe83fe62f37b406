/*
 * One address of a user, keyed by id and AspnetUserId. It holds street, house, post code, city,
 * state, country, directions and an address type, plus two nullable flags marking the default
 * pickup or delivery address.
 */
namespace Application.Models
{
    public class ManagerAddressModel : BaseModel
    {
        public int Id { get; set; }
        public string Street { get; set; }
        public string House { get; set; }
        public string PostCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string AdditionalDirections { get; set; }
        public bool? IsPickUpDefault { get; set; }
        public bool? IsDeliveryDefault { get; set; }
        public string AspnetUserId { get; set; }
        public string AddressType { get; set; }
    }
}
