namespace Application.Models
{
    public class DiagnosticServiceTypeRequestModel : BaseModel
    {
        public int? BookingId { get; set; }
        public string AdditionalText { get; set; }
        public List<string> AdditionalServices { get; set; }
    }
}
