/*
 * Supplies the authorized booking details page with injected services: a localizer for shared
 * text, one for booking text, and the product environment.
 */
using ANT = AntDesign;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using System.ComponentModel.DataAnnotations;
using System.Net.Http.Json;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.Blazor;
using Models = Application.Models;
using Microsoft.Extensions.Options;
using Application.Models;

namespace Fleet.Pages.FleetBookings
{
    [Authorize]

    public partial class BookingDetails: BookingDetailsBase
    {
        #region Parameters
        /// <summary>
        /// Blazor assigns these injected properties before the component's initialization methods
        /// run, and throws if a service is not registered, so they need no null checks.
        /// </summary>
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        #endregion
    }
}
