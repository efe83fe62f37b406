/*
 * Invoice-insight filter set: invoice, plate and booking numbers, service and sub-service names,
 * cost center, client, and an optional start and end date range.
 */
namespace Application.Models
{
    public class InvoiceInsightQueryRequestModel : BaseModel
    {
        public string InvoiceNo { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string CarPlateNo { get; set; }
        public string BookingNo { get; set; }
        public string ServiceName { get; set; }
        public string SubServiceName { get; set; }
        public string CostCenter { get; set; }
        public string ClientName { get; set; }
    }
}
