/*
 * One vehicle row for contract expiry lists: ids, user, plate, model, variant, contract start and
 * end, and remaining days. The remaining-day count is stored and is not computed from the dates
 * here.
 */
namespace Application.Models
{
    public class UpcomingContractExpiryModel
    {
        public int Id { get; set; }
        public string VehicleId { get; set; }
        public string AspnetUserId { get; set; }
        public string Name { get; set; }
        public string LicensePlateNumber { get; set; }
        public string Model { get; set; }
        public string Variant { get; set; }
        public DateTime? ContractStart { get; set; }
        public DateTime? ContractEnd { get; set; }
        public int? RemainingContractDay { get; set; }
    }
}
