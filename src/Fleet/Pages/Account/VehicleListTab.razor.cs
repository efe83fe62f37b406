/*
 * Partial half of a Blazor component that only adds an injected product environment service to its
 * base class.
 */
using AntDesign;
using Application.Models;
using Azure;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public partial class VehicleListTab : VehicleListTabBase
    {
        /// <summary>
        /// Set by the framework before initialization.
        /// </summary>
        [Inject]
        private Environments.IProductEnvironment ProductEnvironment { get; set; }
    }
}
