namespace Application.Models
{
    public class FleetCompanyModel
    {
        public string PageName { get; set; }
        public List<OfficeAddresses> OfficeAddresses { get; set; }
    }
}
