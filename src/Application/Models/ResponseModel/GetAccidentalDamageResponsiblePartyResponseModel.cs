/*
 * Returns a booking's responsible-party answers: the nullable other-car flag, the other party's
 * plate, insurer and driver, a party id, and keyed media. BookingId is a long here, not an int as
 * in the sibling accident models.
 */
namespace Application.Models.ResponseModel
{
    public class GetAccidentalDamageResponsiblePartyResponseModel : BaseModel
    {
        public long BookingId { get; set; }
        public bool? IsAnotherCarInvolved { get; set; }
        public string OtherPartyLicencePlateNumber { get; set; }
        public string OtherPartyInsuraneCompanyName { get; set; }
        public string OtherPartyDriverName { get; set; }
        public int? ResponsiblePartyId { get; set; }
        public Dictionary<string, List<BookingMedia>> BookingMedias { get; set; }
    }
}
