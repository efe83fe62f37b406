/*
 * One reminder service entry with its data source, the optional numbers DataSourceDate and
 * DataSourceMonth, a month name and the last modification time.
 */
namespace Application.Models
{
    public class ServiceRemindersList : BaseModel
    {
        public string ServiceCode { get; set; }
        public string ServiceName { get; set; }
        public string DataSource { get; set; }
        public int? DataSourceDate { get; set; }
        public int? DataSourceMonth { get; set; }
        public string DataSourceMonthName { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
