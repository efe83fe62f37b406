/*
 * A diagnosis service type: its stored value, display text and whether it is checked.
 */
namespace Application.Models
{
    public class DiagnosticServiceTypeModel
    {
        public string ServiceTypeValue { get; set; }
        public string ServiceTypeDisplayText { get; set; }
        public bool CheckType { get; set; }
    }
}
