/*
 * Carries what is needed to send a booking link to a garage. Annotation validation fails Email
 * when it is missing, empty or not in address form.
 */
using System.ComponentModel.DataAnnotations;

namespace Application.Models
{
    public class SendBookingLinkGarageModel : BaseModel
    {
        public string LicensePlateNumber { get; set; }
        public string GarageName { get; set; }
        [Required, EmailAddress] public string Email { get; set; }
        public string AspNetUserId { get; set; }
        public string Mobile { get; set; }
    }
}
