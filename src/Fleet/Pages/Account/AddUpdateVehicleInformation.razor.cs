using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Telerik.Blazor.Components;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.FontIcons;
using Application.Models;
using Fleet.Environments;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace Fleet.Pages.Account;
[Route("/AddUpdateVehicleInformation")]
public partial class AddUpdateVehicleInformation : AddUpdateVehicleInformationBase
{ 
}
