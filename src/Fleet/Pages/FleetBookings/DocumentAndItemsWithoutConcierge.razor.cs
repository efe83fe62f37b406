/*
 * Code-behind for the DocumentAndItemsWithoutConcierge component, adding an injected bookings
 * localizer and a product environment.
 */
using Application.Models;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Fleet.Pages.FleetBookings
{
    public partial class DocumentAndItemsWithoutConcierge : DocumentAndItemsWithoutConciergeBase
    {


        #region Injection
        [Inject] private IStringLocalizer<ResourceMainBookings> loc { get; set; }
        /// <summary>
        /// Filled in by the framework before the component's initialization runs.
        /// </summary>
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }
        #endregion Injection

    }
}
