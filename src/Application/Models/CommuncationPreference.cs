/*
 * Wraps a list of GetCommunicationPreference items.
 */
namespace Application.Models
{
    public class CommuncationPreference
    {
        public List<GetCommunicationPreference> CommunicationPreferences { get; set; }
    }
}
