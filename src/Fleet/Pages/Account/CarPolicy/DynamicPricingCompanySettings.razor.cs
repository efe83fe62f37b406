/*
 * Renders a company's pricing and booking settings by stacking seven settings components, each
 * given the company id and most also given the shared ViewModel.CompanySettingResponse. Nothing
 * renders until the inherited CompanyId is positive and ViewModel.ShowComponets is true. Each
 * child handles its own settings; this page only lays them out in a fixed order.
 */
#nullable enable
using Application.Models;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
using Fleet.Resources.Configuration;
using Microsoft.Extensions.Primitives;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Both routes reach the page; the second carries an optional integer company id.
    /// </summary>
    [Authorize]
    [Route("/dynamic-pricing-company-settings")]
    [Route("/dynamic-pricing-company-settings/{CompanyId:int?}")]

    public class DynamicPricingCompanySettings : DynamicPricingCompanySettingsBase
    {
        #region Parameters

        [Inject] private IStringLocalizer<ResourceMainConfiguration> locMainConfig { get; set; }
        [Inject] private IStringLocalizer<ResourceMainBookings> locbooking { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject] private IStringLocalizer<ResourceMainAccount>? localizer { get; set; }
        [Inject] private Environments.IProductEnvironment? ProductEnvironment { get; set; }

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // GetValueOrDefault turns a null CompanyId into 0, so for example no id, 0 or -3
            // renders an empty page, while 12 renders the components once ShowComponets is true.
            if (CompanyId.GetValueOrDefault() > 0 && ViewModel.ShowComponets)
            {
                // The id is passed as a plain int or as int? so each value matches the type of the
                // child's CompanyId parameter; Blazor assigns parameters by reflection, so a
                // mismatched type fails at render. CompanyCartValueSetting is the one child given
                // the nullable CompanyId directly.
                int companyId = CompanyId.GetValueOrDefault();

                builder.OpenComponent<FixedServicesPrices>(0);
                builder.AddAttribute(1, "CompanyId", companyId);
                builder.CloseComponent();
                builder.AddMarkupContent(2, "\r\n    ");

                builder.OpenComponent<CompanyCartValueSetting>(3);
                builder.AddAttribute(4, "CompanyId", CompanyId);
                builder.AddAttribute(5, "CompanySettingResponse", ViewModel.CompanySettingResponse);
                builder.CloseComponent();
                builder.AddMarkupContent(6, "\r\n    ");

                builder.OpenComponent<CarPolicyContractSettings>(7);
                builder.AddAttribute(8, "CompanyId", companyId);
                builder.CloseComponent();

                builder.OpenComponent<TyreAndWheelSettings>(9);
                builder.AddAttribute(10, "CompanyId", (int?)companyId);
                builder.AddAttribute(11, "CompanySettingResponse", ViewModel.CompanySettingResponse);
                builder.CloseComponent();

                builder.OpenComponent<ClientPriceSettings>(12);
                builder.AddAttribute(13, "CompanyId", companyId);
                builder.AddAttribute(14, "CompanySettingResponse", ViewModel.CompanySettingResponse);
                builder.CloseComponent();
                builder.AddMarkupContent(15, "\r\n    ");

                builder.OpenComponent<InCartBookingSettings>(16);
                builder.AddAttribute(17, "CompanyId", companyId);
                builder.AddAttribute(18, "CompanySettingResponse", ViewModel.CompanySettingResponse);
                builder.CloseComponent();
                builder.AddMarkupContent(19, "\r\n    ");

                builder.OpenComponent<LinkExpiryDaysSetting>(20);
                builder.AddAttribute(21, "CompanyId", (int?)companyId);
                builder.AddAttribute(22, "CompanySettingResponse", ViewModel.CompanySettingResponse);
                builder.CloseComponent();
            }
        }
    }
}
