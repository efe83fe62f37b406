namespace Application.Models
{
    public class ServiceRemindersList
    {
    }
}
