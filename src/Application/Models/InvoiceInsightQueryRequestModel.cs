namespace Application.Models
{
    public class InvoiceInsightQueryRequestModel
    {
    }
}
