#pragma warning disable 1591

namespace Fleet.Pages.Dashboard
{
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;

    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Telerik.Blazor.Components;
    using Fleet.Environments;
    using Microsoft.AspNetCore.Components.WebAssembly.Services;

    using Application.Models;
    using Fleet.Services;
    using Fleet.Shared;
    using Fleet.Helper;
    using Fleet.Authentication;
    using Fleet.Constants.CommonProperty;

    [Route("/vehicle-contract-expiry")]
    public partial class VehicleContractExpiry:VehicleContractExpiryBase
    {
    }
}
#pragma warning restore 1591
