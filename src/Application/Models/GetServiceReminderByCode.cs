/*
 * Reminder settings: a type, an optional frequency, a manager flag, and a data-source date and
 * month held as nullable ints.
 */
namespace Application.Models
{
    public class GetServiceReminderByCode
    {
        public string ReminderType { get; set; }
        public int? Frequency { get; set; }
        public bool? SendToManager { get; set; }
        public int? DataSourceDate { get; set; }
        public int? DataSourceMonth { get; set; }
    }
}
