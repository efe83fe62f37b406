namespace Application.Models
{
    public class CreateCompanyCommandRequestModel
    {
    }
}
