namespace Application.Models
{
    public class SendReminderModel
    {
    }
}
