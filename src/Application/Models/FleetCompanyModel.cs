namespace Application.Models
{
    public class FleetCompanyModel
    {
    }
}
