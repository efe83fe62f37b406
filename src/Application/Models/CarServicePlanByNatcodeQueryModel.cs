/*
 * An empty class with no members, so it carries no query data.
 */
namespace Application.Models
{
    public class CarServicePlanByNatcodeQueryModel
    {
    }
}
