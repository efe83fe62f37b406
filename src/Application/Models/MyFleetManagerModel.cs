/*
 * Manager form model where first and last name, email, mobile and additional phone are [Required]
 * and the rest is optional. It also carries a list of role names, identity document fields with
 * issue and validity dates, and the driving licence number, issue date, class and control date.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class MyFleetManagerModel : BaseModel
    {
        public string AspnetUserId { get; set; }
        [Required] public string FirstName { get; set; }
        [Required] public string LastName { get; set; }
        [Required] public string Email { get; set; }
        [Required] public string Mobile { get; set; }
        [Required] public string AdditionalPhoneNumber { get; set; }
        public int CompanyId { get; set; }
        public List<string> Roles { get; set; }
        public string IDtype { get; set; }
        public string IDcardNumber { get; set; }
        public string PlaceOfIssue { get; set; }
        public DateTime? DateOfIdissue { get; set; }
        public DateTime? IDvalidUntilDate { get; set; }
        public string DrivingLicenceNumber { get; set; }
        public DateTime? DateOfLicenseIssue { get; set; }
        public string LicenseClass { get; set; }
        public DateTime? LicenseControlDate { get; set; }
    }
}
