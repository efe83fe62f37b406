/*
 * Declares services injected into this partial component: localizers for common and account
 * resources, and a product environment.
 */
using Application.Models;
using Azure;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net.Http.Json;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public partial class UpdateVehicleInformation
    {
        /// <summary>
        /// Blazor sets injected properties after construction, so they are unavailable in the
        /// constructor but ready by OnInitialized.
        /// </summary>
        [Inject]
        IStringLocalizer<ResourceCommon> locCommon { get; set; }
		[Inject]
		IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject]
        Environments.IProductEnvironment ProductEnvironment { get; set; }
	}
}
