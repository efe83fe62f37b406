/*
 * Blazor page code that extends RemindersBase and admits only users who meet both the
 * configuration-read policy and the Administrator role, supplying two injected string localizers,
 * the product environment and a tooltip position.
 */
using Application.Models;
using Fleet.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration
{
    [Authorize(Policy = SystemPermissions.ManageConfigurations.Read, Roles = Roles.Administrator)]
    public partial class Reminders : RemindersBase
    {
        /// <summary>
        /// Blazor fills injected properties before lifecycle methods run, so none may be read in a
        /// constructor.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        private Environments.IProductEnvironment ProductEnvironment { get; set; }

        private TooltipPosition position = TooltipPosition.Bottom;
    }
}
