/*
 * Query by booking id, held here as a long rather than an int.
 */
namespace Application.Models.RequestModel
{
    public class GetAccidentalDamageResponsiblePartyDetailQueryRequestModel : BaseModel
    {
        public long BookingId { get; set; }
    }
}
