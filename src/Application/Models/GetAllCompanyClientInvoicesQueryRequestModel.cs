namespace Application.Models
{
    public class GetAllCompanyClientInvoicesQueryRequestModel
    {
    }
}
