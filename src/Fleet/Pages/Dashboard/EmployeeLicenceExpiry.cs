/*
 * Renders the employee licence expiry dashboard page as a hand-written Blazor render tree. The
 * page has a breadcrumb header, a name search box with search and clear buttons, an optional
 * loading indicator, and a Telerik grid of UpcomingLicenseExpiryModel rows. The grid pulls its
 * rows through ReadItems, and the search controls call Search, Clear and KeyHandlerTb. Those
 * handlers, along with EmployeeName, Loader, ViewVehicle, ViewEmployee and GridRef, are not
 * declared here and come from EmployeeLicenceExpiryBase, so this class only supplies markup and
 * wiring. Row actions in the grid go to the base class's ViewVehicle and ViewEmployee.
 */
using Application.Models;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Linq.Expressions;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Dashboard
{
    /// <summary>
    /// The route attribute makes the component reachable at /employee-licence-expiry. The class has
    /// no markup file, so all of its output comes from the BuildRenderTree override below.
    /// </summary>
    [Route("/employee-licence-expiry")]
    public class EmployeeLicenceExpiry : EmployeeLicenceExpiryBase
    {        

        /// <summary>
        /// Three localizers split the text by resource set: navigation for the breadcrumb root,
        /// common for shared labels such as close, search, clear, email and action, and dashboard
        /// for the page-specific strings. The framework fills injected properties before the first
        /// render, so BuildRenderTree can index them directly.
        /// </summary>
        [Microsoft.AspNetCore.Components.Inject] private IStringLocalizer<Fleet.Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private IStringLocalizer<Fleet.Resources.Dashboard.ResourceDashboard> localizer { get; set; }
        [Microsoft.AspNetCore.Components.Inject] private Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Each sequence number is a fixed constant in source order, which lets Blazor's diff match
        /// frames between renders. Adding or reordering elements needs new unique numbers rather
        /// than renumbering at runtime, or conditional parts such as the loader would be matched
        /// against the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            // The CSS custom property sets the separator between breadcrumb items to '>', and
            // aria-label marks the list as breadcrumb navigation.
            builder.OpenElement(6, "nav");
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            builder.AddContent(13, locNav["dashboard"].Value);
            builder.CloseElement();
            // This whitespace-only text node reproduces the spacing markup would leave between the
            // two inline list items.
            builder.AddMarkupContent(14, "\r\n                    ");
            builder.OpenElement(15, "li");
            builder.AddAttribute(16, "class", "breadcrumb-item active");
            builder.AddAttribute(17, "aria-current", "page");
            builder.AddContent(18, localizer["EmployeeLicenceExpiry"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(19, "\r\n        ");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row pt-2 align-items-center");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-lg-7 col-sm-6 col-12");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "heading");
            builder.OpenElement(26, "h3");
            builder.AddAttribute(27, "class", "fw-bold mb-0");
            // AddMarkupContent inserts the back-arrow link as raw HTML. The heading text that
            // follows uses AddContent, so the localized string is HTML-encoded.
            builder.AddMarkupContent(28, "<a href=\"/dashboard\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a>");
            builder.AddContent(29, localizer["EmployeeLicenceExpiry"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n            ");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-lg-5 col-sm-6 col-12 text-sm-right");
            builder.OpenElement(33, "a");
            builder.AddAttribute(34, "href", "/dashboard");
            builder.AddAttribute(35, "class", "btn btn-border");
            builder.AddContent(36, locCommon["close"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the outer div and the section, so the search and grid card that
            // follow are siblings of the header section rather than nested in it.
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(37, "\r\n\r\n");

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row pr-2 pl-1 pt-3");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col-xl-12 pr-lg-3 mb-4");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "card box-shadow border-radius-10 h-100");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "card-body");

            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "row justify-content-end mb-2");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "col-xl-4 col-lg-4 col-md-6 d-flex justify-content-end ");

            // The floating label wraps the text box, and Text is the caption it shows above or
            // inside the field.
            builder.OpenComponent<TelerikFloatingLabel>(50);
            builder.AddAttribute(51, "Text", localizer["searchbyemployeename"].Value);
            builder.AddAttribute(52, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.OpenElement(53, "span");
                // The keypress handler sits on the wrapping span, not on the text box, and relies
                // on the keyboard event bubbling up from the input. Because the callback is
                // created with this as receiver, the page re-renders after KeyHandlerTb completes.
                labelBuilder.AddAttribute<KeyboardEventArgs>(54, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                labelBuilder.OpenComponent<TelerikTextBox>(55);
                labelBuilder.AddAttribute(56, "Class", "form-control w-100");
                labelBuilder.AddAttribute(57, "Placeholder", localizer["searchbyemployeename"].Value);
                // Value, ValueChanged and ValueExpression together form a two-way binding to
                // EmployeeName. Each edit writes back into the field, so Search sees the current
                // text. ValueExpression tells the Telerik input which property it is bound to.
                labelBuilder.AddAttribute(58, "Value", EmployeeName);
                labelBuilder.AddAttribute(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { EmployeeName = value; }));
                labelBuilder.AddAttribute(60, "ValueExpression", (Expression<Func<string>>)(() => EmployeeName));
                labelBuilder.CloseComponent();
                labelBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.AddMarkupContent(61, "\r\n                        ");
            builder.OpenElement(62, "button");
            builder.AddAttribute(63, "type", "button");
            builder.AddAttribute(64, "class", "btn btn-default mb-4 mt-4 ml-2 p-2");
            builder.AddAttribute(65, "title", locCommon["search"].Value);
            builder.AddAttribute(66, "id", "hover-tooltip");
            // The search button only triggers Search. The typed name reaches it through
            // EmployeeName, not through the event arguments.
            builder.AddAttribute<MouseEventArgs>(67, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Search));
            builder.AddMarkupContent(68, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();

            builder.AddMarkupContent(69, "\r\n                        ");
            builder.OpenElement(70, "button");
            builder.AddAttribute(71, "type", "button");
            builder.AddAttribute(72, "class", "btn btn-border mb-4 mt-4 ml-2 p-2");
            builder.AddAttribute(73, "title", locCommon["clear"].Value);
            builder.AddAttribute(74, "id", "hover-tooltip");
            // Clear is wired the same way as Search. Resetting the text box depends on Clear
            // changing EmployeeName, since the box displays that field.
            builder.AddAttribute<MouseEventArgs>(75, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddMarkupContent(76, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();

            // The loading component is added or removed ahead of the grid, but the grid itself
            // stays rendered. Toggling Loader therefore does not recreate the grid or lose its
            // paging and sort state.
            if (Loader)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(77);
                builder.CloseComponent();
            }

            // Rows are not passed in through a Data attribute. With OnRead set, the grid raises
            // ReadItems whenever it needs data (first load, page change, sort), and the handler
            // supplies the current page through GridReadEventArgs.
            builder.OpenComponent<TelerikGrid<UpcomingLicenseExpiryModel>>(78);
            // PageSize comes from a shared constant, so every grid using it pages the same way.
            builder.AddAttribute(79, "PageSize", Fleet.Constants.CommonProperty.ConstantVariables.PageSize);
            builder.AddAttribute(80, "Resizable", true);
            builder.AddAttribute(81, "Sortable", true);
            builder.AddAttribute(82, "Pageable", true);
            builder.AddAttribute(83, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(84, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(85);
                columns.AddAttribute(86, "Field", "Name");
                columns.AddAttribute(87, "Title", localizer["employeename"].Value);
                columns.AddAttribute(88, "Width", "200px");
                columns.CloseComponent();

                columns.AddMarkupContent(89, "\r\n                        ");
                columns.OpenComponent<GridColumn>(90);
                columns.AddAttribute(91, "Field", "LicensePlateNumber");
                columns.AddAttribute(92, "Title", localizer["carPlateNumber"].Value);
                columns.AddAttribute(93, "Width", "200px");
                columns.CloseComponent();

                columns.AddMarkupContent(94, "\r\n                        ");
                columns.OpenComponent<GridColumn>(95);
                columns.AddAttribute(96, "Field", "DrivingLicenceNumber");
                columns.AddAttribute(97, "Title", localizer["licensenumber"].Value);
                columns.AddAttribute(98, "Width", "200px");
                columns.CloseComponent();

                columns.AddMarkupContent(99, "\r\n                        ");
                columns.OpenComponent<GridColumn>(100);
                columns.AddAttribute(101, "Field", "LicenseControlDate");
                columns.AddAttribute(102, "Title", localizer["licenseDate"].Value);
                columns.AddAttribute(103, "Width", "200px");
                // The template receives the row as object and casts it to the model. The date is
                // then formatted through ConvertToDatetime.ConvertToString instead of the grid's
                // default rendering of the raw value.
                columns.AddAttribute(104, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var item = context as UpcomingLicenseExpiryModel;
                    cell.AddContent(105, ConvertToDatetime.ConvertToString(item.LicenseControlDate));
                }));
                columns.CloseComponent();

                columns.AddMarkupContent(106, "\r\n\r\n                        ");
                columns.OpenComponent<GridColumn>(107);
                columns.AddAttribute(108, "Field", "Mobile");
                columns.AddAttribute(109, "Width", "200px");
                // The header is given as a template rather than a Title, and it still shows the
                // localized contact-number text.
                columns.AddAttribute(110, "HeaderTemplate", (RenderFragment)(header =>
                {
                    header.AddContent(111, localizer["contactNumber"].Value);
                }));
                columns.AddAttribute(112, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var item = context as UpcomingLicenseExpiryModel;
                    // A plus sign is printed only when Mobile is non-null, so a stored 123 shows
                    // as +123, and a row with no number leaves the cell empty rather than showing
                    // a lone +.
                    if (item?.Mobile != null)
                    {
                        cell.AddMarkupContent(113, "<span>+</span>");
                        cell.AddContent(114, item?.Mobile);
                    }
                }));
                columns.CloseComponent();

                columns.AddMarkupContent(115, "\r\n                        ");
                columns.OpenComponent<GridColumn>(116);
                columns.AddAttribute(117, "Field", "Email");
                columns.AddAttribute(118, "Title", locCommon["email"].Value);
                columns.AddAttribute(119, "Width", "200px");
                columns.CloseComponent();

                columns.AddMarkupContent(120, "\r\n                        ");
                columns.OpenComponent<GridColumn>(121);
                // The Id column only hosts the actions menu. Filtering is switched off for it, and
                // its Field gives the column a bound member for sorting.
                columns.AddAttribute(122, "Field", "Id");
                columns.AddAttribute(123, "Filterable", false);
                columns.AddAttribute(124, "Width", "100px");
                columns.AddAttribute(125, "HeaderTemplate", (RenderFragment)(header =>
                {
                    header.OpenElement(126, "span");
                    header.AddAttribute(127, "class", "k-display-flex k-align-items-center");
                    header.AddContent(128, locCommon["action"].Value);
                    header.CloseElement();
                }));
                // A split button is built for each row, and its menu items close over that row's
                // model.
                columns.AddAttribute(129, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var model = context as UpcomingLicenseExpiryModel;
                    cell.OpenComponent<TelerikSplitButton>(130);
                    cell.AddAttribute(131, "Class", "extra-buttons");
                    cell.AddAttribute(132, "SplitButtonItems", (RenderFragment)(items =>
                    {
                        items.OpenComponent<SplitButtonItem>(133);
                        items.AddAttribute(134, "Icon", (object)Fleet.Constants.CommonProperty.cssClass.cssClassFileWrench);
                        // The lambda captures this row's model, so clicking the item opens the
                        // vehicle for this row's VehicleId, not the vehicle of whichever row was
                        // rendered last.
                        items.AddAttribute(135, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewVehicle(model.VehicleId)));
                        items.AddAttribute(136, "ChildContent", (RenderFragment)(text =>
                        {
                            text.AddContent(137, localizer["ViewVehicle"].Value);
                        }));
                        items.CloseComponent();

                        // The employee item is added only when the row has an AspnetUserId. Rows
                        // without a linked user offer only the vehicle action, and ViewEmployee is
                        // never called with null from here.
                        if (model.AspnetUserId != null)
                        {
                            items.OpenComponent<SplitButtonItem>(138);
                            items.AddAttribute(139, "Icon", (object)Fleet.Constants.CommonProperty.cssClass.cssClassUser);
                            items.AddAttribute(140, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewEmployee(model.AspnetUserId)));
                            items.AddAttribute(141, "ChildContent", (RenderFragment)(text =>
                            {
                                text.AddContent(142, localizer["ViewEmployee"].Value);
                            }));
                            items.CloseComponent();
                        }
                    }));
                    // Popup settings for the split button's dropdown are passed as a child
                    // fragment, which is how the Telerik component accepts them.
                    cell.AddAttribute(143, "SplitButtonSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<SplitButtonPopupSettings>(144);
                        settings.AddAttribute(145, "Height", "");
                        settings.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            // The capture stores the grid instance in GridRef so base-class code can reach it
            // directly. Blazor assigns it only after the grid has rendered, so GridRef is still
            // null during the first BuildRenderTree pass.
            builder.AddComponentReferenceCapture(146, value => GridRef = (TelerikGrid<UpcomingLicenseExpiryModel>)value);
            builder.CloseComponent();

            // These four closes end the card-body, card, column and row divs opened for the grid
            // card, in reverse order of opening.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
