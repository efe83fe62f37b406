/*
 * A cost center's name and number, its owner, and one full-address string, plus the members from
 * BaseModel.
 */
namespace Application.Models
{
    public class CompanyOfficeAddressModel : BaseModel
    {
        public string CostCenterNameNumber { get; set; }
        public string CostCenterOwner { get; set; }
        public string Fulladdress { get; set; }
    }
}
