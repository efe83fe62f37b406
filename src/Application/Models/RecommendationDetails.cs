/*
 * Declares no members, so instances carry no data.
 */
namespace Application.Models
{
    public class RecommendationDetails
    {
    }
}
