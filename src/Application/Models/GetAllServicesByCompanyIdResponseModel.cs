namespace Application.Models
{
    public class GetAllServicesByCompanyIdResponseModel
    {

    }
}
