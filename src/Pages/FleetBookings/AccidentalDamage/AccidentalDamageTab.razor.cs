/*
 * Renders the accidental-damage booking page by building the render tree by hand, on top of a base
 * class that supplies the view model, the route values and the tab handlers. Every render first
 * writes a header with a breadcrumb, a title and a close link. It then either stops at a loading
 * spinner or draws two tab buttons, followed by the content of whichever tab flags are set. The
 * booking-info content passes one booking response to a chain of child components, wires two
 * update callbacks into the questionnaire and captures references to two children. Clicking a tab
 * button calls a base handler, and the flags that handler sets decide what the next render shows.
 */
using Application.Models;
using CoreLibrary;
using Fleet.Environments;
using Fleet.Pages.Bookings;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Only authenticated users can open the page. It matches a bare path and a path with a booking
    /// id, a company id and an optional tab number. The int constraints mean non-numeric segments
    /// do not match this page.
    /// </summary>
    [Authorize]
    [Route("/accidental-damage-tab")]
    [Route("/accidental-damage-tab/{BookingId:int}/{CompanyId:int}/{ActiveTab:int?}")]

    public class AccidentalDamageTab : AccidentalDamageTabBase
    {
        /// <summary>
        /// Common-resource strings, used here only for the close button text.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        /// <summary>
        /// Booking-resource strings for the breadcrumb, the headings and the tab labels. The
        /// indexer falls back to the key itself as Value when no entry exists.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Each sequence number is a fixed literal tied to one place in the tree, and Blazor's diff
        /// pairs frames between renders by these numbers. Open and Close calls must also balance
        /// exactly, or the tree is malformed.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Page header with breadcrumb, title and close link
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            // The breadcrumb divider is set through an inline custom property, so this nav shows
            // '>' between items.
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item");
            builder.OpenElement(13, "a");
            builder.AddAttribute(14, "href", "/bookings");
            // AddContent HTML-encodes the localized text, unlike the AddMarkupContent calls, which
            // insert their fixed strings as raw markup.
            builder.AddContent(15, localizer["fleetbooking"].Value);
            builder.CloseElement();
            builder.CloseElement();
            // Whitespace frames mirror template spacing and sit between inline elements, so
            // removing them can change the gap between breadcrumb items.
            builder.AddMarkupContent(16, "\r\n                    ");
            builder.OpenElement(17, "li");
            builder.AddAttribute(18, "class", "breadcrumb-item active");
            builder.AddAttribute(19, "aria-current", "page");
            builder.AddContent(20, localizer["bookingdetails"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(21, "\r\n        ");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row pt-2 align-items-center");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-sm-7");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "heading");
            builder.OpenElement(28, "h3");
            builder.AddAttribute(29, "class", "fw-bold mb-0");
            // The back-arrow link is emitted as one static markup frame before the encoded heading
            // text.
            builder.AddMarkupContent(30, "<a href=\"/bookings\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a>");
            builder.AddContent(31, localizer["bookingdetails"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(32, "\r\n            ");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-sm-5 text-sm-right");
            builder.OpenElement(35, "a");
            builder.AddAttribute(36, "href", "/bookings");
            builder.AddAttribute(37, "class", "btn btn-border");
            builder.AddContent(38, locCommon["close"].Value);
            // These five closes end the link, the right column, the row, the div opened under the
            // section and the section itself, in that order. As a result, the spinner and the tabs
            // render after the header section, not inside it.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // While loading only the spinner is shown
            if (ViewModel.Loader)
            {
                // The header was already written, so it stays visible. Returning right after the
                // spinner means no tab buttons or tab content are emitted while Loader is true.
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "card shadow");
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "card body");
                builder.OpenComponent<Loading>(43);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                return;
            }

            // Tab buttons
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "row pt-3");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "class", "col-12");
            builder.OpenElement(48, "div");
            builder.AddAttribute(49, "class", "tab-button");
            builder.OpenElement(50, "ul");
            builder.AddAttribute(51, "class", "list-inline mb-0");

            builder.OpenElement(52, "li");
            builder.AddAttribute(53, "class", "list-inline-item");
            builder.OpenElement(54, "button");
            // The view-model value is appended after a space, so whatever it holds becomes
            // additional class text on this button.
            builder.AddAttribute(55, "class", "btn tab-butn " + ViewModel.IsBookingInfoActive);
            // The callback is created with this component as receiver, so after the base handler
            // runs the page re-renders and the flags it changed take effect.
            builder.AddAttribute(56, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.BookingInfo()));
            builder.AddContent(57, localizer["bookinginfo"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(58, "\r\n                    ");
            builder.OpenElement(59, "li");
            builder.AddAttribute(60, "class", "list-inline-item");
            builder.OpenElement(61, "button");
            // Same pattern as the first button, driven by a separate view-model value and handler.
            builder.AddAttribute(62, "class", "btn tab-butn " + ViewModel.IsBookedServiceApprovalSummaryActive);
            builder.AddAttribute(63, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => this.BookedServiceApprovalSummary()));
            builder.AddContent(64, localizer["servicesummary"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Booking information tab
            if (ViewModel.IsBookingInfo)
            {
                // The response is read once, so every child below receives the same object in this
                // render.
                var booking = ViewModel.GetBookingByIdResponse;

                builder.OpenElement(65, "div");
                builder.OpenComponent<BookingInfo>(66);
                // BookingInfo is the only child that also receives the route ids.
                builder.AddAttribute(67, "BookingId", BookingId);
                builder.AddAttribute(68, "CompanyId", CompanyId);
                builder.AddAttribute(69, "GetBookingByIdResponse", booking);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(70, "div");
                builder.OpenComponent<BookedServicesDetails>(71);
                builder.AddAttribute(72, "GetBookingByIdResponse", booking);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(73, "\r\n        \r\n        ");
                builder.OpenElement(74, "div");
                builder.OpenComponent<AccidantalVehicleDetails>(75);
                builder.AddAttribute(76, "GetBookingByIdResponse", booking);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(77, "\r\n        \r\n        ");
                builder.OpenElement(78, "div");
                builder.OpenComponent<AccidentalSceneAndDamage>(79);
                builder.AddAttribute(80, "GetBookingByIdResponse", booking);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(81, "\r\n        \r\n        ");
                builder.OpenElement(82, "div");
                builder.OpenComponent<AccidentQuestionnaire>(83);
                // The questionnaire gets two base-class methods as callbacks. Because this page is
                // the receiver, each invocation re-renders this page after the method completes.
                builder.AddAttribute(84, "UpdateAccidentReasonPartyDetails", EventCallback.Factory.Create(this, UpdateAccidentReasonDetails));
                builder.AddAttribute(85, "UpdateOtherAccidentPartyDetails", EventCallback.Factory.Create(this, UpdateOtherAccidentPartyDetails));
                builder.AddAttribute(86, "GetBookingByIdResponse", booking);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(87, "\r\n        \r\n        ");
                builder.OpenElement(88, "div");
                builder.OpenComponent<AccidentReason>(89);
                builder.AddAttribute(90, "GetBookingByIdResponse", booking);
                // The reference is assigned when this child renders, so the field stays unset
                // until the booking-info tab has rendered at least once.
                builder.AddComponentReferenceCapture(91, component => AccidentReasonChildComponent = (AccidentReason)component);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(92, "\r\n        \r\n        ");
                builder.OpenElement(93, "div");
                builder.OpenComponent<OtherAccidentParty>(94);
                builder.AddAttribute(95, "GetBookingByIdResponse", booking);
                // Same capture rule as the accident-reason child. This field is only filled once
                // this tab's content has rendered.
                builder.AddComponentReferenceCapture(96, component => OtherAccidentPartyChildComponent = (OtherAccidentParty)component);
                builder.CloseComponent();
                builder.CloseElement();

                builder.AddMarkupContent(97, "\r\n        ");
                builder.OpenElement(98, "div");
                // The police report is the last section of the booking-info tab.
                builder.OpenComponent<PoliceAccidentReport>(99);
                builder.AddAttribute(100, "GetBookingByIdResponse", booking);
                builder.CloseComponent();
                builder.CloseElement();
            }

            // Service approval summary tab
            if (ViewModel.IsBookedServiceApprovalSummary)
            {
                // This block is checked independently of the booking-info flag, so which content
                // appears depends only on the two view-model flags. This summary is emitted
                // directly, without a wrapping div.
                builder.OpenComponent<BookingServiceApprovalSummary>(101);
                builder.AddAttribute(102, "GetBookingByIdResponse", ViewModel.GetBookingByIdResponse);
                builder.CloseComponent();
            }
        }
    }
}
