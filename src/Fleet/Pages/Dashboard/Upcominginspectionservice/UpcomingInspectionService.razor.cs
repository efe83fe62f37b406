/*
 * Renders the upcoming inspection and service page as a Blazor component, building its markup by
 * hand in code rather than from a Razor template. BuildRenderTree lays out a breadcrumb, a title
 * row with back and close links, an optional loading indicator and a Telerik grid of
 * GetUpcomingInspectionModel rows. The grid pulls its rows through ReadItems, and BuildGridColumns
 * defines its columns. Each row's action cell comes from BuildActionButtons, whose menu items call
 * ViewVehicle or ViewEmployee for that row. Loader, ReadItems and the two view methods come from
 * UpcomingInspectionServiceBase.
 */
using System;
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Dashboard;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Dashboard
{
    [Route("/upcoming-inspection-service")]
    public class UpcomingInspectionService : UpcomingInspectionServiceBase
    {
        [Inject] IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// locCommon supplies the shared labels ("close" and "action"), while localizer supplies
        /// the dashboard keys for the title, column headers and menu item text.
        /// </summary>
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<ResourceDashboard> localizer { get; set; }

        /// <summary>
        /// Every sequence number below is a hard-coded literal that increases in source order,
        /// because Blazor's diff matches frames across renders by these numbers. Reusing or
        /// reordering them can make the diff patch the wrong element or component.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The title is resolved once through the LocalizedString-to-string conversion and then
            // shown twice: in the breadcrumb and in the h3 heading.
            string pageTitle = localizer["upcomingInspectionService"];

            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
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
            builder.AddAttribute(12, "class", "breadcrumb-item active");
            builder.AddAttribute(13, "aria-current", "page");
            builder.AddContent(14, pageTitle);
            // These four closes end the li, ol, nav and heading_top_section div in that order,
            // which leaves the builder inside the div opened at sequence 2.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Whitespace is emitted as markup so that spacing between blocks matches what a Razor
            // template would produce.
            builder.AddMarkupContent(15, "\r\n        ");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "row pt-2 align-items-center");
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", " col-lg-7 col-sm-7 col-12");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "heading");
            builder.OpenElement(22, "h3");
            builder.AddAttribute(23, "class", "fw-bold mb-0");
            // AddMarkupContent inserts this back-arrow link as raw HTML, unlike AddContent, which
            // HTML-encodes the text it is given.
            builder.AddMarkupContent(24, "<a href=\"/dashboard\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a>");
            builder.AddContent(25, pageTitle);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(26, "\r\n            ");

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col-lg-5 col-sm-5 col-12 text-sm-right");
            builder.OpenElement(29, "a");
            builder.AddAttribute(30, "href", "/dashboard");
            builder.AddAttribute(31, "class", "btn btn-border");
            // The close button is a plain link to /dashboard with no click handler, so leaving the
            // page relies only on navigation.
            builder.AddContent(32, locCommon["close"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These closes end the outer div and the section, so the loader and the grid are
            // rendered after the section as its siblings.
            builder.CloseElement();
            builder.CloseElement();

            // While the base class's Loader flag is true, the Loading component is shown above the
            // grid. The grid itself is rendered either way.
            if (Loader)
            {
                builder.OpenComponent<Loading>(33);
                builder.CloseComponent();
            }

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "row pr-2 pl-1 pt-3");
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "col-xl-12 mb-4 pr-lg-3");
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "card box-shadow border-radius-10 h-100");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "card-body");

            // Setting OnRead makes the grid ask ReadItems for rows whenever it needs data, such as
            // on first load, a page change or a sort, instead of taking a Data parameter.
            builder.OpenComponent<TelerikGrid<GetUpcomingInspectionModel>>(42);
            builder.AddAttribute(43, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(44, "Resizable", true);
            builder.AddAttribute(45, "Sortable", true);
            builder.AddAttribute(46, "Pageable", true);
            builder.AddAttribute(47, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            // The method group is cast to a RenderFragment so the grid can invoke BuildGridColumns
            // as its column content.
            builder.AddAttribute(48, "GridColumns", (RenderFragment)BuildGridColumns);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Defines the grid columns in display order. The "Field" strings must match property names
        /// on GetUpcomingInspectionModel, because the grid resolves them by name at runtime, so a
        /// renamed property fails only when the page runs.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder columns)
        {
            // This whitespace is added between column components in the same way the page markup
            // adds whitespace between elements.
            const string separator = "\r\n                        ";

            columns.OpenComponent<GridColumn>(49);
            columns.AddAttribute(50, "Field", "Name");
            columns.AddAttribute(51, "Title", localizer["assignedto"].Value);
            columns.CloseComponent();
            columns.AddMarkupContent(52, separator);

            columns.OpenComponent<GridColumn>(53);
            columns.AddAttribute(54, "Field", "LicensePlateNumber");
            columns.AddAttribute(55, "Title", localizer["carPlateNumber"].Value);
            columns.CloseComponent();
            columns.AddMarkupContent(56, separator);

            columns.OpenComponent<GridColumn>(57);
            columns.AddAttribute(58, "Field", "Model");
            columns.AddAttribute(59, "Title", localizer["model"].Value);
            columns.CloseComponent();
            columns.AddMarkupContent(60, separator);

            columns.OpenComponent<GridColumn>(61);
            columns.AddAttribute(62, "Field", "Variant");
            columns.AddAttribute(63, "Title", localizer["variant"].Value);
            columns.CloseComponent();
            columns.AddMarkupContent(64, separator);

            columns.OpenComponent<GridColumn>(65);
            columns.AddAttribute(66, "Field", "LastServiceMileage");
            columns.AddAttribute(67, "Title", localizer["lastInspectionMileage"].Value);
            columns.CloseComponent();
            columns.AddMarkupContent(68, separator);

            columns.OpenComponent<GridColumn>(69);
            columns.AddAttribute(70, "Field", "DueMileage");
            columns.AddAttribute(71, "Title", localizer["DueMileage"].Value);
            columns.CloseComponent();
            columns.AddMarkupContent(72, separator);

            columns.OpenComponent<GridColumn>(73);
            // The header and sorting use the RegistrationDate field, while the cell text comes
            // from FirstRegistrationDate, converted by ConvertUtcToLocalDateInString.
            columns.AddAttribute(74, "Field", "RegistrationDate");
            columns.AddAttribute(75, "Title", localizer["registrationDate"].Value);
            columns.AddAttribute(76, "Filterable", false);
            // The grid passes each row item as object, so the template casts it with "as" and
            // returns a fragment that writes the formatted date string at sequence 78.
            columns.AddAttribute(77, "Template", (RenderFragment<object>)(context => cell =>
                cell.AddContent(78, ConvertToDatetime.ConvertUtcToLocalDateInString((context as GetUpcomingInspectionModel).FirstRegistrationDate))));
            columns.CloseComponent();
            columns.AddMarkupContent(79, separator);

            // This column and the due date column have no Field, so their cells come only from the
            // template and the grid has no property to bind them to.
            columns.OpenComponent<GridColumn>(80);
            columns.AddAttribute(81, "Title", localizer["lastInspectionDate"].Value);
            columns.AddAttribute(82, "Template", (RenderFragment<object>)(context => cell =>
                cell.AddContent(83, ConvertToDatetime.ConvertUtcToLocalDateInString((context as GetUpcomingInspectionModel).LastServiceDate))));
            columns.CloseComponent();
            columns.AddMarkupContent(84, separator);

            columns.OpenComponent<GridColumn>(85);
            columns.AddAttribute(86, "Title", localizer["dueDate"].Value);
            columns.AddAttribute(87, "Template", (RenderFragment<object>)(context => cell =>
                cell.AddContent(88, ConvertToDatetime.ConvertUtcToLocalDateInString((context as GetUpcomingInspectionModel).DueDate))));
            columns.CloseComponent();
            columns.AddMarkupContent(89, separator);

            columns.OpenComponent<GridColumn>(90);
            // The action column binds to Id and turns filtering off, and its header template
            // replaces the plain title with a flex-aligned span.
            columns.AddAttribute(91, "Field", "Id");
            columns.AddAttribute(92, "Filterable", false);
            columns.AddAttribute(93, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenElement(94, "span");
                header.AddAttribute(95, "class", "k-display-flex k-align-items-center");
                header.AddContent(96, locCommon["action"].Value);
                header.CloseElement();
            }));
            // Each row gets its own split button, built from that row's model.
            columns.AddAttribute(97, "Template", (RenderFragment<object>)(context => cell =>
                BuildActionButtons(cell, context as GetUpcomingInspectionModel)));
            columns.CloseComponent();
        }

        /// <summary>
        /// Builds the per-row split button. The menu items are closures over this row's model, so a
        /// click acts on that row's vehicle or user.
        /// </summary>
        private void BuildActionButtons(RenderTreeBuilder cell, GetUpcomingInspectionModel model)
        {
            cell.OpenComponent<TelerikSplitButton>(98);
            cell.AddAttribute(99, "Class", "extra-buttons");
            cell.AddAttribute(100, "SplitButtonItems", (RenderFragment)(items =>
            {
                items.OpenComponent<SplitButtonItem>(101);
                // The view-vehicle item is always added, and its click passes this row's VehicleId
                // to ViewVehicle.
                items.AddAttribute(102, "Icon", (object)cssClass.cssClassFileWrench);
                items.AddAttribute(103, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() =>
                {
                    ViewVehicle(model.VehicleId);
                })));
                items.AddAttribute(104, "ChildContent", (RenderFragment)(text => text.AddContent(105, localizer["ViewVehicle"].Value)));
                items.CloseComponent();

                // The view-employee item appears only when the row has an AspnetUserId. Its
                // sequence numbers (106 to 110) differ from the vehicle item's, so the diff can
                // add or remove it cleanly between renders.
                if (model.AspnetUserId != null)
                {
                    items.OpenComponent<SplitButtonItem>(106);
                    items.AddAttribute(107, "Icon", (object)cssClass.cssClassUser);
                    items.AddAttribute(108, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() =>
                    {
                        ViewEmployee(model.AspnetUserId);
                    })));
                    items.AddAttribute(109, "ChildContent", (RenderFragment)(text => text.AddContent(110, localizer["ViewEmployee"].Value)));
                    items.CloseComponent();
                }
            }));
            // The popup settings are supplied as a child fragment, with the Height of the
            // SplitButtonPopupSettings component set here.
            cell.AddAttribute(111, "SplitButtonSettings", (RenderFragment)(settings =>
            {
                settings.OpenComponent<SplitButtonPopupSettings>(112);
                settings.AddAttribute(113, "Height", "");
                settings.CloseComponent();
            }));
            cell.CloseComponent();
        }
    }
}
