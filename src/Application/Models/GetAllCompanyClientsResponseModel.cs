namespace Application.Models
{
    public class GetAllCompanyClientsResponseModel
    {
    }
}
