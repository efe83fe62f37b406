/*
 * Maps the /companyinformation route to a partial component built on CompanyInformationBase, and
 * injects three string localizers and the product environment into it.
 */
using Fleet.Environments;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Fleet.Pages.Account
{
    [Route("/companyinformation")]
    public partial class CompanyInformation : CompanyInformationBase
    {

        #region Injection

        /// <summary>
        /// Blazor sets these injected properties after constructing the component and before its
        /// initialization methods run, so they are still null inside a constructor.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Fleet.Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Fleet.Resources.Account.ResourceMainAccount> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        #endregion


    }
}
