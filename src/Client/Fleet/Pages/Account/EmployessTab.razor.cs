/*
 * Places the employees tab page at the /employees-tab route and builds on EmployeesTabBase, adding
 * only an injected product environment here.
 */
using Fleet.Environments;
using Fleet.Pages.Account.CompanyClients;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    [Route("/employees-tab")]
    public partial class EmployeesTab : EmployeesTabBase
    {
        /// <summary>
        /// Has no initializer, so it stays null until the framework sets it during injection.
        /// </summary>
        [Inject] IProductEnvironment ProductEnvironment { get; set; }
    }
}
