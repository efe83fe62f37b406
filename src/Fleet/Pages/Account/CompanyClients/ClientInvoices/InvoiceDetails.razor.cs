/*
 * Serves an authorized-only Blazor page at /invoice-detials on top of InvoiceDetailsBase, adding
 * localizers and the product environment. Because the class is partial, its markup half can read
 * these private properties.
 */
using Fleet.Helper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Telerik.Blazor.Components;
using Fleet.Environments;

namespace Fleet.Pages.Account.CompanyClients.ClientInvoices;

[Authorize]
[Route("/invoice-detials")]
public partial class InvoiceDetails : InvoiceDetailsBase
{
    /// <summary>
    /// Blazor fills these after construction, so they are null in a constructor and usable from
    /// OnInitialized onward.
    /// </summary>
    [Inject] private IStringLocalizer<ResourceNavMenu> locNav { get; set; }
    [Inject] private IStringLocalizer<ResourceMainBookings> locMainBooking { get; set; }
    [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }

    [Inject]
    private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
    [Inject]
    private IProductEnvironment ProductEnvironment { get; set; }
}
