namespace Application.Models
{
    public class DisplayCommunicationPreference
    {
    }
}
