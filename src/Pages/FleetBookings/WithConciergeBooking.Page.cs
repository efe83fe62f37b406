/*
 * Declares the authorized Blazor page served at /concierge-booking, which extends
 * WithConciergeBookingBase and receives two string localizers and the product environment through
 * dependency injection.
 */
using Application.Models;
using Blazored.SessionStorage;
using Blazored.LocalStorage;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using System.Timers;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using Fleet.Environments;

namespace Fleet.Pages.FleetBookings
{
    [Authorize]
    [Route("/concierge-booking")]
    public partial class WithConciergeBooking : WithConciergeBookingBase
    {
        /// <summary>
        /// Blazor fills these injected properties after construction, so they are still null inside
        /// a constructor and become usable from component initialization onward.
        /// </summary>
        [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IProductEnvironment ProductEnvironment { get; set; }
    }
}
