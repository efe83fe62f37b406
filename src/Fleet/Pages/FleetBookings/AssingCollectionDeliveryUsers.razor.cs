/*
 * Supplies the collection/delivery user-assignment component with injected booking and common
 * string localizers, a product environment service, and a fixed false flag.
 */
using System;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
namespace Fleet.Pages.FleetBookings
{
    public partial class AssingCollectionDeliveryUsers : AssingCollectionDeliveryUsersBase
    {
        /// <summary>
        /// Blazor fills injected properties after construction, so these are null inside the
        /// constructor.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private Environments.IProductEnvironment ProductEnvironment { get; set; }
        /// <summary>
        /// Returns false on every read.
        /// </summary>
        private bool IsIXRATIA => false;
    }
}
