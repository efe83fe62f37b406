/*
 * A diagnostic request: free text, an optional booking id and a list of additional service names.
 */
namespace Application.Models
{
    public class DiagnosticServiceTypeRequestModel : BaseModel
    {
        public string AdditionalText { get; set; }

        public int? BookingId { get; set; }

        public List<string> AdditionalServices { get; set; }
    }
}
