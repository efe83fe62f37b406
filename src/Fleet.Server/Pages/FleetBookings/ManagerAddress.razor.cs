/*
 * Gives the ManagerAddressBase page, restricted by [Authorize] to authorized users, two injected
 * string localizers for common and booking texts and the injected product environment.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using AntDesign;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Common;
using Fleet.Resources.Bookings;
using Fleet.Environments;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings;

[Authorize]
public partial class ManagerAddress : ManagerAddressBase
{
    #region inject
    /// <summary>
    /// Blazor sets these injected properties after constructing the component, so they are still
    /// null inside its constructor.
    /// </summary>
    [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
    [Inject] private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }

    [Inject] private IProductEnvironment ProductEnvironment { get; set; }
    #endregion
}
