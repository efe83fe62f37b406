/*
 * Supplies this page's component with injected services, namely two string localizers and the
 * product environment, with nullable-dereference warnings suppressed for the whole file.
 */
#pragma warning disable CS8600, CS8602 // Dereference of a possibly null reference.
using Application.Models;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using System.ComponentModel.DataAnnotations;
using Telerik.Blazor.Components;

using Fleet.Environments;


namespace Fleet.Pages.FleetBookings
{
    public partial class BookingDetailsWithoutConcierge
    {
        /// <summary>
        /// Blazor sets injected properties after construction, so these stay null inside the
        /// constructor.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        /// <summary>
        /// Resolves bookings-specific strings, kept apart from the shared common ones.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
    }
}
