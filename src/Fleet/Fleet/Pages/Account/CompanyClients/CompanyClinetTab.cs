/*
 * Renders a page that lets an authorized user edit one client of a parent company and, once that
 * client exists, view its designations. The page is built by hand in BuildRenderTree: a breadcrumb
 * and heading, a row of tab buttons, then the child component chosen by flags on the inherited
 * ViewModel. Clicking a tab button calls the inherited MyClients or ClientDesignations handler.
 * The routed ParentCompanyId and optional Id are passed down to the child components.
 */
using Fleet.Environments;
using Fleet.Pages.Account.CompanyClients.Designation;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

namespace Fleet.Pages.Account.CompanyClients
{
    /// <summary>
    /// ParentCompanyId is required in every route, while Id and ActiveTab are optional. A URL with
    /// only the parent company id therefore still reaches this page.
    /// </summary>
    [Authorize]
    [Route("/company-client-tab/{ParentCompanyId:int}")]
    [Route("/company-client-tab/{ParentCompanyId:int}/{Id:int?}")]
    [Route("/company-client-tab/{ParentCompanyId:int}/{Id:int?}/{ActiveTab:int?}")]
    public class CompanyClinetTab : CompanyClinetTabBase
    {
        [Inject]
        private IStringLocalizer<ResourceNavMenu> locNav { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals rather than computed. This lets Blazor's diff match
        /// each frame to the same frame on the next render, even when a conditional block is
        /// skipped.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");

            // Tab titles area start
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            // Breadcrumb and heading text are looked up through the localizer on every render, so
            // they follow the current UI culture.
            builder.AddContent(13, locNav["admin"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n                    ");
            builder.OpenElement(15, "li");
            builder.AddAttribute(16, "class", "breadcrumb-item active");
            builder.OpenElement(17, "a");
            builder.AddContent(18, locNav["my-clients"].Value);
            builder.CloseElement(); // a
            builder.CloseElement(); // li
            builder.CloseElement(); // ol
            builder.CloseElement(); // nav
            builder.CloseElement(); // heading_top_section
            builder.AddMarkupContent(19, "\r\n        ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row pt-2 align-items-center");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-12");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "heading");
            builder.OpenElement(26, "h3");
            builder.AddAttribute(27, "class", "fw-bold mb-0");
            builder.AddContent(28, locNav["my-clients"].Value);
            builder.CloseElement(); // h3
            builder.CloseElement(); // heading
            builder.CloseElement(); // col-12
            builder.CloseElement(); // row
            builder.CloseElement(); // outer div
            // Tab titles area end

            builder.AddMarkupContent(29, "\r\n\r\n\r\n");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "tab-button mt-3");
            builder.OpenElement(32, "ul");
            builder.AddAttribute(33, "class", "list-inline mb-0");

            builder.OpenElement(34, "li");
            builder.AddAttribute(35, "class", "list-inline-item");
            builder.OpenElement(36, "button");
            // Whatever string ViewModel.IsMyClientsActive holds is appended after "tab-butn" in
            // the class attribute. An empty value leaves just the base classes.
            builder.AddAttribute(37, "class", "btn tab-butn " + ViewModel.IsMyClientsActive);
            // Creating the callback with this as receiver makes Blazor re-render this component
            // after the handler runs. That re-render picks up any changed ViewModel flags.
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MyClients()));
            builder.AddContent(39, localizer["client-information"].Value);
            builder.CloseElement(); // button
            builder.CloseElement(); // li

            // Id is nullable, so a null Id compares as false here, just like 0 or a negative
            // value. For a client that has no id yet, only the client information tab is shown.
            if (Id > 0)
            {
                builder.OpenElement(40, "li");
                builder.AddAttribute(41, "class", "list-inline-item");
                builder.OpenElement(42, "button");
                builder.AddAttribute(43, "class", "btn tab-butn " + ViewModel.IsClientDesignationActive);
                builder.AddAttribute(44, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClientDesignations()));
                builder.AddContent(45, locCommon["designations"].Value);
                builder.CloseElement(); // button
                builder.CloseElement(); // li
            }

            builder.CloseElement(); // ul
            builder.CloseElement(); // tab-button
            // The section closes here, so the child components below are rendered as its siblings
            // rather than inside the tab bar markup.
            builder.CloseElement(); // section

            // The two flags are checked in separate if statements, not if/else. Each child renders
            // whenever its own flag is true.
            if (ViewModel.IsMyClients)
            {
                builder.OpenComponent<EditCompanyClient>(46);
                builder.AddAttribute(47, "Id", Id);
                builder.AddAttribute(48, "ParentCompanyId", ParentCompanyId);
                builder.CloseComponent();
            }

            if (ViewModel.IsClientDesignation)
            {
                builder.OpenComponent<DesignationList>(49);
                builder.AddAttribute(50, "ParentCompanyId", ParentCompanyId);
                // GetValueOrDefault turns a null Id into 0, because DesignationList receives a
                // plain value here rather than a nullable one.
                builder.AddAttribute(51, "CompanyClientId", Id.GetValueOrDefault());
                builder.CloseComponent();
            }
        }
    }
}
