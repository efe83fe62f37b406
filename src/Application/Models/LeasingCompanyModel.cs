/*
 * Leasing company form model where Name and LeasingMode are [Required]. Both nested addresses
 * carry [ValidateComplexType], so a validator that honors it also checks their rules.
 * LeasingModeValue and ApprovalProductGroups carry no annotations.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class LeasingCompanyModel : BaseModel
    {
        [Required]
        public string Name { get; set; }
        public string LeasorNumber { get; set; }
        [Required]
        public string LeasingMode { get; set; }
        public string LeasingModeValue { get; set; }
        public int CompanyId { get; set; }
        [ValidateComplexType]
        public LeasingCompanyAddress InvoiceAddress { get; set; }
        [ValidateComplexType]
        public LeasingCompanyAddress CostApprovalAddress { get; set; }
        public List<ServiceModel> ApprovalProductGroups { get; set; }
    }
}
