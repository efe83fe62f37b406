/*
 * One answer option; IsSelected is nullable, so "not set" is distinct from false.
 */
namespace Application.Models.ResponseModel
{
    public class AccidentalDamageQuestionOptionModel
    {
        public int OptionId { get; set; }
        public string OptionText { get; set; }
        public bool? IsSelected { get; set; }
    }
}
