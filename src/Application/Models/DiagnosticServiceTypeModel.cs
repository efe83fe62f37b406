namespace Application.Models
{
    public class DiagnosticServiceTypeModel
    {
        public bool CheckType { get; set; }
        public string ServiceTypeValue { get; set; }
        public string ServiceTypeDisplayText { get; set; }
    }
}
