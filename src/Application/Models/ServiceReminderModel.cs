namespace Application.Models
{
    public class ServiceReminderModel
    {
    }
}
