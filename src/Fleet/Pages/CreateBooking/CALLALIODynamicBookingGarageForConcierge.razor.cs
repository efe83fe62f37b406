/*
 * Exposes the inherited base component at the /garage-selection-concierge route, adding three
 * injected string localizers and a product-environment service.
 */
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
namespace Fleet.Pages.CreateBooking
{
    [Route("/garage-selection-concierge")]
    public partial class CALLALIODynamicBookingGarageForConcierge : CALLALIODynamicBookingGarageForConciergeBase
    {
        /// <summary>
        /// Blazor assigns injected properties after construction, so they are unset inside a
        /// constructor.
        /// </summary>
        [Inject] IStringLocalizer<ResourceNavMenu> locNav { get; set; }
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] IProductEnvironment ProductEnvironment { get; set; }

    }
}
