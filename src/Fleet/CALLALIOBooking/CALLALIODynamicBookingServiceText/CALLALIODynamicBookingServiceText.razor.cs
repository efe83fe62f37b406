/*
 * Code-behind for the Blazor page routed at /service-freetext, giving it three string localizers
 * keyed by resource classes and a product environment, all supplied by dependency injection.
 */
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

namespace Fleet.Pages.CreateBooking;

[Route("/service-freetext")]
public partial class CALLALIODynamicBookingServiceText
{
    /// <summary>
    /// Blazor assigns [Inject] properties after construction, so they are still null in a
    /// constructor and usable from lifecycle methods onward.
    /// </summary>
    [Inject] private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
    [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
    [Inject] private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }
    [Inject] private Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }
}
