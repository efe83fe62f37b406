/*
 * One invoiced service line: service and sub-service names, approval status and an optional price.
 */
namespace Application.Models
{
    public class InvoiceBookedService
    {
        public string ServiceName { get; set; }
        public string SubServiceName { get; set; }
        public string ApprovalStatus { get; set; }
        public decimal? PriceExeVat { get; set; }
    }
}
