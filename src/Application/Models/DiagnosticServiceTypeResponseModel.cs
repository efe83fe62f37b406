namespace Application.Models
{
    public class DiagnosticServiceTypeResponseModel
    {
        public string AdditionalText { get; set; }
    }
}
