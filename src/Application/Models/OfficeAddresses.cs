/*
 * Address model where branch name, street, house, post code, city and state are [Required].
 * AddressType and Country carry no annotation, so validation accepts them empty.
 */
using System.ComponentModel.DataAnnotations;
namespace Application.Models
{
    public class OfficeAddresses
    {
        public string AddressType { get; set; }

        [Required]
        public string BranchName { get; set; }

        [Required]
        public string Street { get; set; }

        [Required]
        public string House { get; set; }

        [Required]
        public string PostCode { get; set; }

        [Required]
        public string City { get; set; }

        [Required]
        public string State { get; set; }

        public string Country { get; set; }
    }
}
