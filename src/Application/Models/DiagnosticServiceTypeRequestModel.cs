namespace Application.Models
{
    public class DiagnosticServiceTypeRequestModel
    {
    }
}
