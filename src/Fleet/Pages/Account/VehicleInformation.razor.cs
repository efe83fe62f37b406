/*
 * Partial half of a Blazor component that adds injected services to what its base class provides:
 * three string localizers, each bound to a different resource type, and a product environment
 * service.
 */
using Application.Models;
using Azure;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Shared;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;


namespace Fleet.Pages.Account
{
    public partial class VehicleInformation : VehicleInformationBase
    {
        /// <summary>
        /// Blazor sets [Inject] properties before OnInitialized runs, so reading them in the
        /// constructor gives null.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Account.ResourceMainAccount> localizer { get; set; }

        [Inject]
        private Environments.IProductEnvironment ProductEnvironment { get; set; }
    }
}
