/*
 * Sends a manager's list of communication preferences to update.
 */
namespace Application.Models
{
    public class UpdateCommunicationPreference : BaseModel
    {
        public string ManagerId { get; set; }
        public List<GetCommunicationPreference> CommunicationPrefrences { get; set; }
    }
}
