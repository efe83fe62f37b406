/*
 * A company address form with DataAnnotations rules: Street, House, PostCode, City and State are
 * required, and by default a null, empty or whitespace-only string fails Required while Block,
 * Country and directions may stay blank.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class CompanyAddressModel : BaseModel
    {
        /// <summary>
        /// This redeclares Id and hides BaseModel.Id, so the two properties hold separate values.
        /// </summary>
        public int Id { get; set; }
        public string AspNetUserId { get; set; }
        [Required] public string Street { get; set; }
        [Required] public string House { get; set; }
        public string Block { get; set; }
        [Required] public string PostCode { get; set; }
        [Required] public string City { get; set; }
        [Required] public string State { get; set; }
        public string Country { get; set; }
        public string AdditionalDirections { get; set; }
        /// <summary>
        /// These are two independent bools, and nothing here limits the default to a single
        /// address.
        /// </summary>
        public bool IsPickUpDefault { get; set; }
        public bool IsDeliveryDefault { get; set; }
    }
}
