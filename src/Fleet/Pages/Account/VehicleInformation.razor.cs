using Application.Features.Queries.Employees.Models;
using Application.Models;
using Application.Validators.Employees;
using Azure;
using Fleet.Constants;
using Fleet.Constants.CircleProperties;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Pages.Account.CompanyClients;
using Fleet.Pages.Account.ManageEmployees;
using Fleet.Pages.Configuration;
using Fleet.Pages.Configuration.MetaData;
using Fleet.Shared;
using Fleet.Validations;
using Infrastructure.Repositories.Interface;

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
