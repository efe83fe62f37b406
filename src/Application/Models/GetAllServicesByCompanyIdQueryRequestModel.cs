namespace Application.Models
{
    public class GetAllServicesByCompanyIdQueryRequestModel
    {

    }
}
