/*
 * Pairs one question id with an option id.
 */
namespace Application.Models.RequestModel
{
    public class AccidentalDamageQustionOption
    {
        public int QuestionId { get; set; }
        public int OptionId { get; set; }
    }
}
