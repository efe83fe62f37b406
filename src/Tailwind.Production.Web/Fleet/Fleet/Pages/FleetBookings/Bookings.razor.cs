/*
 * Renders the bookings page as a Blazor render tree built in code, reading and writing filter, tab
 * and grid state held by inherited BookingsBase members. BuildRenderTree draws a tooltip, the
 * header, an optional loader and a notification host, then two tabs whose body is chosen by the
 * inherited tab value. ChangeTab, wired to each tab's click, sets that value, the highlighted tab
 * and the booking type. Filter inputs write back into inherited fields as they change, search and
 * clear buttons call inherited handlers, and the grid pulls its rows through ReadItems. Column
 * templates build links and view buttons whose target comes from GetSpecialBookingUrl, falling
 * back to a standard details route.
 */
using Application.Models;
using Azure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Globalization;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Only authorized users reach the page, through two routes; the second carries an extra type
    /// segment in the path.
    /// </summary>
    [Authorize]
    [Route("/bookings")]
    [Route("/bookings/{type}")]
    public class Bookings : BookingsBase
    {
        /// <summary>
        /// Four localizers supply the visible text: navigation labels, account labels, shared
        /// common labels and booking-specific labels, each looked up by key at render time.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject]
        private IStringLocalizer<Resources.Account.ResourceMainAccount> Mainlocalizer { get; set; }
        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }
        [Inject]
        private Environments.IProductEnvironment ProductEnvironment { get; set; }
        /// <summary>
        /// CSS class suffixes for the two tab links. The first tab starts highlighted, and
        /// ChangeTab clears both before setting the one that matches the chosen index.
        /// </summary>
        private string Active1 = "active";
        private string Active2;
        /// <summary>
        /// Placement for the page-wide tooltip built at the top of BuildRenderTree.
        /// </summary>
        private TooltipPosition position = TooltipPosition.Bottom;

        /// <summary>
        /// Bootstrap column classes shared by the active-tab filters. At xxl each filter takes 2 of
        /// 12 columns, so six fit per row; at lg 4 of 12 gives three; at md and sm 6 of 12 gives
        /// two.
        /// </summary>
        private const string FilterColumnClass = "col-xxl-2 col-lg-4 col-md-6 col-sm-6 pr-1 pl-1";

        /// <summary>
        /// Runs from a tab click. It stores the index first, so the next render of BuildRenderTree
        /// picks the matching tab body. It then highlights one tab and adjusts the booking type
        /// before the two RMLicensePlate and RMAvailable filters are cleared.
        /// </summary>
        public async Task ChangeTab(int index)
        {
            tab = index;
            Active1 = string.Empty;
            Active2 = string.Empty;
            switch (index)
            {
                case 1:
                    Active1 = "active";
                    bookingType = bookingType == "Archive" ? "Active" : bookingType;
                    // Both tabs render these two filters, so clearing them stops a value typed on
                    // one tab from being carried into the other.
                    RMLicensePlate = null;
                    RMAvailable = null;
                    break;
                case 2:
                    Active2 = "active";
                    // The archive tab always forces the "Archive" type, whatever type the first
                    // tab had selected.
                    bookingType = "Archive";
                    RMLicensePlate = null;
                    RMAvailable = null;
                    break;
                // Any other index still becomes the stored tab, with both tab classes already
                // emptied. No tab is then highlighted, and BuildRenderTree's switch renders no tab
                // body.
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the page shell. Helpers get fixed sequence numbers 4 to 18, and each opens its
        /// own region, so their inner numbering never clashes with the numbers used here.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The tooltip attaches to every element whose id is hover-tooltip. This covers the
            // search, clear and view buttons below, and it shows their title text on hover.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", position);
            builder.CloseComponent();

            RenderHeader(builder, 4);

            // The loading component is added alongside the page content, not in place of it, so
            // the tabs and grid still render while Loader is true.
            if (Loader)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(5);
                builder.CloseComponent();
            }

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row pr-2 pl-1 pt-3");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-lg-12 ");
            builder.OpenElement(10, "div");
            // The notification host is rendered on every pass, so its captured reference is in
            // place whatever tab is showing.
            RenderNotification(builder, 11);
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "new-tabing ");
            RenderTabs(builder, 16);
            // Only tabs 1 and 2 have bodies. The tab strip above is rendered whatever value tab
            // holds.
            switch (tab)
            {
                case 1:
                    RenderActiveTab(builder, 17);
                    break;
                case 2:
                    RenderArchiveTab(builder, 18);
                    break;
            }
            // Closes the five divs opened above, innermost first, so the element nesting stays
            // balanced.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderHeader(RenderTreeBuilder builder, int sequence)
        {
            // A region restarts sequence numbering at zero, which lets this helper number its
            // frames locally while the caller passes a single sequence.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            // The breadcrumb separator is set through the Bootstrap CSS variable inline, so only
            // this breadcrumb uses '>' as its divider.
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            // The first crumb is plain text from the navigation resources. The second is marked as
            // the current page and reuses the bookings label that also heads the page.
            builder.AddContent(13, locNav["fleetOperations"].Value);
            builder.CloseElement();
            builder.OpenElement(14, "li");
            builder.AddAttribute(15, "class", "breadcrumb-item active");
            builder.AddAttribute(16, "aria-current", "page");
            builder.AddContent(17, locCommon["bookings"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row pt-2 align-items-center");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "col-12");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "heading");
            builder.OpenElement(24, "h3");
            builder.AddAttribute(25, "class", "fw-bold mb-0");
            builder.AddContent(26, locCommon["bookings"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderNotification(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "notification-parent");
            builder.OpenComponent<TelerikNotification>(2);
            builder.AddAttribute(3, "Class", "demo-notification");
            builder.AddAttribute(4, "HorizontalPosition", NotificationHorizontalPosition.Right);
            builder.AddAttribute(5, "VerticalPosition", NotificationVerticalPosition.Bottom);
            // Hands the live TelerikNotification instance to the view model when the component is
            // created, so code outside this render method can show messages through it.
            builder.AddComponentReferenceCapture(6, value => ViewModel.NotificationComponent = (TelerikNotification)value);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderTabs(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "ul");
            builder.AddAttribute(1, "class", "nav nav-tabs bg-white m-0");
            builder.AddAttribute(2, "id", "myTab");
            builder.AddAttribute(3, "role", "tablist");
            // The indexes 1 and 2 passed here must match the cases in ChangeTab and in
            // BuildRenderTree's switch, otherwise a click would highlight nothing or show no body.
            RenderTab(builder, 4, 1, Active1, locCommon["bookings"]);
            RenderTab(builder, 5, 2, Active2, localizer["archive"]);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws one tab as a list item whose click calls ChangeTab with this tab's index. The
        /// activeClass suffix decides whether the link carries Bootstrap's active style.
        /// </summary>
        private void RenderTab(RenderTreeBuilder builder, int sequence, int index, string activeClass, string title)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "li");
            builder.AddAttribute(1, "class", "nav-item");
            // The lambda captures this call's index, so each of the two list items switches to its
            // own tab. The click is bound on the li, so clicking anywhere on the tab triggers it.
            builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeTab(index)));
            builder.AddAttribute(3, "role", "presentation");
            builder.OpenElement(4, "a");
            builder.AddAttribute(5, "role", "tab");
            // A javascript:void(0) href keeps the anchor styled as a link but stops the browser
            // from navigating when it is clicked.
            builder.AddAttribute(6, "href", "javascript:void(0)");
            builder.AddAttribute(7, "class", "nav-link " + activeClass);
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class");
            builder.AddContent(10, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderActiveTab(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card border-0 mb-4 shadow");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body shadow-sm ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row align-items-center mb-3");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-xl-12 col-lg-12");
            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "p-2 d-block");
            builder.AddMarkupContent(10, "<i class='bx bx-bulb text-green'></i> ");
            builder.AddContent(11, localizer["bookingStatusInfo"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-xxl-11 col-md-12");
            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "row align-items-start");
            // Each text filter binds to its own inherited field through a setter lambda and a
            // value expression. Typing updates the field at once, but the grid only changes when a
            // search handler runs.
            RenderTextFilter(builder, 16, FilterColumnClass, locCommon["bookingno"], bookingNo, value => bookingNo = value, () => bookingNo);
            RenderTextFilter(builder, 17, FilterColumnClass, localizer["licenseplate"], carPlateNo, value => carPlateNo = value, () => carPlateNo);
            RenderBookingTypeFilter(builder, 18);
            RenderRmAvailabilityFilter(builder, 19, FilterColumnClass);
            RenderTextFilter(builder, 20, FilterColumnClass, localizer["RMLicensePlate"], RMLicensePlate, value => RMLicensePlate = value, () => RMLicensePlate);
            // The client filter appears only when PricingModel equals "Dynamic" exactly and the
            // user is not a client manager. Otherwise sequence 21 stays unused.
            if (PricingModel == "Dynamic" && !IsClientManager)
            {
                RenderClientFilter(builder, 21, FilterColumnClass);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "col-xxl-1 pl-1 pt-4 text-right text-xxl-left");
            // Search and clear call the inherited BookingFilterChanged and Clear handlers. The
            // archive tab wires its own pair instead.
            RenderIconButton(builder, 24, "btn btn-default mb-2 ml-0 p-2", locCommon["search"], EventCallback.Factory.Create<MouseEventArgs>(this, BookingFilterChanged), "bx-search");
            RenderIconButton(builder, 25, "btn btn-border mb-2 ml-1 p-2", locCommon["clear"], EventCallback.Factory.Create<MouseEventArgs>(this, Clear), "bx-x");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "card border-0 shadow");
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "card-body shadow-sm ");
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "row d-flex justify-content-end");
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col-xxl-12 col-lg-12 col-md-12 text-right mb-4");
            if (bookingType == "ToDo")
            {
                builder.OpenElement(34, "input");
                builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ApproveBooking));
                builder.AddAttribute(36, "type", "button");
                builder.AddAttribute(37, "value", localizer["approveBooking"].Value);
                // The disabled attribute follows the inherited bookingSelected flag. Blazor leaves
                // a boolean attribute out of the markup when it is false, so false gives an
                // enabled button.
                builder.AddAttribute(38, "disabled", bookingSelected);
                builder.AddAttribute(39, "class", "btn btn-default mb-3 mb-sm-0");
                builder.CloseElement();
            }
            builder.OpenElement(40, "a");
            builder.AddAttribute(41, "class", "btn btn-green mb-3 mb-sm-0 ms-3");
            // The add-booking link compares PricingModel case-insensitively. Any casing of
            // "dynamic" goes to /service-book, and every other value, including null, goes to
            // /book-service.
            builder.AddAttribute(42, "href", PricingModel?.ToLower() == "dynamic" ? "/service-book" : "/book-service");
            builder.AddMarkupContent(43, "<i class='bx bx-plus'></i>");
            builder.AddContent(44, localizer["addbooking"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "table-responsive new-fleet-table table-add-action");
            if (bookingType == "ToDo")
            {
                RenderBookingsGrid(builder, 47, " table-btn-setting new-fleet-table-inner", RenderToDoColumns, true);
            }
            else
            {
                RenderBookingsGrid(builder, 48, " table-btn-setting new-fleet-table-inner", RenderActiveColumns, false);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the archive tab. It has the same filter pattern as the first tab plus
        /// assigned-employee and booking-date filters, archive-specific search and clear handlers,
        /// and a grid without row selection.
        /// </summary>
        private void RenderArchiveTab(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card border-0 mb-4 shadow");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body shadow-sm ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row row-cols-1 row-cols-sm-2 row-cols-md-2 row-cols-lg-4 row-cols-xl-5  mb-3");
            RenderTextFilter(builder, 6, "col", locCommon["bookingno"], bookingNo, value => bookingNo = value, () => bookingNo);
            RenderTextFilter(builder, 7, "col", localizer["licenseplate"], carPlateNo, value => carPlateNo = value, () => carPlateNo);
            RenderTextFilter(builder, 8, "col", localizer["assignedto"], employeeName, value => employeeName = value, () => employeeName);
            // The date picker binds to bookingDate with the same three-part pattern as the text
            // filters: current value, change callback and value expression. It shows dates as
            // day-month-year.
            RenderLabeledFilter(builder, 9, "col", localizer["bookingdate"], content =>
            {
                content.OpenComponent<TelerikDatePicker<DateTime?>>(0);
                content.AddAttribute(1, "Class", "form-control");
                content.AddAttribute(2, "Format", "dd-MM-yyyy");
                content.AddAttribute(3, "Value", bookingDate);
                content.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => bookingDate = value));
                content.AddAttribute(5, "ValueExpression", (Expression<Func<DateTime?>>)(() => bookingDate));
                content.CloseComponent();
            });
            // Passing "col" instead of FilterColumnClass lets the row's row-cols classes size
            // these filters. Two fit per row at sm and md, four at lg and five at xl.
            RenderRmAvailabilityFilter(builder, 10, "col");
            RenderTextFilter(builder, 11, "col", localizer["RMLicensePlate"], RMLicensePlate, value => RMLicensePlate = value, () => RMLicensePlate);
            if (PricingModel == "Dynamic" && !IsClientManager)
            {
                RenderClientFilter(builder, 12, "col");
            }
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-xxl-1 col-12 pt-4 text-right text-sm-left");
            // The archive search and clear buttons call BookingFilterChangedforArchived and
            // ClearArchive rather than the first tab's handlers.
            RenderIconButton(builder, 15, "btn btn-default mb-4 ml-0 p-2", locCommon["search"], EventCallback.Factory.Create<MouseEventArgs>(this, BookingFilterChangedforArchived), "bx-search");
            RenderIconButton(builder, 16, "btn btn-border mb-4 ml-1 p-2", locCommon["clear"], EventCallback.Factory.Create<MouseEventArgs>(this, ClearArchive), "bx-x");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "card border-0");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "card-body shadow-sm ");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "table-responsive");
            // The archive grid always uses the archive columns and passes false, so it never gets
            // a checkbox column or selection binding.
            RenderBookingsGrid(builder, 23, "table-btn-setting new-fleet-table-inner", RenderArchiveColumns, false);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a filter input in a span. Key presses inside the input bubble up to the span, so
        /// every filter sends its keypress events to the one KeyHandlerTb handler.
        /// </summary>
        private void RenderKeyPressSpan(RenderTreeBuilder builder, int sequence, RenderFragment input)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
            builder.AddContent(2, input);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Places an input inside a Telerik floating label within a column div of the given class.
        /// The input is wrapped in the key-press span, so labeled filters also reach KeyHandlerTb.
        /// </summary>
        private void RenderLabeledFilter(RenderTreeBuilder builder, int sequence, string columnClass, string label, RenderFragment input)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenComponent<TelerikFloatingLabel>(2);
            builder.AddAttribute(3, "Text", label);
            builder.AddAttribute(4, "Class", "w-100");
            // The label's child content is itself a fragment. It opens the key-press span at
            // sequence 0 inside the label's own render context.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content => RenderKeyPressSpan(content, 0, input)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a labeled Telerik text box. The caller supplies the current value, a setter and
        /// an expression naming the bound field, which together form a two-way binding.
        /// </summary>
        private void RenderTextFilter(RenderTreeBuilder builder, int sequence, string columnClass, string label, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            RenderLabeledFilter(builder, sequence, columnClass, label, content =>
            {
                content.OpenComponent<TelerikTextBox>(0);
                content.AddAttribute(1, "Class", "form-control");
                // The value is captured when this render runs. The box only shows a newer value
                // after the setter has changed the field and the page has rendered again.
                content.AddAttribute(2, "Value", value);
                content.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                content.AddAttribute(4, "ValueExpression", valueExpression);
                content.CloseComponent();
            });
        }

        /// <summary>
        /// Builds the booking-type dropdown without a floating label. The mt-4 class pushes it down
        /// to sit level with the labeled filters beside it.
        /// </summary>
        private void RenderBookingTypeFilter(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FilterColumnClass);
            RenderKeyPressSpan(builder, 2, content =>
            {
                content.OpenComponent<TelerikDropDownList<KeyValuePair<string, string>, string>>(0);
                content.AddAttribute(1, "Id", "Filter");
                content.AddAttribute(2, "Class", "bg-white form-control date-time mt-4");
                content.AddAttribute(3, "Data", Filters);
                content.AddAttribute(4, "TextField", "Value");
                content.AddAttribute(5, "ValueField", "Key");
                content.AddAttribute(6, "Value", bookingType);
                content.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => bookingType = value));
                content.AddAttribute(8, "ValueExpression", (Expression<Func<string>>)(() => bookingType));
                content.CloseComponent();
            });
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void RenderRmAvailabilityFilter(RenderTreeBuilder builder, int sequence, string columnClass)
        {
            RenderLabeledFilter(builder, sequence, columnClass, localizer["RMAvailablilty"], content =>
            {
                content.OpenComponent<TelerikDropDownList<KeyValuePair<string, bool?>, bool?>>(0);
                content.AddAttribute(1, "Id", "Filter");
                content.AddAttribute(2, "Class", "bg-white form-control date-time");
                content.AddAttribute(3, "Data", RMAvailablilty);
                // The mapping is the reverse of the booking-type dropdown. The Key is the visible
                // text and the nullable bool Value is stored in RMAvailable, so a null Value
                // leaves the filter unset.
                content.AddAttribute(4, "TextField", "Key");
                content.AddAttribute(5, "ValueField", "Value");
                content.AddAttribute(6, "Value", RMAvailable);
                content.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => RMAvailable = value));
                content.AddAttribute(8, "ValueExpression", (Expression<Func<bool?>>)(() => RMAvailable));
                content.CloseComponent();
            });
        }

        /// <summary>
        /// The client dropdown lists the companies held by the view model. It shows CompanyName and
        /// stores the matching Id in ClientId.
        /// </summary>
        private void RenderClientFilter(RenderTreeBuilder builder, int sequence, string columnClass)
        {
            RenderLabeledFilter(builder, sequence, columnClass, Mainlocalizer["ClientName"], content =>
            {
                content.OpenComponent<TelerikDropDownList<GetAllCompanyForDropDownResponseModel, int?>>(0);
                content.AddAttribute(1, "Class", "form-control");
                content.AddAttribute(2, "Data", ViewModel.GetAllCompanyForDropDownResponse);
                content.AddAttribute(3, "TextField", "CompanyName");
                content.AddAttribute(4, "ValueField", "Id");
                // The localized "select" text is shown while ClientId is null, which is also the
                // state the dropdown starts in.
                content.AddAttribute(5, "DefaultText", locCommon["select"].Value);
                content.AddAttribute(6, "Value", ClientId);
                content.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ClientId = value));
                content.AddAttribute(8, "ValueExpression", (Expression<Func<int?>>)(() => ClientId));
                // Limits the popup list to between 50 and 150 pixels high, so a long company list
                // scrolls instead of growing the page.
                content.AddAttribute(9, "DropDownListSettings", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListPopupSettings>(0);
                    settings.AddAttribute(1, "MinHeight", "50px");
                    settings.AddAttribute(2, "MaxHeight", "150px");
                    settings.CloseComponent();
                }));
                content.CloseComponent();
            });
        }

        /// <summary>
        /// Builds an icon-only button. The title doubles as the hover tooltip text, because the
        /// shared id matches the tooltip's target selector.
        /// </summary>
        private static void RenderIconButton(RenderTreeBuilder builder, int sequence, string cssClass, string title, EventCallback<MouseEventArgs> onClick, string icon)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", cssClass);
            builder.AddAttribute(3, "title", title);
            // Every icon button and view button uses the id hover-tooltip, because the single
            // tooltip at the top of the page targets elements by that id.
            builder.AddAttribute(4, "id", "hover-tooltip");
            builder.AddAttribute(5, "onclick", onClick);
            // The icon name is placed into raw markup, so callers pass a fixed icon class such as
            // "bx-search".
            builder.AddMarkupContent(6, $"<i class='bx {icon} d-flex'></i>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds a Telerik grid of FleetBooking rows fed by ReadItems. When selectable is true it
        /// adds multiple selection bound to SelectedItems, and it captures the grid into GridRef.
        /// </summary>
        private void RenderBookingsGrid(RenderTreeBuilder builder, int sequence, string cssClass, RenderFragment columns, bool selectable)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikGrid<FleetBooking>>(0);
            // With OnRead set, the grid asks ReadItems for each page of data instead of holding a
            // full list itself.
            builder.AddAttribute(1, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            if (selectable)
            {
                builder.AddAttribute(2, "SelectionMode", GridSelectionMode.Multiple);
            }
            builder.AddAttribute(3, "PageSize", Fleet.Constants.CommonProperty.ConstantVariables.PageSize);
            builder.AddAttribute(4, "Resizable", true);
            builder.AddAttribute(5, "Sortable", false);
            // The pager is shown only when TotalRecord is above zero. With 0 records no pager
            // appears; with 1 or more it does, at the shared page size.
            builder.AddAttribute(6, "Pageable", TotalRecord > 0);
            builder.AddAttribute(7, "Class", cssClass);
            if (selectable)
            {
                builder.AddAttribute(8, "SelectedItems", SelectedItems);
                // Selection changes are written back to SelectedItems, so the grid and the
                // inherited field stay in step for the approve action.
                builder.AddAttribute(9, "SelectedItemsChanged", EventCallback.Factory.Create<IEnumerable<FleetBooking>>(this, items => SelectedItems = items));
            }
            builder.AddAttribute(10, "GridColumns", columns);
            // Only one grid is rendered at a time, so GridRef points to whichever grid the current
            // tab and booking type produced.
            builder.AddComponentReferenceCapture(11, value => GridRef = (TelerikGrid<FleetBooking>)value);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one grid column. Each optional argument is only sent when given, so an omitted
        /// argument leaves the GridColumn default in place rather than forcing a value.
        /// </summary>
        private static void RenderColumn(RenderTreeBuilder builder, int sequence, string field, string title, string width = null, bool? visible = null, bool? filterable = null, bool? locked = null, bool? sortable = null, RenderFragment<object> template = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<GridColumn>(0);
            // Computed columns pass a null field and supply their content through a template.
            if (field != null)
            {
                builder.AddAttribute(1, "Field", field);
            }
            builder.AddAttribute(2, "Title", title);
            if (width != null)
            {
                builder.AddAttribute(3, "Width", width);
            }
            if (visible.HasValue)
            {
                // Casting to object sends the nullable bool through the object overload, because
                // the bool overload does not accept bool?.
                builder.AddAttribute(4, "Visible", (object)visible);
            }
            if (filterable.HasValue)
            {
                builder.AddAttribute(5, "Filterable", filterable.Value);
            }
            if (locked.HasValue)
            {
                builder.AddAttribute(6, "Locked", locked.Value);
            }
            if (sortable.HasValue)
            {
                builder.AddAttribute(7, "Sortable", sortable.Value);
            }
            if (template != null)
            {
                builder.AddAttribute(8, "Template", template);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        private void RenderToDoColumns(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridCheckboxColumn>(0);
            builder.AddAttribute(1, "Width", "50px");
            builder.AddAttribute(2, "Visible", (object)(bool?)TodoShowColumn);
            builder.AddAttribute(3, "Locked", true);
            builder.CloseComponent();
            // A template takes the row object and returns a fragment. The row is cast to
            // FleetBooking and rendered as a link that opens its details page.
            RenderColumn(builder, 4, "BookingNo", locCommon["bookingno"], "180px", filterable: false, template: context => content => RenderBookingLink(content, context as FleetBooking));
            RenderColumn(builder, 5, "ApprovalType", locCommon["approvalType"], "150px");
            // The client-name column is only shown when IsDynamicClient is true.
            RenderColumn(builder, 6, "ClientName", localizer["clientName"], "180px", visible: IsDynamicClient);
            RenderColumn(builder, 7, "LicensePlateNumber", localizer["licenseplate"], "180px");
            RenderColumn(builder, 8, "EmployeeName", localizer["assignedUserTo"], "180px");
            RenderColumn(builder, 9, "Services", localizer["servicesandrecomm"], "200px", template: RenderServices);
            // The booking date is shown as local time in long form without the weekday, followed
            // by a space and the localized "oclock" word.
            RenderColumn(builder, 10, null, localizer["bookingdate"], "250px", template: context => content =>
            {
                content.AddContent(0, Fleet.Helper.ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekday((context as FleetBooking).BookingDate));
                content.AddContent(1, " ");
                content.AddContent(2, locCommon["oclock"].Value);
            });
            RenderColumn(builder, 11, "Status", locCommon["status"], "100px");
            // The sub-status column is shown when columnVisible is true. It cannot be filtered.
            RenderColumn(builder, 12, "BookingSubstatus", localizer["SubStatus"], "100px", visible: columnVisible, filterable: false);
        }

        private void RenderActiveColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, 0, "BookingNo", locCommon["bookingno"], "180px", locked: true);
            RenderColumn(builder, 1, "ClientName", localizer["clientName"], "180px", visible: IsDynamicClient);
            RenderColumn(builder, 2, "LicensePlateNumber", localizer["licenseplate"], "180px");
            RenderColumn(builder, 3, "EmployeeName", localizer["assignedUserTo"], "180px");
            RenderColumn(builder, 4, "Services", localizer["servicesandrecomm"], "200px", template: RenderServices);
            RenderColumn(builder, 5, null, localizer["bookingdate"], "250px", template: context => content =>
            {
                var booking = context as FleetBooking;
                // Rows without a booking date leave the cell empty. When a date exists, the
                // "oclock" word follows it directly, with no space.
                if (booking.BookingDate.HasValue)
                {
                    content.AddContent(0, Fleet.Helper.ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekday(booking.BookingDate));
                    content.AddContent(1, locCommon["oclock"].Value);
                }
            });
            // The appointment cell gets false here, so rows without a pickup date add no
            // placeholder span.
            RenderColumn(builder, 6, "PickupDate", localizer["Appointment details"], "330px", sortable: false, template: context => content => RenderAppointment(content, context as FleetBooking, false));
            // Both wheel columns are shown only when HideColumn is true.
            RenderColumn(builder, 7, "DisplayWheelLocationType", localizer["Wheellocationtype"], "200px", visible: HideColumn);
            RenderColumn(builder, 8, "WheelHotelAddress", localizer["Addressforwheel"], "220px", visible: HideColumn);
            RenderColumn(builder, 9, "Status", locCommon["status"], "100px");
            RenderColumn(builder, 10, "BookingSubstatus", localizer["SubStatus"], "100px", visible: columnVisible, filterable: false);
            // The active grid's view button allows the leasing-return route. It also passes
            // greyForStandard as false, so its icon is always green.
            RenderColumn(builder, 11, "Id", locCommon["action"], "100px", filterable: false, template: context => content => RenderViewButton(content, context as FleetBooking, true, false));
        }

        /// <summary>
        /// Columns for the archive grid. Most have no width, leaving their size to the grid, and a
        /// modified-by column is added.
        /// </summary>
        private void RenderArchiveColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, 0, "BookingNo", locCommon["bookingno"], locked: true);
            RenderColumn(builder, 1, "LicensePlateNumber", localizer["licenseplate"]);
            RenderColumn(builder, 2, "EmployeeName", localizer["assignedUserTo"]);
            RenderColumn(builder, 3, "Services", localizer["servicesandrecomm"]);
            RenderColumn(builder, 4, null, localizer["bookingdate"], "250px", template: context => content =>
            {
                // The null-conditional read passes a null date to the converter when the row is
                // not a FleetBooking, rather than failing on the cast.
                content.AddContent(0, Fleet.Helper.ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekday((context as FleetBooking)?.BookingDate));
                content.AddContent(1, " ");
                content.AddContent(2, locCommon["oclock"].Value);
            });
            // Passing true adds an empty span placeholder when an archived row has no pickup date.
            RenderColumn(builder, 5, "PickupDate", localizer["Appointment details"], "330px", sortable: false, template: context => content => RenderAppointment(content, context as FleetBooking, true));
            RenderColumn(builder, 6, "DisplayWheelLocationType", localizer["Wheellocationtype"]);
            RenderColumn(builder, 7, "WheelHotelAddress", localizer["Addressforwheel"]);
            RenderColumn(builder, 8, "Status", locCommon["status"]);
            RenderColumn(builder, 9, "ModifiedByName", localizer["modifiedByName"], "100px");
            // The archive view button skips the leasing-return route. It turns grey when no
            // special route applies, which marks rows that open the standard details page.
            RenderColumn(builder, 10, "Id", locCommon["action"], filterable: false, template: context => content => RenderViewButton(content, context as FleetBooking, false, true));
        }

        /// <summary>
        /// Returns a template that shows the services text. It repeats the text in the title
        /// attribute, so the browser shows the full value on hover.
        /// </summary>
        private static RenderFragment RenderServices(object context) => builder =>
        {
            var booking = context as FleetBooking;
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "longtext");
            builder.AddAttribute(2, "title", booking.Services);
            builder.AddContent(3, booking.Services);
            builder.CloseElement();
        };

        /// <summary>
        /// Builds the appointment cell: a calendar icon with the pickup date in the current culture
        /// when one exists, then a clock icon with the pickup time and the localized "oclock" word.
        /// </summary>
        private void RenderAppointment(RenderTreeBuilder builder, FleetBooking booking, bool placeholderWithoutDate)
        {
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", "form-check-label");
            if (booking != null && booking.PickupDate.HasValue)
            {
                builder.OpenElement(2, "span");
                builder.AddAttribute(3, "class", "d-inline-block app-date mr-2");
                builder.AddMarkupContent(4, "<i class='bx bx-calendar'></i> ");
                builder.AddContent(5, Fleet.Helper.ConvertToDatetime.ConvertDateToCulture(booking.PickupDate.Value, CultureInfo.CurrentCulture.Name));
                builder.CloseElement();
            }
            else if (placeholderWithoutDate)
            {
                // Used only when the caller asks for a placeholder, so archive cells without a
                // date still contain an empty span.
                builder.AddMarkupContent(6, "<span></span>");
            }
            // The time block is added whenever PickupTime has text, even when no date was shown.
            if (!string.IsNullOrEmpty(booking.PickupTime))
            {
                builder.OpenElement(7, "span");
                builder.AddAttribute(8, "class", "d-inline-block app-time app-date");
                builder.AddMarkupContent(9, "<i class='bx bx-time-five'></i>");
                // The localized string is interpolated directly, which writes its Value text into
                // the cell.
                builder.AddContent(10, $" {booking.PickupTime} {locCommon["oclock"]}");
                builder.CloseElement();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Picks a specialised details route, checking in a fixed order: leasing return, accidental
        /// damage, dynamic pricing, then bookings without a concierge. The first match wins. For
        /// example, Id 42 with PricingModel "Dynamic" and no earlier match returns
        /// "/booking-details-dynamic/42/" plus bookingFilterType.
        /// </summary>
        private string GetSpecialBookingUrl(FleetBooking booking, bool includeLeasingReturn)
        {
            // The leasing-return check is case-insensitive and applies only when the caller allows
            // it. With includeLeasingReturn false, such a booking falls through to the later
            // checks.
            if (includeLeasingReturn && booking.BookingType?.ToLower() == "leasing return")
            {
                return $"/leasingreturn-booking-details/{((BaseModel)booking).Id}/{booking.BookingType}";
            }
            // Unlike the other checks, the accidental-damage type must match exactly, including
            // case.
            if (booking.BookingType == "Accidental Damage")
            {
                // A missing CompanyId becomes 0 in the route.
                return $"/accidental-damage-tab/{((BaseModel)booking).Id}/{booking.CompanyId.GetValueOrDefault()}";
            }
            if (booking.PricingModel?.ToLower() == "dynamic")
            {
                return $"/booking-details-dynamic/{((BaseModel)booking).Id}/{bookingFilterType}";
            }
            // Only an explicit true matches. A false or null WithOutConcierge falls through to
            // null.
            if (booking.WithOutConcierge == true)
            {
                return $"/booking-details-withoutconcierge/{((BaseModel)booking).Id}/{bookingFilterType}";
            }
            // Null means no special route applies. GetBookingDetailsUrl and the grey-icon check in
            // RenderViewButton both depend on that.
            return null;
        }

        private string GetBookingDetailsUrl(FleetBooking booking, bool includeLeasingReturn)
        {
            // Falls back to the standard details route when no special route matches, so every
            // booking gets a URL.
            return GetSpecialBookingUrl(booking, includeLeasingReturn) ?? $"/booking-details/{((BaseModel)booking).Id}/{bookingFilterType}";
        }

        private void RenderBookingLink(RenderTreeBuilder builder, FleetBooking booking)
        {
            builder.OpenElement(0, "a");
            // The URL is worked out on click, not at render time. The booking number link always
            // allows the leasing-return route.
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate(GetBookingDetailsUrl(booking, true))));
            builder.AddAttribute(2, "class", "blue-color text-underline");
            builder.AddContent(3, booking.BookingNo);
            builder.CloseElement();
        }

        private void RenderViewButton(RenderTreeBuilder builder, FleetBooking booking, bool includeLeasingReturn, bool greyForStandard)
        {
            // The icon is grey only when the caller asks for it and the booking has no special
            // route. Every other case is green.
            string iconClass = greyForStandard && GetSpecialBookingUrl(booking, includeLeasingReturn) == null
                ? "btn fill-icon fill-grey-icon"
                : "btn fill-icon fill-green-icon";
            builder.OpenElement(0, "button");
            // The click uses the same includeLeasingReturn choice as the icon check, so the icon
            // colour and the target route always agree.
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate(GetBookingDetailsUrl(booking, includeLeasingReturn))));
            builder.AddAttribute(2, "class", iconClass);
            builder.AddAttribute(3, "id", "hover-tooltip");
            builder.AddAttribute(4, "title", locCommon["view"].Value);
            builder.AddMarkupContent(5, "<i class='bx bxs-show'></i>");
            builder.CloseElement();
        }
    }
}
