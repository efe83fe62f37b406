/*
 * Carries one optional link expiry day count, which is null when unset.
 */
namespace Application.Models
{
    public class LinkExpiryDaysRequestModel
    {
        public int? LinkExpiryDay { get; set; }
    }
}
