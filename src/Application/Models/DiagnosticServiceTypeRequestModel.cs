namespace Application.Models
{
    public class DiagnosticServiceTypeRequestModel
    {
        public string AdditionalText { get; set; }
    }
}
