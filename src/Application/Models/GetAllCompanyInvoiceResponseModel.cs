/*
 * One invoice row: its number, period text, client and cost center names, two document URLs, a
 * company id held as a string, and an optional period start and end date.
 */
namespace Application.Models
{
    public class GetAllCompanyInvoiceResponseModel
    {
        public int Id { get; set; }
        public string InvoiceNo { get; set; }
        public string Period { get; set; }
        public string ClientName { get; set; }
        public string CostCenterName { get; set; }
        public string InvoiceUrl { get; set; }
        public string InvoceDetailUrl { get; set; }
        public string CompanyId { get; set; }
        public DateTime? InvoicePeriodStartDate { get; set; }
        public DateTime? InvoicePeriodEndDate { get; set; }
    }
}
