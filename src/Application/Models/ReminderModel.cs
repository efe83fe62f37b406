/*
 * Reminder settings for one company and service code: a type, a manager flag, an optional
 * frequency, and a data-source date and month.
 */
namespace Application.Models
{
    public class ReminderModel
    {
        public int CompanyId { get; set; }
        public string ServiceCode { get; set; }
        public string ReminderType { get; set; }
        public bool? SendToManager { get; set; }
        public int? Frequency { get; set; }
        public int? DataSourceDate { get; set; }
        public int? DataSourceMonth { get; set; }
    }
}
