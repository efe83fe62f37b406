namespace Application.Models
{
    public class OfficeAddresses
    {
        public string AddressType { get; set; }
    }
}
