namespace Application.Models
{
    public class DashboardModel
    {
        public bool? GenerateSingleInvoice { get; set; }
    }
}
