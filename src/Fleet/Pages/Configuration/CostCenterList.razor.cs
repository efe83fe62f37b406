/*
 * Declares a Blazor component that only authorized users can reach, inherits its behavior from
 * CostCenterListBase, and has the framework inject three string localizers and a product
 * environment.
 */
using Application.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Telerik.Blazor.Components;
using AntDesign;
using System.Linq.Expressions;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Shared;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Environments;
using Fleet.Constants.CommonProperty;

namespace Fleet.Pages.Configuration
{
    [Authorize]
    public partial class CostCenterList : CostCenterListBase
    {
        /// <summary>
        /// Blazor sets injected properties after construction, so they are still null inside a
        /// constructor and can first be used from the component's initialization methods.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceNavMenu> locNav { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }
    }
}
