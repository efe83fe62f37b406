namespace Application.Models
{
    public class GetCompanyDesignationByCompanyIdQueryRequestModel
    {
    }
}
