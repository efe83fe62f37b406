namespace Application.Models
{
    public class GetClientsByCompanyQueryRequestModel
    {
    }
}
