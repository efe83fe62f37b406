/*
 * Switches for the booking channels and for newsletter mail; each is a plain bool that defaults to
 * false.
 */
namespace Application.Models
{
    public class DisplayCommunicationPreference
    {
        public bool BookingMail { get; set; }
        public bool BookingSMS { get; set; }
        public bool BookingWhatsApp { get; set; }
        public bool NewsletterMail { get; set; }
    }
}
