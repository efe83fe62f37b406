using Application.CommandQueries.UserProfileOptions.GetCompanyVehicles;
using Application.MainBoundedContext.FleetGptBc.GetFleetGpt;
using Application.MainBoundedContext.FuelPriceChange;
using Application.Models;
using Application.Providers;
using CoreLibrary;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Infrastructure.CommandQueries.Common.ClientCompany.GetDropdownList;
using Infrastructure.MainBoundedContext.SupplierM.GetDropdownList;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public partial class DynamicPricingModeVehicleList : DynamicPricingModeVehicleListBase
    {

    }
}
