/*
 * Returns the accident reason and damage type recorded for one booking, both as text.
 */
namespace Application.Models.ResponseModel
{
    public class GetAccidentReasonAndDamageTypeResponseModel : BaseModel
    {
        public int BookingId { get; set; }
        public string AccidentReason { get; set; }
        public string DamageType { get; set; }
    }
}
