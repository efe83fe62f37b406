using Application.Interfaces;
using Application.Models;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Components;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Application;
using Microsoft.AspNetCore.Components.Forms;
using Blazored.SessionStorage;
using Fleet.Enums.CommonEnums;
using Fleet.Components.Confirms;
using Application.Interfaces.Common;
using Application.Common.Models;
using Fleet.Constants.QueryStringConfiguration;
using Microsoft.AspNetCore.WebUtilities;
using TelerikGrid = Telerik.Blazor.Components.TelerikGrid<Application.Models.VehicleBookingHistroyAll>;
using System.ComponentModel.Design;
using Fleet.Environments;
using Fleet.Utilities.ParseHelper;
using Telerik.SvgIcons;
using static Fleet.Utilities.DateKindConst;
using Fleet.Helper;
using Microsoft.AspNetCore.Authorization;
using ResourceMainAccount = Fleet.Resources.Account.ResourceMainAccount;
using Fleet.Utilities.Routing;
using Fleet.Permission;
using Fleet.Resources.AdminHome;
using Fleet.Constants.PricingModel;
using Fleet.Hubs;
using Fleet.Constants.HubEvent;
using Fleet.Constants.CommonProperty;

namespace Fleet.Pages.Account
{
    public partial class VehicleBookingHistory
    {
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; } = default!;
        [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; } = default!;

        [Inject] private IProductEnvironment ProductEnvironment { get; set; } = default!;
               
    }
}
