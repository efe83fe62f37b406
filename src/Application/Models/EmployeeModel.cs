/*
 * An employee form with DataAnnotations rules: first and last name, email and mobile are required,
 * and company, manager and designation carry RequiredWhenDynamic; it also holds ID card, driving
 * licence and plate data.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class EmployeeModel : BaseModel
    {
        public string AspnetUserId { get; set; }
        [Required] public string FirstName { get; set; }
        [Required] public string LastName { get; set; }
        /// <summary>
        /// Email is only required here, and no EmailAddress format rule is applied to it.
        /// </summary>
        [Required] public string Email { get; set; }
        [Required] public string Mobile { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// ManagerId is a string, while CompanyId and CompanyDesignationId are nullable ints that
        /// stay null rather than 0 when they are unset.
        /// </summary>
        [RequiredWhenDynamic] public int? CompanyId { get; set; }
        [RequiredWhenDynamic] public string ManagerId { get; set; }
        [RequiredWhenDynamic] public int? CompanyDesignationId { get; set; }
        public string PricingModel { get; set; }
        public string IDtype { get; set; }
        public string IDcardNumber { get; set; }
        public string PlaceOfIssue { get; set; }
        public DateTime? DateOfIdissue { get; set; }
        public DateTime? IDvalidUntilDate { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public DateTime? DateOfLicenseIssue { get; set; }
        public string LicenseClass { get; set; }
        public DateTime? LicenseControlDate { get; set; }
        public string EmployeeTypeValue { get; set; }
        public string LicensePlateNumber { get; set; }
        public DateTime? LastModifiedDate { get; set; }

        /// <summary>
        /// Id, PageName and ActionName redeclare the BaseModel members without new and hide them,
        /// so code that handles this object as a BaseModel reads and writes the separate base
        /// copies.
        /// </summary>
        public int Id { get; set; }

        public string PageName { get; set; }

        public string ActionName { get; set; }
    }
}
