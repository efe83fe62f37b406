/*
 * Code-behind half of a Razor page that requires an authorized user, served at an add route and at
 * an edit route carrying an AddressId segment; it supplies injected localizers and a product
 * environment to the rest of the partial class.
 */
using Application.Models;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Resources.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;

namespace Fleet.Pages.Configuration
{
    [Authorize]
    [Route("/cost-center-edit/{AddressId}")]
    [Route("/cost-center-add")]
    public partial class CostCenter
    {
        /// <summary>
        /// Each localizer reads strings from a different resource class: navigation, common and
        /// configuration.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceNavMenu> locNav { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }
        /// <summary>
        /// Blazor sets injected properties after construction and before initialization, so none of
        /// them are available in a constructor.
        /// </summary>
        [Inject] private Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }
    }
}
