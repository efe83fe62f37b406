/*
 * Pages service reminder rows for one company and manager, with page and action names, and can be
 * narrowed by service code and plate.
 */
namespace Application.Models
{
    public class UpcomingServiceReminderQueryModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string ManagerAspNetUserId { get; set; }
        public int CompanyId { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string ServiceCode { get; set; }
        public string carPlaateNumber { get; set; }
    }
}
