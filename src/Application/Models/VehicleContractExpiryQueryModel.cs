/*
 * Pages contract expiry rows for one company and manager, with page and action names and an
 * optional plate filter.
 */
namespace Application.Models
{
    public class VehicleContractExpiryQueryModel
    {
        public string PageName { get; set; }
        public string ActionName { get; set; }
        public string ManagerAspNetUserId { get; set; }
        public int CompanyId { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
        public string LicensePlateNumber { get; set; }
    }
}
