/*
 * Carries what is needed to send a booking link to a user. UserName must be present, and Email
 * must be present and in address form. Unlike the garage variant, this model does not inherit
 * BaseModel.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class SendBookingLinkModel
    {
        public string LicensePlateNumber { get; set; }
        [Required] public string UserName { get; set; }
        [Required, EmailAddress] public string Email { get; set; }
        public string AspNetUserId { get; set; }
        public string ErpOrderId { get; set; }
    }
}
