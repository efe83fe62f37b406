/*
 * One accident-damage question with its options; SelectedOptionId is nullable, so the question can
 * carry no chosen option id.
 */
namespace Application.Models.ResponseModel
{
    public class AccidentalDamageQuestionModel
    {
        public int QuestionId { get; set; }
        public string QuestionText { get; set; }
        public int? SelectedOptionId { get; set; }
        public List<AccidentalDamageQuestionOptionModel> QuestionsOptionsList { get; set; }
    }
}
