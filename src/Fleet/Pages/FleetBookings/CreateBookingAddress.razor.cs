/*
 * Code-behind for the CreateBookingAddress Razor component, giving it two string localizers and a
 * product environment that the component framework injects before rendering.
 */
using Application.Models;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System.Diagnostics.Contracts;

namespace Fleet.Pages.FleetBookings
{
    public partial class CreateBookingAddress : CreateBookingAddressBase
    {
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        /// <summary>
        /// Resolved from dependency injection like the localizers above; if no service is
        /// registered, creating the component throws.
        /// </summary>
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

    }
}
