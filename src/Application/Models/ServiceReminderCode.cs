/*
 * One reminder service code with its name, data source and description.
 */
namespace Application.Models
{
    public class ServiceReminderCode
    {
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string DataSource { get; set; }
        public string Description { get; set; }
    }
}
