/*
 * Location defaults for a postal code: city, state and country names with nullable ids, and three
 * nullable concierge flags that this class does not reconcile.
 */
namespace Application.Models
{
    public class DefaultPostalCodeModel
    {
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public int? StateId { get; set; }
        public string Country { get; set; }
        public int? CountryId { get; set; }
        public bool? IswithoutConcierge { get; set; }

        public bool? IsConciergeAvailable { get; set; }

        public bool? IswithConcierge { get; set; }
    }
}
