/*
 * Builds the authorized dashboard page in C# with a RenderTreeBuilder instead of Razor markup.
 * BuildRenderTree lays out a shared tooltip and notification, a breadcrumb heading, then either a
 * loading indicator or the welcome, summary and to-do cards, and last up to three grid widgets
 * switched on by employee settings. State such as Loader, DashboardModel, EmployeeSettings, the
 * upcoming-item lists and ViewVehicle is not declared here and is used as DashboardBase or its
 * bases supply it. Most helpers number their frames from zero, and the caller wraps them in a
 * region so their numbers stay apart from its own. Each grid widget is built by passing a
 * column-building method into RenderGrid, which hands it to a Telerik grid.
 */
using Application.Models;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Dashboard;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Dashboard
{
    /// <summary>
    /// Only authorized users reach this component, at the /dashboard route; no layout or markup
    /// file is involved because the page overrides BuildRenderTree itself.
    /// </summary>
    [Authorize]
    [Route("/dashboard")]
    public class Dashboard : DashboardBase
    {
        #region Injected Services
        /// <summary>
        /// Resolves keys from the dashboard resource set, such as "dashboard", "welcometofleet" and
        /// the widget titles; `default!` only silences the nullable warning until injection fills
        /// the property before the first render.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceDashboard> localizer { get; set; } = default!;
        /// <summary>
        /// Resolves shared labels used by the grid action column ("action" for the header, "view"
        /// for the button tooltip).
        /// </summary>
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; } = default!;
        /// <summary>
        /// Provides AzureBlobStorageBaseUrl, which every image path in this page is appended to by
        /// plain string concatenation, so the paths below each start with "/".
        /// </summary>
        [Inject] private IProductEnvironment ProductEnvironment { get; set; } = default!;
        #endregion

        /// <summary>
        /// The icon strings are raw HTML and are emitted with AddMarkupContent, so they are written
        /// into the page without encoding, unlike the localized texts that follow them.
        /// </summary>
        private const string ShowAllIcon = "<i class='bx bxs-right-arrow-alt ml-2 bx-sm'></i>";
        private const string CreateIcon = "<i class=\"ri-add-line ri-lg d-inline-flex align-items-center pr-1\"></i>";
        /// <summary>
        /// The trailing space keeps the calendar icon apart from the link text that RenderIconLink
        /// appends right after it.
        /// </summary>
        private const string CalendarIcon = "<i class=\"ri-calendar-check-line ri-lg d-inline-flex align-items-center pr-1\"></i> ";
        /// <summary>
        /// Shared by the two secondary booking links; the create-booking link passes its own green
        /// class instead.
        /// </summary>
        private const string LinkButtonClass = "btn btn-border mt-3 align-items-center d-inline-flex p-2 ";

        /// <summary>
        /// Sequence numbers in this method are fixed literals per call site, and Blazor's diff
        /// relies on that: a number must map to the same frame on every render, which is why the
        /// conditional branches keep their numbers even when a branch is skipped.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The tooltip attaches to elements matching "#hover-tooltip", which is the id every
            // action button in the grids carries, and it shows those buttons' title text on hover.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            builder.OpenComponent<TelerikNotification>(4);
            builder.AddAttribute(5, "Class", "demo-notification");
            builder.AddAttribute(6, "HorizontalPosition", NotificationHorizontalPosition.Right);
            builder.AddAttribute(7, "VerticalPosition", NotificationVerticalPosition.Bottom);
            // The captured reference is stored on NotificationComponent once the component has
            // rendered, so it is not set during the first build of this tree.
            builder.AddComponentReferenceCapture(8, value => NotificationComponent = (TelerikNotification)value);
            builder.CloseComponent();

            // Regions give the helper its own sequence-number space, letting RenderHeading start
            // at 0 without colliding with the numbers used here.
            builder.OpenRegion(9);
            RenderHeading(builder);
            builder.CloseRegion();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "row pr-2 pl-1 pt-3");
            // While Loader is true only the Loading component appears in this row; the heading
            // above and the widget row below are still rendered.
            if (Loader)
            {
                builder.OpenComponent<Loading>(12);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenRegion(13);
                RenderWelcomeCard(builder);
                builder.CloseRegion();

                // The summary and to-do cards need DashboardModel for their numbers and are hidden
                // for client managers; the welcome card shows in both cases.
                if (DashboardModel != null && !DashboardModel.IsClientManager)
                {
                    builder.OpenRegion(14);
                    RenderSummaryCard(builder);
                    builder.CloseRegion();

                    builder.OpenRegion(15);
                    RenderToDoCard(builder);
                    builder.CloseRegion();
                }
            }
            builder.CloseElement();

            // This second row starts at 20 so its numbers stay distinct from the first row's 10 to
            // 15.
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row mt-4");
            // Comparing with `== true` treats a null EmployeeSettings the same as a disabled flag,
            // because the null-conditional yields null and null is not equal to true.
            if (EmployeeSettings?.IsUpcomingServicesWidgetEnabled == true)
            {
                builder.OpenRegion(22);
                // The lambda is a RenderFragment: the grid is built later with the builder Blazor
                // passes in as `grid`, not with this method's builder. Only this widget passes an
                // empty string as the CSS class, so its grid gets an empty Class attribute while
                // the others get none.
                RenderWidget(builder, "col-xl-6 mb-4 pr-lg-3", "UpcomingServiceReminder", "/upcoming-service-reminder",
                    grid => RenderGrid(grid, upcomingServiceReminderModels, ServiceReminderColumns, ""));
                builder.CloseRegion();
            }
            if (EmployeeSettings?.IsEmployeeLicenceExpiryWidgetEnabled == true)
            {
                builder.OpenRegion(23);
                RenderWidget(builder, "col-xl-6 pr-lg-3 mb-4", "EmployeeLicenceExpiry", "/employee-licence-expiry",
                    grid => RenderGrid(grid, upcomingLicenseExpiryModels, LicenseExpiryColumns));
                builder.CloseRegion();
            }
            if (EmployeeSettings?.IsVehicleContractExpiryWidgetEnabled == true)
            {
                builder.OpenRegion(24);
                RenderWidget(builder, "col-xl-6 mb-4 mb-5 pb-4 pr-lg-3", "VehicleContractExpiry", "/vehicle-contract-expiry",
                    grid => RenderGrid(grid, upcomingContractExpiryModels, ContractExpiryColumns));
                builder.CloseRegion();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the breadcrumb and page title, plus the company logo on the right. It runs before
        /// the Loader check, so DashboardModel may still be null and the logo source is read with
        /// `?.`.
        /// </summary>
        private void RenderHeading(RenderTreeBuilder builder)
        {
            // The nesting is section > div > (breadcrumb block, title row); the paired
            // CloseElement calls at the end close the outer div and section in reverse order.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            // The CSS custom property sets the breadcrumb divider to ">" for this nav only.
            builder.OpenElement(6, "nav");
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item active");
            builder.AddAttribute(13, "aria-current", "page");
            builder.AddContent(14, localizer["dashboard"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row pt-2 align-items-center");
            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "col-6");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "heading");
            builder.OpenElement(21, "h3");
            builder.AddAttribute(22, "class", "fw-bold mb-0");
            builder.AddContent(23, localizer["dashboard"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-6 text-end");
            builder.OpenElement(26, "img");
            builder.AddAttribute(27, "src", DashboardModel?.CompnyLogoUrl);
            builder.AddAttribute(28, "class", "img-fluid c-logo");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Builds the welcome card: a greeting with the user name, booking links, and a decorative
        /// image that is hidden below the md breakpoint.
        /// </summary>
        private void RenderWelcomeCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-6");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card box-shadow border-radius-10 h-100");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-body pb-0");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row h-100");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm-8 align-self-center pb-4 pb-md-0");
            builder.OpenElement(10, "h2");
            builder.AddAttribute(11, "class", "fw-bold pb-2 pt-1");
            // The greeting is built from three content frames, for example "Welcome to Fleet" + "
            // " + "Anna" + "!"; Username is added with AddContent, so it is HTML-encoded.
            builder.AddContent(12, localizer["welcometofleet"].Value);
            builder.AddContent(13, " ");
            builder.AddContent(14, Username);
            builder.AddMarkupContent(15, "!");
            builder.CloseElement();
            builder.OpenElement(16, "p");
            builder.AddContent(17, localizer["accessallyour"].Value);
            builder.CloseElement();

            // PricingModel is compared in lower case, so "Dynamic" or "DYNAMIC" leads to
            // "/service-book"; any other value, and a null PricingModel (null?.ToLower() is null),
            // leads to "/book-service".
            var bookingHref = PricingModel?.ToLower() == "dynamic" ? "/service-book" : "/book-service";
            builder.OpenRegion(18);
            RenderIconLink(builder, bookingHref, "btn btn-green mt-3 align-items-center d-inline-flex p-2 mr-2", "btnCreateBooking", CreateIcon, localizer["createBooking"].Value);
            builder.CloseRegion();

            builder.OpenRegion(19);
            RenderIconLink(builder, "/bookings", LinkButtonClass, null, CalendarIcon, localizer["viewBookings"].Value);
            builder.CloseRegion();

            // The extra shared-link entry appears only when the setting string equals "true"
            // ignoring case, for example "True"; any other text hides it.
            if (ViewLinkButtonEnabled.ToLower() == "true")
            {
                builder.OpenRegion(20);
                RenderIconLink(builder, "/BookingLinkSharedDetail", LinkButtonClass, null, CalendarIcon, localizer["BookingCreatedViaLink"].Value);
                builder.CloseRegion();
            }
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-4 d-none d-md-block align-self-end");
            builder.OpenElement(23, "img");
            builder.AddAttribute(24, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/manager-vector.png");
            builder.AddAttribute(25, "alt", "welcome");
            builder.AddAttribute(26, "class", "img-fluid");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Static helper for an anchor with an icon and a label. The icon is inserted as raw markup
        /// and the label as encoded text. When id is null the "id" frame is skipped, while its
        /// sequence number 3 stays reserved.
        /// </summary>
        private static void RenderIconLink(RenderTreeBuilder builder, string href, string cssClass, string? id, string icon, string text)
        {
            builder.OpenElement(0, "a");
            builder.AddAttribute(1, "href", href);
            builder.AddAttribute(2, "class", cssClass);
            if (id != null)
            {
                builder.AddAttribute(3, "id", id);
            }
            builder.AddMarkupContent(4, icon);
            builder.AddContent(5, text);
            builder.CloseElement();
        }

        /// <summary>
        /// Builds three stacked statistic rows. Only the last row drops border-bottom and uses
        /// smaller padding, so it ends the card without a divider.
        /// </summary>
        private void RenderSummaryCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-4 pt-lg-0 pb-lg-0 pt-3 pb-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card box-shadow border-radius-10 h-100");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-body ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");

            builder.OpenRegion(8);
            // The "€" prefix is placed before the monthly spending value; the vehicle and employee
            // counts pass null and get no prefix.
            RenderStat(builder, "col-12 d-flex border-bottom justify-content-between pb-3 mb-3", "expenseThisMonth", "€",
                DashboardModel?.MonthlySpndings, "/ifleet/money-bag.png", "img-fluid  default-img");
            builder.CloseRegion();

            builder.OpenRegion(9);
            RenderStat(builder, "col-12 d-flex border-bottom justify-content-between pb-3 mb-3", "totalVehicle", null,
                DashboardModel?.TotalVehicles, "/ifleet/vehicle.png", "img-fluid  default-img");
            builder.CloseRegion();

            builder.OpenRegion(10);
            RenderStat(builder, "col-12 d-flex justify-content-between pb-1 mb-1", "totalemployee", null,
                DashboardModel?.TotalEmployees, "/ifleet/driver.png", "img-fluid default-img");
            builder.CloseRegion();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one statistic: the localized label, a line break, the optional prefix and value
        /// in bold, and an icon on the right. The same localized label is also used as the icon's
        /// alt text. The value is taken as object so numbers of any type can be passed, and
        /// AddContent turns it into text.
        /// </summary>
        private void RenderStat(RenderTreeBuilder builder, string rowClass, string labelKey, string? prefix, object? value, string image, string imageClass)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", rowClass);
            builder.OpenElement(2, "p");
            builder.AddAttribute(3, "class", "mb-0");
            builder.AddContent(4, localizer[labelKey].Value);
            builder.AddMarkupContent(5, "<br>");
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "font-18 fw-bold");
            if (prefix != null)
            {
                builder.AddMarkupContent(8, prefix);
            }
            builder.AddContent(9, value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.OpenElement(11, "img");
            // The image path is appended to the storage base URL as is, for example base +
            // "/ifleet/vehicle.png".
            builder.AddAttribute(12, "src", ProductEnvironment.AzureBlobStorageBaseUrl + image);
            builder.AddAttribute(13, "width", "25");
            builder.AddAttribute(14, "class", imageClass);
            builder.AddAttribute(15, "alt", localizer[labelKey].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderToDoCard(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card box-shadow border-radius-10 h-100 green-hover");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-body text-center flex-column d-flex align-items-center justify-content-between");

            builder.OpenElement(6, "a");
            builder.AddAttribute(7, "href", "/bookings?type=ToDo");
            builder.AddAttribute(8, "target", "_self");
            builder.OpenElement(9, "p");
            builder.AddAttribute(10, "class", "fw-500 d-flex");
            builder.AddContent(11, localizer["to-do-list"].Value);
            builder.AddMarkupContent(12, " <i class='bx bx-sm bx-chevron-right'></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.OpenElement(14, "img");
            builder.AddAttribute(15, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/menuicons/booking.svg");
            builder.AddAttribute(16, "class", "img-fluid default-img opa-5");
            builder.AddAttribute(17, "alt", localizer["pendingBookingCount"].Value);
            builder.CloseElement();
            builder.OpenElement(18, "p");
            builder.AddAttribute(19, "class", "mt-3");
            builder.AddContent(20, localizer["Approval-required"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "a");
            builder.AddAttribute(22, "href", "/bookings?type=ToDo");
            builder.AddAttribute(23, "target", "_self");
            builder.AddAttribute(24, "class", "w-100");
            builder.OpenElement(25, "p");
            builder.AddAttribute(26, "class", "mb-0 pt-3 pb-3 bg-background border-radius-4 w-100");
            builder.OpenElement(27, "span");
            builder.AddAttribute(28, "class", "font-18 fw-bold text-black");
            // pendingBookingCount is shown inside the lower link, so clicking the number opens the
            // same filtered list as the heading.
            builder.AddContent(29, pendingBookingCount);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Wraps any grid in the same card layout: a header with the localized title and a "show
        /// all" link to href, and a body that holds the supplied RenderFragment.
        /// </summary>
        private void RenderWidget(RenderTreeBuilder builder, string cssClass, string titleKey, string href, RenderFragment body)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card box-shadow border-radius-10 h-100");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-header mt-2 border-0");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-6");
            builder.OpenElement(10, "h6");
            builder.AddContent(11, localizer[titleKey].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "col-6 text-right");
            builder.OpenElement(14, "a");
            builder.AddAttribute(15, "href", href);
            builder.AddAttribute(16, "class", "d-inline-flex fw-normal ");
            builder.AddContent(17, localizer["ShowAllList"].Value);
            builder.AddMarkupContent(18, ShowAllIcon);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "card-body");
            // AddContent with a RenderFragment runs the fragment in its own sequence space, so the
            // grid built inside it can number its frames from 0.
            builder.AddContent(21, body);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Generic so that each widget list gets a grid typed to its own model. Sorting is always
        /// on, while paging is switched on only when the data has at least one item, e.g. an empty
        /// reminder list renders an unpaged grid. Counting enumerates the sequence once more before
        /// the grid reads it.
        /// </summary>
        private static void RenderGrid<TItem>(RenderTreeBuilder builder, IEnumerable<TItem> data, RenderFragment columns, string? cssClass = null)
        {
            builder.OpenComponent<TelerikGrid<TItem>>(0);
            builder.AddAttribute(1, "Data", data);
            if (cssClass != null)
            {
                builder.AddAttribute(2, "Class", cssClass);
            }
            builder.AddAttribute(3, "Sortable", true);
            builder.AddAttribute(4, "Pageable", data.Count() > 0);
            // The columns fragment is one of the *Columns methods below, turned into a
            // RenderFragment by method-group conversion.
            builder.AddAttribute(5, "GridColumns", columns);
            builder.CloseComponent();
        }

        /// <summary>
        /// Columns for upcoming service reminders. In the due-date column the cell text comes from
        /// the template, which shows DueDate converted from UTC to a local date string.
        /// </summary>
        private void ServiceReminderColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, "LicensePlateNumber", localizer["carPlateNumber"].Value);
            RenderColumn(builder, "ServiceName", localizer["service"].Value);
            RenderColumn(builder, "LicensePlateNumber", localizer["dueDate"].Value, "150px",
                DateTemplate(context => ConvertToDatetime.ConvertUtcToLocalDateInString((context as UpcomingServiceReminderModel).DueDate)));
            // The grid passes each row as object, so the lambda casts it back to the reminder
            // model to get the VehicleId handed to ViewVehicle.
            RenderActionColumn(builder, context => ViewVehicle((context as UpcomingServiceReminderModel).VehicleId));
        }

        /// <summary>
        /// Columns for upcoming licence expiries: employee name, licence control date as a local
        /// date string, contact number, and the view action.
        /// </summary>
        private void LicenseExpiryColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, "Name", localizer["employeename"].Value);
            RenderColumn(builder, "LicensePlateNumber", localizer["licenseDate"].Value, "150px",
                DateTemplate(context => ConvertToDatetime.ConvertUtcToLocalDateInString((context as UpcomingLicenseExpiryModel).LicenseControlDate)));

            // This column is written inline because its template is conditional. It uses sequence
            // numbers 10 to 13, which stay apart from RenderColumn's 0 to 4 and
            // RenderActionColumn's 20 to 24 in the same builder.
            builder.OpenComponent<GridColumn>(10);
            builder.AddAttribute(11, "Field", "BookingTotalAmount");
            builder.AddAttribute(12, "HeaderTemplate", (RenderFragment)(header => header.AddContent(0, localizer["contactNumber"].Value)));
            builder.AddAttribute(13, "Template", (RenderFragment<object>)(context => cell =>
            {
                var item = context as UpcomingLicenseExpiryModel;
                // A "+" is put before the mobile number only when the row has one, e.g. Mobile
                // "4912345" shows as "+4912345"; when Mobile is null or the row is not this model,
                // the cell stays empty.
                if (item?.Mobile != null)
                {
                    cell.AddMarkupContent(0, "<span>+</span>");
                    cell.AddContent(1, item.Mobile);
                }
            }));
            builder.CloseComponent();

            RenderActionColumn(builder, context => ViewVehicle((context as UpcomingLicenseExpiryModel).VehicleId));
        }

        /// <summary>
        /// Columns for vehicle contract expiries: plate number, then contract start and end, each
        /// converted from UTC to a local date string, then the view action.
        /// </summary>
        private void ContractExpiryColumns(RenderTreeBuilder builder)
        {
            RenderColumn(builder, "LicensePlateNumber", localizer["carPlateNumber"].Value);
            RenderColumn(builder, "ContractStart", localizer["contrstartdate"].Value, "150px",
                DateTemplate(context => ConvertToDatetime.ConvertUtcToLocalDateInString((context as UpcomingContractExpiryModel).ContractStart)));
            RenderColumn(builder, "ContractEnd", localizer["contractenddate"].Value, "150px",
                DateTemplate(context => ConvertToDatetime.ConvertUtcToLocalDateInString((context as UpcomingContractExpiryModel).ContractEnd)));
            RenderActionColumn(builder, context => ViewVehicle((context as UpcomingContractExpiryModel).VehicleId));
        }

        /// <summary>
        /// Adds one Telerik column. Width and Template are optional and are added only when given;
        /// without a template the grid shows the value of the named field.
        /// </summary>
        private static void RenderColumn(RenderTreeBuilder builder, string field, string title, string? width = null, RenderFragment<object>? template = null)
        {
            builder.OpenComponent<GridColumn>(0);
            builder.AddAttribute(1, "Field", field);
            builder.AddAttribute(2, "Title", title);
            if (width != null)
            {
                builder.AddAttribute(3, "Width", width);
            }
            if (template != null)
            {
                builder.AddAttribute(4, "Template", template);
            }
            builder.CloseComponent();
        }

        /// <summary>
        /// Turns a row-to-string formatter into a cell template. The outer lambda receives the row
        /// object and returns a fragment that writes the formatted text as one encoded content
        /// frame.
        /// </summary>
        private static RenderFragment<object> DateTemplate(Func<object, string> format) =>
            context => cell => cell.AddContent(0, format(context));

        /// <summary>
        /// Adds the last grid column, which holds a view button for each row. Filtering is turned
        /// off for this column, and the header text comes from the shared resource set.
        /// </summary>
        private void RenderActionColumn(RenderTreeBuilder builder, Action<object> onView)
        {
            builder.OpenComponent<GridColumn>(20);
            builder.AddAttribute(21, "Field", "Id");
            builder.AddAttribute(22, "Filterable", false);
            builder.AddAttribute(23, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenElement(0, "span");
                header.AddAttribute(1, "class", "k-display-flex k-align-items-center");
                header.AddContent(2, locCommon["action"].Value);
                header.CloseElement();
            }));
            builder.AddAttribute(24, "Template", (RenderFragment<object>)(context => cell =>
            {
                cell.OpenElement(0, "button");
                // The callback is created with this component as receiver, so Blazor re-renders
                // the dashboard after onView runs. The row object captured in the cell template is
                // what onView receives.
                cell.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => onView(context)));
                cell.AddAttribute(2, "class", "btn fill-icon fill-green-icon");
                // This id and the title below are what the page-level tooltip uses: it matches
                // "#hover-tooltip" and shows the localized "view" text on hover.
                cell.AddAttribute(3, "id", "hover-tooltip");
                cell.AddAttribute(4, "title", locCommon["view"].Value);
                cell.AddMarkupContent(5, "<i class='bx bxs-show'></i>");
                cell.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
