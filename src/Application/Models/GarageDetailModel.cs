namespace Application.Models
{
    public class GarageDetailModel
    {
        public string GarageName { get; set; }
        public string Street { get; set; }
        public string Pincode { get; set; }
        public string City { get; set; }
    }
}
