/*
 * Bundles the accident-damage question list, each with its options, plus the nullable other-car
 * flag.
 */
namespace Application.Models.ResponseModel
{
    public class GetAllAccidentalDamageQuestionResponseModel
    {
        public bool? IsAnotherCarInvolved { get; set; }
        public List<AccidentalDamageQuestionModel> AllQuestionsOptionsList { get; set; }
    }
}
