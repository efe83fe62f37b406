using Application.Models;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public partial class DynamicPricingModeVehicleList : DynamicPricingModeVehicleListBase
    {

    }
}
