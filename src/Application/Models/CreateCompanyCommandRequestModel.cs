/*
 * A company creation request with DataAnnotations rules: the name, contact person, email, mobile,
 * additional phone, client type, pricing model and logo URL are required, and the nested address
 * and bank details are marked for validation.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class CreateCompanyCommandRequestModel : BaseModel
    {
        public string CompanyNo { get; set; }
        [Required]
        public string CompanyName { get; set; }
        [Required]
        public string ContactPersonName { get; set; }
        /// <summary>
        /// This field is only Required; unlike CostCenterModel it has no EmailAddress check, so any
        /// non-blank text passes.
        /// </summary>
        [Required]
        public string CompanyEmail { get; set; }
        [Required]
        public string Mobile { get; set; }
        [Required]
        public string AdditionalPhoneNumber { get; set; }
        public string CountryCode { get; set; }
        public string PhoneCountryCode { get; set; }
        public string ToEmail { get; set; }
        [Required]
        public string ClientType { get; set; }
        [Required]
        public string PricingModel { get; set; }
        [Required]
        public string LogoUrl { get; set; }
        public string EmailLogoUrl { get; set; }
        /// <summary>
        /// CompanyId and ParentCompanyId are plain ints that read 0 when they are not sent, and
        /// they sit beside the inherited Id.
        /// </summary>
        public int CompanyId { get; set; }
        public int ParentCompanyId { get; set; }
        /// <summary>
        /// ValidateComplexType marks the nested object so that an object-graph validator also
        /// checks its own rules, such as the required VATNumber in CompanyBankDetails.
        /// </summary>
        [ValidateComplexType]
        public OfficeAddresses CompanyOfficeAddressDetails { get; set; }
        [ValidateComplexType]
        public CompanyBankDetails CompanyBankDetail { get; set; }
    }
}
