/*
 * Saves a booking's question and option id pairs, together with a flag for whether another car is
 * involved.
 */
namespace Application.Models.RequestModel
{
    public class SaveAccidentalDamageQuestionOptionCommandRequestModel : BaseModel
    {
        public int BookingId { get; set; }
        public bool IsAnotherCarInvolved { get; set; }
        public List<AccidentalDamageQustionOption> AccidentalDamageQustionOptionList { get; set; }
    }
}
