namespace Application.Models
{
    public class GarageListModel
    {
        public string GarageAspNetId { get; set; }
        public string CompanyName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public double? Distance { get; set; }
        public string LogoUrl { get; set; }
        public string SelectedGarage { get; set; }
        public string SelectionText { get; set; }
    }
}
