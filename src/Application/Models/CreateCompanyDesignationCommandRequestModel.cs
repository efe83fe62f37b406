namespace Application.Models
{
    public class CreateCompanyDesignationCommandRequestModel
    {
    }
}
