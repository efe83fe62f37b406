/*
 * Declares the injected services for the VehicleBookingHistory component: two string localizers
 * and a product environment. Blazor's dependency injection assigns all three before the
 * component's lifecycle methods run.
 */
using Application.Models;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Application;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.SessionStorage;
using Microsoft.AspNetCore.WebUtilities;
using TelerikGrid = Telerik.Blazor.Components.TelerikGrid<Application.Models.VehicleBookingHistroyAll>;
using System.ComponentModel.Design;
using Fleet.Environments;
using Telerik.SvgIcons;
using Fleet.Helper;
using Microsoft.AspNetCore.Authorization;
using ResourceMainAccount = Fleet.Resources.Account.ResourceMainAccount;
using Fleet.Constants.CommonProperty;

namespace Fleet.Pages.Account
{
    public partial class VehicleBookingHistory
    {
        /// <summary>
        /// The default! initializer only silences nullable warnings. Injection sets the real value
        /// after construction, so the constructor would still see null.
        /// </summary>
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; } = default!;
        /// <summary>
        /// Looks up keys in the account resources, while locCommon covers the common ones. A key
        /// missing from the chosen set comes back as the key name itself.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; } = default!;

        /// <summary>
        /// If no IProductEnvironment is registered, creating this component throws.
        /// </summary>
        [Inject] private IProductEnvironment ProductEnvironment { get; set; } = default!;
               
    }
}
