/*
 * Company form model checked by data annotations: six strings are [Required], and the nested
 * office address and bank details carry [ValidateComplexType], so a validator that honors that
 * attribute also checks their own rules.
 */
using System.ComponentModel.DataAnnotations;
namespace Application.Models
{
    public class FleetCompanyModel : BaseModel
    {
        public string PageName { get; set; }
        /// <summary>
        /// This address list carries no validation attribute, unlike CompanyOfficeAddressDetails.
        /// </summary>
        public List<OfficeAddresses> OfficeAddresses { get; set; }

        [Required]
        public string companyName { get; set; }

        [Required]
        public string PricingModel { get; set; }

        [Required]
        public string ContactPersonName { get; set; }

        [Required]
        public string companyEmail { get; set; }

        [Required]
        public string mobile { get; set; }

        [Required]
        public string additionalPhoneNumber { get; set; }

        public string ModuleType { get; set; }

        [ValidateComplexType]
        public OfficeAddresses CompanyOfficeAddressDetails { get; set; }

        [ValidateComplexType]
        public CompanyBankDetails CompanyBankDetail { get; set; }
    }
}
