namespace Application.Models
{
    public class UpdateCommunicationPreference
    {
    }
}
