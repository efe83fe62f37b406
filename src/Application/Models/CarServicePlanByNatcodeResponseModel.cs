/*
 * An empty class with no members, so it carries no response data.
 */
namespace Application.Models
{
    public class CarServicePlanByNatcodeResponseModel
    {
    }
}
