/*
 * Dashboard figures for a company: the logo, a client-manager flag, monthly spending, vehicle and
 * employee counts, and the single-invoice setting.
 */
namespace Application.Models
{
    public class DashboardModel
    {
        public bool? GenerateSingleInvoice { get; set; }
        public int CompanyId { get; set; }
        public string CompnyLogoUrl { get; set; }
        public bool IsClientManager { get; set; }
        public decimal MonthlySpndings { get; set; }
        public int TotalVehicles { get; set; }
        public int TotalEmployees { get; set; }
    }
}
