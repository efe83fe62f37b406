/*
 * Holds the invoice details page state: a loader flag, the Telerik notification used for messages,
 * the invoice insight response and the expanded items.
 */
using Application.Models;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients.ClientInvoices
{
    public class InvoiceDetailsView
    {
        public bool Loader { get; set; }
        public string PageName { get; set; } = nameof(InvoiceDetailsBase);
        public TelerikNotification NotificationComponent { get; set; }
        public GetAllInvoiceInsightResponse getAllInvoiceInsightResponses { get; set; } = new GetAllInvoiceInsightResponse();
        public IEnumerable<object> ExpandedItems { get; set; }
    }
}
