/*
 * Places the user-vehicle import page at /importUserVehicle, with an optional CompanyId segment
 * that must parse as an int for the second route to match. It builds on ImportUserVehicleBase and
 * injects localizers and the product environment.
 */
using Application.Models;
using Fleet.Environments;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Account;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    [Route("/importUserVehicle")]
    [Route("/importUserVehicle/{CompanyId:int}")]
    public partial class ImportUserVehicle : ImportUserVehicleBase
    {
        /// <summary>
        /// The default! initializer only silences nullable warnings, because injection sets the
        /// value before use.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceNavMenu> locNav { get; set; } = default!;
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; } = default!;
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
    }
}
