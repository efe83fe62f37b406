/*
 * One communication type and medium pair with a plain selection flag.
 */
namespace Application.Models
{
    public class GetCommunicationPreference
    {
        public string CommunicationType { get; set; }
        public string CommunicationMedium { get; set; }
        public bool IsSelected { get; set; }
    }
}
