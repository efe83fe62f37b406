/*
 * Renders the booking shortcut page by building its Blazor render tree in code rather than Razor
 * markup, drawing state and handlers from the inherited BookingShortcutBase. BuildRenderTree lays
 * out a breadcrumb, a heading and a two-column row. The left column stacks a search card, a
 * read-only details card and an approval card, and the right column holds a tracking panel. Each
 * section is a private helper that opens its own region, so helpers number their frames from zero
 * while the caller passes one fixed sequence number per section. Edits from the booking number box
 * and the two step checkboxes flow back into base-class members through event callbacks whose
 * receiver is this component, so it re-renders after each one runs.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Fleet.Environments;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
namespace Fleet.Pages.FleetBookings

{
    [Route("/BookingShortcut")]


    public class BookingShortcut : BookingShortcutBase
    {

        /// <summary>
        /// Supplies only the fleet operations breadcrumb text; every other visible label comes from
        /// localizer, looked up by resource keys such as bookingshortcut, step1 or carmodel.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }  
        
        [Inject]
        IProductEnvironment ProductEnvironment {get; set;}

        /// <summary>
        /// Frames are emitted in document order. The sequence numbers passed here must stay fixed
        /// literals per call site, because the renderer's diff pairs old and new frames by them.
        /// The markup strings between sections only reproduce the whitespace a Razor file would
        /// emit.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // When Loader is true, the Loading component is added in front of the page rather than
            // in place of it, so the rest of the page still renders beneath it.
            if (Loader)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(0);
                builder.CloseComponent();
            }

            AddBreadcrumb(builder, 1);
            builder.AddMarkupContent(2, "\r\n\r\n");
            AddHeading(builder, 3);
            builder.AddMarkupContent(4, "\r\n\r\n");

            // Three elements open here: the outer wrapper, the row and the left column. The left
            // column closes after the three cards. The last two closes, after the tracking panel,
            // end the row and the wrapper, so the tracking panel becomes the row's right-hand
            // column.
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", " pb-4 mb-5");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row mb-5");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-xl-9 col-lg-8 mb-2 mb-lg-0 ");
            AddSearchCard(builder, 11);
            builder.AddMarkupContent(12, "\r\n\r\n            ");
            AddDetailsCard(builder, 13);
            builder.AddMarkupContent(14, "\r\n\r\n            ");
            AddApprovalCard(builder, 15);
            builder.CloseElement();

            builder.AddMarkupContent(16, "\r\n\r\n        \r\n        ");
            AddTrackingPanel(builder, 17);

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The region scopes the inner numbering from 0 to 15 so it cannot clash with the caller's
        /// numbers. Every element opened here is closed before CloseRegion, so the region holds one
        /// complete div.
        /// </summary>
        private void AddBreadcrumb(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " heading_top_section");
            builder.OpenElement(2, "nav");
            // Sets Bootstrap's breadcrumb divider variable so the two items are separated by '>'.
            builder.AddAttribute(3, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(4, "aria-label", "breadcrumb");
            builder.OpenElement(5, "ol");
            builder.AddAttribute(6, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");

            builder.OpenElement(7, "li");
            builder.AddAttribute(8, "class", "breadcrumb-item");
            builder.AddContent(9, locNav["fleetOperations"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n            ");

            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item active");
            builder.AddAttribute(13, "aria-current", "page");
            // The current-page item repeats the bookingshortcut text that the heading shows.
            builder.OpenElement(14, "a");
            builder.AddContent(15, localizer["bookingshortcut"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddHeading(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", " heading mb-3 mt-2");
            builder.OpenElement(2, "h3");
            builder.AddAttribute(3, "class", "fw-bold mb-0");
            builder.AddContent(4, localizer["bookingshortcut"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the booking-number search row: a required text box on the left and a search
        /// button on the right, inside a card.
        /// </summary>
        private void AddSearchCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row align-items-end");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-lg-6 col-sm-7 col-8 pr-0");
            builder.OpenElement(8, "label");
            builder.AddContent(9, localizer["searchbybookingno"].Value);
            // Inserted as raw markup, so the red asterisk is not encoded and sits inside the label
            // after the localized text.
            builder.AddMarkupContent(10, "<span class=\"form-label text-danger\"> * </span>");
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n                            ");
            builder.OpenComponent<TelerikTextBox>(12);
            builder.AddAttribute(13, "Class", "form-control mb-0");
            // Value, ValueChanged and ValueExpression together reproduce what bind-Value would
            // generate. Typing stores the text in BookingNumber, and the expression identifies
            // that field to the Telerik box.
            builder.AddAttribute(14, "Value", BookingNumber);
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => BookingNumber = value));
            builder.AddAttribute(16, "ValueExpression", (Expression<Func<string>>)(() => BookingNumber));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(17, "\r\n                        ");

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-lg-6 col-sm-5 col-4 text-left");
            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "type", "submit");
            // The Func<Task> overload awaits SearchBooking, and then this component re-renders.
            // That is how the details, approval and tracking sections pick up whatever the search
            // changed in the base class.
            builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(SearchBooking)));
            builder.AddAttribute(23, "class", "btn btn-default mt-2");
            builder.AddContent(24, localizer["search"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Reads BookingSearchResponse properties directly on every render, so
        /// BookingSearchResponse must be non-null whenever the page renders, including before any
        /// search.
        /// </summary>
        private void AddDetailsCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");

            // Each field passes an element id and a resource key. For example, "CarModel" and
            // "carmodel" produce a box with id CarModel whose label and placeholder both show the
            // carmodel resource.
            AddReadOnlyField(builder, 6, "col-lg-4 col-md-4 col-sm-6 mb-3", "EmployeeName", "employeename",
                BookingSearchResponse.EmployeeName,
                value => BookingSearchResponse.EmployeeName = value,
                () => BookingSearchResponse.EmployeeName);
            builder.AddMarkupContent(7, "\r\n                        ");
            AddReadOnlyField(builder, 8, "col-lg-4 col-md-4 col-sm-6 mb-3", "CarModel", "carmodel",
                BookingSearchResponse.CarModel,
                value => BookingSearchResponse.CarModel = value,
                () => BookingSearchResponse.CarModel);
            builder.AddMarkupContent(9, "\r\n                        ");
            AddReadOnlyField(builder, 10, "col-lg-4 col-md-4 col-sm-6 mb-3", "LicensePlateNumber", "carplate",
                BookingSearchResponse.LicensePlateNumber,
                value => BookingSearchResponse.LicensePlateNumber = value,
                () => BookingSearchResponse.LicensePlateNumber);
            builder.AddMarkupContent(11, "\r\n                        ");
            // Uses full width on medium and larger screens, unlike the three third-width fields
            // above.
            AddReadOnlyField(builder, 12, "col-lg-12 col-md-12 col-sm-6 mb-3", "ServicesBooked", "services",
                BookingSearchResponse.ServicesBooked,
                value => BookingSearchResponse.ServicesBooked = value,
                () => BookingSearchResponse.ServicesBooked);

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one labelled, disabled Telerik text box. The setter and expression mirror a
        /// bind-Value binding onto the passed property, even though the box cannot be edited.
        /// </summary>
        private void AddReadOnlyField(RenderTreeBuilder builder, int sequence, string columnClass, string id, string labelKey,
            string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenElement(2, "label");
            builder.AddContent(3, localizer[labelKey].Value);
            builder.CloseElement();
            builder.AddMarkupContent(4, "\r\n                            ");
            builder.OpenComponent<TelerikTextBox>(5);
            builder.AddAttribute(6, "Id", id);
            // With Enabled false the user cannot type, so these boxes only display the searched
            // booking's values.
            builder.AddAttribute(7, "Enabled", false);
            builder.AddAttribute(8, "Class", "form-control input-search");
            builder.AddAttribute(9, "Placeholder", localizer[labelKey].Value);
            builder.AddAttribute(10, "Value", value);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(12, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds four step rows, each with a bold localized step title and its text. Only the
        /// second row (collection) and the fourth row (delivery) get checkboxes. The first and
        /// third rows get a non-breaking-space column in that position so all rows keep the same
        /// column widths.
        /// </summary>
        private void AddApprovalCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mt-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header");
            builder.OpenElement(4, "h6");
            builder.AddContent(5, localizer["approval"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(6, "\r\n                ");

            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "card-body");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row");
            AddStepLabel(builder, 11, "col-md-8 col-10 border-right", "step1", "   " + localizer["create"].Value);
            builder.AddMarkupContent(12, "\r\n                        ");
            builder.AddMarkupContent(13, "<div class=\"col-md-2\">\r\n                            &nbsp;\r\n                        </div>");
            builder.CloseElement();
            builder.AddMarkupContent(14, "\r\n                    ");

            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "row pb-md-0 pb-3");
            AddStepLabel(builder, 17, "col-md-8 col-10 border-right", "step2", " " + localizer["add"].Value);
            builder.AddMarkupContent(18, "\r\n                        ");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-md-2 col-2");
            // Ticking or unticking calls DriverCollection with the new value. IsCollectionEnable
            // decides whether the box can be clicked at all.
            AddStepCheckBox(builder, 21, IsCollectionCompleted, value => DriverCollection(value), IsCollectionEnable);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n\r\n                    ");

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "row");
            // Joins three localized pieces with single spaces after a leading space: the incase,
            // fleet and andapprove resources.
            AddStepLabel(builder, 25, "col-md-8 col-10 border-right", "step3",
                " " + localizer["incase"].Value + " " + localizer["fleet"].Value + " " + localizer["andapprove"].Value);
            builder.AddMarkupContent(26, "\r\n                        ");
            builder.AddMarkupContent(27, "<div class=\"col-md-2\">\r\n                            &nbsp;\r\n                        </div>");
            builder.CloseElement();
            builder.AddMarkupContent(28, "\r\n\r\n                    ");

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "row");
            AddStepLabel(builder, 31, "col-md-8 col-10 border-right ", "step4", " " + localizer["once"].Value);
            builder.AddMarkupContent(32, "\r\n                        ");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-md-2 col-2");
            AddStepCheckBox(builder, 35, IsDeliveryCompleted, value => DriverDelivery(value), IsDeliveryEnable);
            // The span is added only while the response reports additional work approval pending.
            // Its sequence number is fixed, so the diff just inserts or removes it.
            if (BookingSearchResponse.IsAdditionalWorkApprovalPending)
            {
                builder.AddMarkupContent(36, "<span style=\"color:red\"></span>");
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Puts the bold step title and the given text inside one label. Because the text follows
        /// the bold element with no separator, callers prefix it with spaces; step1, for instance,
        /// gets three spaces before the create resource.
        /// </summary>
        private void AddStepLabel(RenderTreeBuilder builder, int sequence, string columnClass, string stepKey, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenElement(2, "label");
            builder.OpenElement(3, "b");
            builder.AddContent(4, localizer[stepKey].Value);
            builder.CloseElement();
            builder.AddContent(5, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Binds one way. The checkbox gets value as it stood at this render and reports changes
        /// through onChanged. What it shows on the next render comes from whatever the caller
        /// passes again after the handler has run.
        /// </summary>
        private void AddStepCheckBox(RenderTreeBuilder builder, int sequence, bool value, Func<bool, Task> onChanged, bool enabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikCheckBox<bool>>(0);
            builder.AddAttribute(1, "Value", value);
            builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<bool>(this, onChanged));
            builder.AddAttribute(3, "Enabled", enabled);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the right-hand tracking card, which lists one disabled checkbox per entry in
        /// BookingStatusModels.
        /// </summary>
        private void AddTrackingPanel(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-xl-3 col-lg-4 mt-md-4 mt-lg-0 tracking");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card shadow-sm border-0 mb-4 mb-sm-0");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-header");
            builder.OpenElement(6, "h6");
            builder.AddAttribute(7, "class", "d-flex");
            builder.AddContent(8, localizer["track"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n                ");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "tracking-id p-3 pt-2 ");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "mt-4 font-15");
            // Every iteration reuses sequence numbers 14 to 20, so the diff matches status rows by
            // position. With no key, inserting a status early in the list updates each later row
            // rather than moving it. An empty list leaves just the header and empty containers.
            foreach (var status in BookingStatusModels)
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "form-check form-check-inline order-track");
                builder.OpenElement(16, "label");
                builder.AddAttribute(17, "class", "form-check-label align-content-center");
                // A null IsSelected counts as false and shows unchecked. The two branches use
                // different sequence numbers, so a status switching between selected and not
                // replaces the input frame rather than editing it.
                if (status.IsSelected.GetValueOrDefault())
                {
                    builder.AddMarkupContent(18, "<input class=\"form-check-input mr-4\" type=\"checkbox\" disabled checked>");
                }
                else
                {
                    builder.AddMarkupContent(19, "<input class=\"form-check-input mr-4\" type=\"checkbox\" disabled>");
                }
                // AddContent encodes the status text, unlike the raw input markup before it.
                builder.AddContent(20, status.Status);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

    }
}
