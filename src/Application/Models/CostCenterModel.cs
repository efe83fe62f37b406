/*
 * A cost center form with DataAnnotations validation: the name, branch, phone and full address are
 * required, and Email is checked for format only when it is given.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class CostCenterModel : BaseModel
    {
        public int CompanyId { get; set; }
        public string AddressType { get; set; }
        [Required]
        public string CostCenterName { get; set; }
        public string CostCenterNumber { get; set; }
        public string CostCenterOwnerTitle { get; set; }
        public string CostCenterOwnerName { get; set; }
        [Required]
        public string BranchName { get; set; }
        /// <summary>
        /// EmailAddress on its own accepts null, so Email may be omitted, and only a non-null value
        /// is checked for format.
        /// </summary>
        [EmailAddress]
        public string Email { get; set; }
        [Required]
        public string PhoneNo { get; set; }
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
        [Required]
        public string Country { get; set; }
        /// <summary>
        /// This is a plain bool, so it is false unless it is set.
        /// </summary>
        public bool IsDefaultInvoiceAddress { get; set; }

        /// <summary>
        /// This redeclares Id and hides BaseModel.Id, so a BaseModel reference to this object sees
        /// a different Id.
        /// </summary>
        public int Id { get; set; }
    }
}
