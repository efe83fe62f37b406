/*
 * Builds the page at /upcoming-service-reminder by writing its render tree by hand: a header with
 * breadcrumb, title, back arrow and close link to the dashboard, an optional loading indicator,
 * then a card holding a plate-number text box, a service-type dropdown, search and clear buttons
 * and a paged, sortable grid of UpcomingServiceReminderModel rows. This class only produces markup
 * and wiring. The state it reads (CarPlateNumber, SelectedServiceType, Filters, Loader) and the
 * handlers it binds (KeyHandlerTb, ServiceFilterChanged, Search, Clear, ReadItems, ViewVehicle,
 * ViewEmployee) come from UpcomingServiceReminderBase. User input flows into those handlers, the
 * grid pulls its rows through ReadItems, and each row's action menu passes that row's ids back to
 * the view handlers.
 */
#pragma warning disable IDE1006 // Naming Styles
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Dashboard;
using Fleet.Resources.Shared;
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
    /// The route attribute is what makes this component a routable page; without it the class is
    /// only usable as a child component.
    /// </summary>
    [Route("/upcoming-service-reminder")]
   
 
 public class UpcomingServiceReminder : UpcomingServiceReminderBase
    {
        /// <summary>
        /// Supplies the breadcrumb's first entry; each localizer is read through .Value, which for
        /// a missing key returns the key name itself rather than failing.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceNavMenu> locNav { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<ResourceDashboard> localizer { get; set; }

        [Inject]
        private Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are literal constants that rise in source order; the diffing algorithm
        /// matches frames between renders by them, so when adding elements give each new call a
        /// fresh number rather than renumbering or computing them at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page header with breadcrumb, title and close button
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
            builder.AddAttribute(12, "class", "breadcrumb-item");
            builder.AddContent(13, locNav["dashboard"].Value);
            builder.CloseElement();
            // Whitespace-only markup frames copy the layout whitespace of the markup this tree
            // mirrors; they add text nodes but no behaviour.
            builder.AddMarkupContent(14, "\r\n                    ");
            builder.OpenElement(15, "li");
            builder.AddAttribute(16, "class", "breadcrumb-item active");
            builder.AddAttribute(17, "aria-current", "page");
            builder.AddContent(18, localizer["UpcomingServiceReminder"].Value);
            builder.CloseElement();
            // Closes the ol, nav and heading_top_section div in that order; each CloseElement
            // pairs with the most recently opened element, so one missing or extra close shifts
            // the nesting of everything after it.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(19, "\r\n        ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row pt-2 align-items-center");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", " col-lg-7 col-sm-7 col-12");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "heading");
            builder.OpenElement(26, "h3");
            builder.AddAttribute(27, "class", "fw-bold mb-0");
            // AddMarkupContent inserts this anchor as raw HTML, whereas AddContent on the next
            // line HTML-encodes the localized title text.
            builder.AddMarkupContent(28, "<a href=\"/dashboard\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a>");
            builder.AddContent(29, localizer["UpcomingServiceReminder"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(30, "\r\n            ");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "col-lg-5 col-sm-5 col-12 text-sm-right");
            builder.OpenElement(33, "a");
            builder.AddAttribute(34, "href", "/dashboard");
            builder.AddAttribute(35, "class", "btn btn-border");
            builder.AddContent(36, locCommon["close"].Value);
            builder.CloseElement();
            builder.CloseElement();
            // Closes the title row, the unnamed wrapper div and the outer section, finishing the
            // header before the loader and card are emitted.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // The loader is rendered as a sibling above the card, not in place of it, so the
            // filters and grid stay in the tree while Loader is true.
            if (Loader)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(37);
                builder.CloseComponent();
            }

            // Card with filters and grid
            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row pr-2 pl-1 pt-3");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col-xl-12 mb-4 pr-lg-3");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "card box-shadow border-radius-10 h-100");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "card-body");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "row justify-content-end pt-2 pb-2");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "col-xl-5 col-lg-7 col-md-12 justify-content-end");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "row");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-sm-6");
            // The floating label takes its text box as ChildContent, so the label animates
            // relative to the box it wraps.
            builder.OpenComponent<TelerikFloatingLabel>(54);
            builder.AddAttribute(55, "Text", localizer["carPlateNumber"].Value);
            builder.AddAttribute(56, "Class", "w-100");
            builder.AddAttribute(57, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                // The span catches keypress events bubbling up from the text box's input, which
                // lets KeyHandlerTb react to keys without the text box exposing such an event
                // itself.
                labelBuilder.OpenElement(58, "span");
                labelBuilder.AddAttribute(59, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                labelBuilder.OpenComponent<TelerikTextBox>(60);
                labelBuilder.AddAttribute(61, "Class", "form-control w-100");
                // Value, ValueChanged and ValueExpression together are the same three attributes
                // that two-way binding produces: the lambda writes each edit back into
                // CarPlateNumber, so the typed text survives the next re-render, and the
                // expression tells the component which property it is bound to.
                labelBuilder.AddAttribute(62, "Value", CarPlateNumber);
                labelBuilder.AddAttribute(63, "ValueChanged", EventCallback.Factory.Create<string>(this, (string value) => { CarPlateNumber = value; }));
                labelBuilder.AddAttribute(64, "ValueExpression", (Expression<Func<string>>)(() => CarPlateNumber));
                labelBuilder.CloseComponent();
                labelBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(65, "\r\n                            ");
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", "col-sm-6 mt-2 mb-2 mb-sm-0 mt-sm-0");
            // TextField and ValueField are property names on MetaDataModel given as strings;
            // renaming those properties without updating these strings breaks the display and the
            // selected value without any compile error.
            builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(68);
            builder.AddAttribute(69, "Id", "Manager");
            builder.AddAttribute(70, "Class", "form-control mt-4");
            builder.AddAttribute(71, "Data", Filters);
            builder.AddAttribute(72, "TextField", "DisplayValue");
            builder.AddAttribute(73, "ValueField", "MetadataValue");
            builder.AddAttribute(74, "Value", SelectedServiceType);
            // Nothing is assigned here; the dropdown shows whatever SelectedServiceType holds at
            // the next render, so ServiceFilterChanged is the only place the choice can be kept.
            builder.AddAttribute(75, "ValueChanged", EventCallback.Factory.Create<string>(this, (string serviceType) => ServiceFilterChanged(serviceType)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(76, "\r\n                    ");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "col-auto");
            builder.OpenElement(79, "button");
            builder.AddAttribute(80, "type", "button");
            builder.AddAttribute(81, "class", "btn btn-default mb-4 mt-4 ml-2 p-2");
            builder.AddAttribute(82, "title", locCommon["search"].Value);
            builder.AddAttribute(83, "id", "hover-tooltip");
            // Creating the callback with this as receiver makes the component re-render after
            // Search completes, so state changed by the handler appears without an explicit
            // StateHasChanged call.
            builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Search));
            builder.AddMarkupContent(85, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();
            builder.AddMarkupContent(86, "\r\n                        ");
            builder.OpenElement(87, "button");
            builder.AddAttribute(88, "type", "button");
            builder.AddAttribute(89, "class", "btn btn-border mb-4 mt-4 ml-2 p-2");
            builder.AddAttribute(90, "title", locCommon["clear"].Value);
            builder.AddAttribute(91, "id", "hover-tooltip");
            // Search and Clear sit in their own col-auto column beside the filter row, inside the
            // right-justified row opened earlier.
            builder.AddAttribute(92, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddMarkupContent(93, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(94, "\r\n\r\n                ");

            // With OnRead set, the grid asks ReadItems for data on each page or sort change
            // instead of holding a full Data list, so paging and sorting depend on how ReadItems
            // fills the event arguments.
            builder.OpenComponent<TelerikGrid<UpcomingServiceReminderModel>>(95);
            builder.AddAttribute(96, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(97, "Resizable", true);
            builder.AddAttribute(98, "Sortable", true);
            builder.AddAttribute(99, "Pageable", true);
            builder.AddAttribute(100, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(101, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(102);
                // Field values are property names of UpcomingServiceReminderModel; sorting uses
                // them, so they must match those properties exactly.
                columns.AddAttribute(103, "Field", "Name");
                columns.AddAttribute(104, "Title", localizer["assignedto"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(105, "\r\n                        ");
                columns.OpenComponent<GridColumn>(106);
                columns.AddAttribute(107, "Field", "LicensePlateNumber");
                columns.AddAttribute(108, "Title", localizer["carPlateNumber"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(109, "\r\n                        ");
                columns.OpenComponent<GridColumn>(110);
                columns.AddAttribute(111, "Field", "Model");
                columns.AddAttribute(112, "Title", localizer["model"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(113, "\r\n                        ");
                columns.OpenComponent<GridColumn>(114);
                columns.AddAttribute(115, "Field", "Variant");
                columns.AddAttribute(116, "Title", localizer["variant"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(117, "\r\n                        ");
                columns.OpenComponent<GridColumn>(118);
                columns.AddAttribute(119, "Field", "ServiceName");
                columns.AddAttribute(120, "Title", localizer["service"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(121, "\r\n                        ");
                columns.OpenComponent<GridColumn>(122);
                columns.AddAttribute(123, "Title", localizer["registrationDate"].Value);
                columns.AddAttribute(124, "Width", "150px");
                // The date columns render through a Template so each value passes through
                // ConvertToDatetime.ConvertToString; the context arrives as object and the as-cast
                // yields null for anything that is not an UpcomingServiceReminderModel, which
                // would throw on the property access.
                columns.AddAttribute(125, "Template", (RenderFragment<object>)(context => cell =>
                {
                    cell.AddContent(126, ConvertToDatetime.ConvertToString((context as UpcomingServiceReminderModel).FirstRegistrationDate));
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(127, "\r\n                        ");
                columns.OpenComponent<GridColumn>(128);
                columns.AddAttribute(129, "Title", localizer["lastService"].Value);
                columns.AddAttribute(130, "Width", "150px");
                columns.AddAttribute(131, "Template", (RenderFragment<object>)(context => cell =>
                {
                    cell.AddContent(132, ConvertToDatetime.ConvertToString((context as UpcomingServiceReminderModel).LastServiceDate));
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(133, "\r\n                        ");
                columns.OpenComponent<GridColumn>(134);
                columns.AddAttribute(135, "Field", "LicensePlateNumber");
                columns.AddAttribute(136, "Title", localizer["dueDate"].Value);
                columns.AddAttribute(137, "Width", "150px");
                columns.AddAttribute(138, "Template", (RenderFragment<object>)(context => cell =>
                {
                    cell.AddContent(139, ConvertToDatetime.ConvertToString((context as UpcomingServiceReminderModel).DueDate));
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(140, "\r\n                        ");
                columns.OpenComponent<GridColumn>(141);
                columns.AddAttribute(142, "Field", "LastServiceMileage");
                columns.AddAttribute(143, "Title", localizer["lastInspectionMileage"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(144, "\r\n                        ");
                columns.OpenComponent<GridColumn>(145);
                columns.AddAttribute(146, "Field", "DueMileage");
                columns.AddAttribute(147, "Title", localizer["DueMileage"].Value);
                columns.CloseComponent();
                columns.AddMarkupContent(148, "\r\n                        ");
                // The action column is bound to Id and marked not filterable; its HeaderTemplate
                // replaces the plain title with a localized label in a flex span.
                columns.OpenComponent<GridColumn>(149);
                columns.AddAttribute(150, "Field", "Id");
                columns.AddAttribute(151, "Filterable", false);
                columns.AddAttribute(152, "HeaderTemplate", (RenderFragment)(header =>
                {
                    header.OpenElement(153, "span");
                    header.AddAttribute(154, "class", "k-display-flex k-align-items-center");
                    header.AddContent(155, locCommon["action"].Value);
                    header.CloseElement();
                }));
                columns.AddAttribute(156, "Template", (RenderFragment<object>)(context => cell =>
                {
                    // model is a fresh local for each row, so the click lambdas below capture that
                    // row's VehicleId and AspnetUserId rather than a shared variable.
                    UpcomingServiceReminderModel model = context as UpcomingServiceReminderModel;
                    cell.OpenComponent<TelerikSplitButton>(157);
                    cell.AddAttribute(158, "Class", "extra-buttons");
                    cell.AddAttribute(159, "SplitButtonItems", (RenderFragment)(items =>
                    {
                        items.OpenComponent<SplitButtonItem>(160);
                        items.AddAttribute(161, "Icon", (object)cssClass.cssClassFileWrench);
                        // The parameterless lambda uses the factory overload that ignores the
                        // MouseEventArgs, so ViewVehicle receives only the id.
                        items.AddAttribute(162, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewVehicle(model.VehicleId)));
                        items.AddAttribute(163, "ChildContent", (RenderFragment)(item => item.AddContent(164, localizer["ViewVehicle"].Value)));
                        items.CloseComponent();
                        // The vehicle item appears on every row, but the employee item is added
                        // only when the row has an AspnetUserId, so rows without one show a
                        // single-item menu.
                        if (model.AspnetUserId != null)
                        {
                            items.OpenComponent<SplitButtonItem>(165);
                            items.AddAttribute(166, "Icon", (object)cssClass.cssClassUser);
                            items.AddAttribute(167, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewEmployee(model.AspnetUserId)));
                            items.AddAttribute(168, "ChildContent", (RenderFragment)(item => item.AddContent(169, localizer["ViewEmployee"].Value)));
                            items.CloseComponent();
                        }
                    }));
                    cell.AddAttribute(170, "SplitButtonSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<SplitButtonPopupSettings>(171);
                        settings.AddAttribute(172, "Height", "");
                        settings.CloseComponent();
                    }));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            // The reference capture must be added after the grid's attributes and before
            // CloseComponent; it stores the live grid instance in GridRef once the grid has been
            // instantiated during rendering, so GridRef is null before the first render completes.
            builder.AddComponentReferenceCapture(173, grid => GridRef = (TelerikGrid<UpcomingServiceReminderModel>)grid);
            builder.CloseComponent();
            // Closes card-body, card, the full-width column and the outer row, matching the four
            // elements opened for the card.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
