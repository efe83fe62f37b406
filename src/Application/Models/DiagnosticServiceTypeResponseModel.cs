/*
 * Returns the diagnostic free text and the list of additional services.
 */
namespace Application.Models
{
    public class DiagnosticServiceTypeResponseModel
    {
        public string AdditionalText { get; set; }
        public List<string> AdditionalServices { get; set; }
    }
}
