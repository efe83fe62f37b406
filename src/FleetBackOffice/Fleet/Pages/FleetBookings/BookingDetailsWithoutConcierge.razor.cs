/*
 * Builds the markup of a booking details page from state held on
 * BookingDetailsWithoutConciergeBase: three Bootstrap tabs (booking info, service summary, service
 * plan), a booking-amount sidebar, a status tracker and an image modal. Nothing is fetched here.
 * Values come from fields such as BookingModel, getServiceSummaryModel and the edit and loader
 * flags. Each button reports back through an EventCallback to a handler on the base, after which
 * Blazor re-renders the page. Both routes lead here, so BookingType may be absent, and [Authorize]
 * requires an authenticated user. BookingModel must be set before PageProcessing turns false,
 * because much of the content reads it without null checks.
 */
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Pages.Component;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using System.Security.Claims;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings;

[Authorize]
[Route("/booking-details-withoutconcierge/{BookingId}/{BookingType}")]
[Route("/booking-details-withoutconcierge/{BookingId}/")]
public partial class BookingDetailsWithoutConcierge : BookingDetailsWithoutConciergeBase
{
    /// <summary>
    /// Blazor calls this on every render of the page and turns the frames it emits into DOM
    /// updates. The first argument of each Open and Add call is a sequence number tied to its place
    /// in the code. Inside loops it repeats for every iteration. The diff compares these numbers to
    /// decide whether a frame is the same one as last time, so a new element needs its own number
    /// instead of borrowing one. Every OpenElement or OpenComponent must be closed in strict
    /// nesting order, and the open/close pairs map one to one onto the resulting DOM tree.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // The notification wrapper holding the DeleteConfirm dialog sits outside the
        // PageProcessing check. The dialog can therefore be shown even while the rest of the page
        // is only a loading indicator.
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "notification-parent");
        __builder.OpenComponent<DeleteConfirm>(2);
        // "UserResponse" and "Visible" are passed as name strings and must match DeleteConfirm's
        // parameter properties exactly; a mismatch fails at render time, not at compile time. The
        // callback's receiver is this page, so Blazor re-renders the page after UserResponse
        // finishes, and a changed IsDeleteConfirmDialogVisible takes effect on that pass.
        __builder.AddAttribute(3, "UserResponse", EventCallback.Factory.Create<bool>(this, UserResponse));
        __builder.AddAttribute(4, "Visible", IsDeleteConfirmDialogVisible);
        __builder.CloseComponent();
        __builder.CloseElement();
        // Whitespace-only markup keeps the line breaks between blocks. Inline siblings therefore
        // get the same spacing they would have in hand-written HTML. Dropping these changes
        // spacing only, not structure.
        __builder.AddMarkupContent(5, "\r\n\r\n");

        // Page header with breadcrumb and close button
        __builder.OpenElement(6, "section");
        __builder.AddAttribute(7, "class", "pb-2");
        __builder.OpenElement(8, "div");
        __builder.AddAttribute(9, "class");
        __builder.OpenElement(10, "div");
        __builder.AddAttribute(11, "class", "heading_top_section");
        __builder.OpenElement(12, "nav");
        // The inline style sets Bootstrap's --bs-breadcrumb-divider custom property, so the
        // separator drawn between the two breadcrumb items is '>' instead of the theme default.
        __builder.AddAttribute(13, "style", "--bs-breadcrumb-divider:'>';");
        __builder.AddAttribute(14, "aria-label", "breadcrumb");
        __builder.OpenElement(15, "ol");
        __builder.AddAttribute(16, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
        __builder.OpenElement(17, "li");
        __builder.AddAttribute(18, "class", "breadcrumb-item");
        __builder.OpenElement(19, "a");
        // The breadcrumb link, the arrow icon in the heading and the Close button all point to
        // /bookings as plain hrefs. Blazor's router intercepts such in-app links and navigates
        // without a full page reload, so none of them needs a click handler.
        __builder.AddAttribute(20, "href", "/bookings");
        // Text from localizer and locCommon is added through AddContent, which HTML-encodes
        // whatever it writes. The indexer yields a LocalizedString, and its text is what appears
        // on the page.
        __builder.AddContent(21, localizer["fleetbooking"]);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(22, "\r\n");
        __builder.OpenElement(23, "li");
        __builder.AddAttribute(24, "class", "breadcrumb-item active");
        __builder.AddAttribute(25, "aria-current", "page");
        __builder.AddContent(26, localizer["bookingdetails"]);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(27, "\r\n");
        __builder.OpenElement(28, "div");
        __builder.AddAttribute(29, "class", "row pt-2 align-items-center");
        __builder.OpenElement(30, "div");
        __builder.AddAttribute(31, "class", "col-sm-7");
        __builder.OpenElement(32, "div");
        __builder.AddAttribute(33, "class", "heading");
        __builder.OpenElement(34, "h3");
        __builder.AddAttribute(35, "class", "fw-bold mb-0");
        // AddMarkupContent writes its string as raw HTML without encoding. Throughout this page it
        // receives only fixed literals such as this icon link; every value read from a model goes
        // through AddContent or an attribute instead.
        __builder.AddMarkupContent(36, "<a href=\"/bookings\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a>");
        __builder.AddContent(37, localizer["bookingdetails"]);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(38, "\r\n");
        __builder.OpenElement(39, "div");
        __builder.AddAttribute(40, "class", "col-sm-5 text-sm-right");
        __builder.OpenElement(41, "a");
        __builder.AddAttribute(42, "href", "/bookings");
        __builder.AddAttribute(43, "class", "btn btn-border");
        __builder.AddContent(44, locCommon["close"]);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(45, "\r\n\r\n");

        __builder.OpenElement(46, "div");
        __builder.AddAttribute(47, "class", "row pr-2 pl-1 pt-3 pb-4");
        // PageProcessing switches the whole content row. While it is true, only the Loading
        // component renders and none of the tabs, sidebar or tracker below touch BookingModel or
        // the summary models. Once it is false, the full layout is built in one pass, so every
        // model those sections dereference directly must already be populated by then.
        if (PageProcessing)
        {
            __builder.OpenComponent<Loading>(48);
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenElement(49, "div");
            // backgroundChange is appended to the class list of this main column and also of the
            // sidebar column further down, so one value styles both. An empty value only leaves a
            // trailing space in the class attribute.
            __builder.AddAttribute(50, "class", "col-xxl-9 col-xl-9 col-md-12 mb-2 mb-lg-0 relative " + backgroundChange);
            __builder.OpenElement(51, "div");
            __builder.AddAttribute(52, "class", "new-tabing");

            // Tabs
            __builder.OpenElement(53, "ul");
            // Tab switching happens in the browser through Bootstrap's data-bs-toggle and
            // data-bs-target; Blazor does not track which tab is open. The class strings from
            // BookingInfoTab, BookingSummaryTab, BookingInfo and BookingSummary are what Blazor
            // writes. Blazor rewrites an attribute only when its string differs from the previous
            // render, so those strings decide the active tab on first render and whenever they
            // change.
            __builder.AddAttribute(54, "class", "nav nav-tabs");
            __builder.AddAttribute(55, "id", "myTab");
            __builder.AddAttribute(56, "role", "tablist");
            __builder.OpenElement(57, "li");
            __builder.AddAttribute(58, "class", "nav-item");
            __builder.AddAttribute(59, "role", "presentation");
            __builder.OpenElement(60, "button");
            __builder.AddAttribute(61, "class", "nav-link " + BookingInfoTab);
            __builder.AddAttribute(62, "id", "booking-tab");
            __builder.AddAttribute(63, "data-bs-toggle", "tab");
            // Each button's data-bs-target and aria-controls name the id of its pane: booking-tab
            // pairs with booking-overview, summary-tab with approval-summary, and jobwork-tab with
            // jobwork-summary. Renaming an id on only one side stops that tab from switching.
            __builder.AddAttribute(64, "data-bs-target", "#booking-overview");
            __builder.AddAttribute(65, "type", "button");
            __builder.AddAttribute(66, "role", "tab");
            __builder.AddAttribute(67, "aria-controls", "booking-overview");
            // aria-selected is a fixed literal here: "true" on the first tab and "false" on the
            // others. Bootstrap updates it in the DOM when a tab is clicked, and Blazor leaves it
            // alone as long as the literal itself stays the same.
            __builder.AddAttribute(68, "aria-selected", "true");
            __builder.AddContent(69, localizer["bookinginfo"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(70, "\r\n");
            __builder.OpenElement(71, "li");
            __builder.AddAttribute(72, "class", "nav-item");
            __builder.AddAttribute(73, "role", "presentation");
            __builder.OpenElement(74, "button");
            __builder.AddAttribute(75, "class", "nav-link " + BookingSummaryTab);
            __builder.AddAttribute(76, "id", "summary-tab");
            __builder.AddAttribute(77, "data-bs-toggle", "tab");
            __builder.AddAttribute(78, "data-bs-target", "#approval-summary");
            __builder.AddAttribute(79, "type", "button");
            __builder.AddAttribute(80, "role", "tab");
            __builder.AddAttribute(81, "aria-controls", "approval-summary");
            __builder.AddAttribute(82, "aria-selected", "false");
            __builder.AddContent(83, localizer["servicesummary"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(84, "\r\n");
            __builder.OpenElement(85, "li");
            __builder.AddAttribute(86, "class", "nav-item");
            __builder.AddAttribute(87, "role", "presentation");
            __builder.OpenElement(88, "button");
            // The service-plan button has no class variable, unlike the first two. This render
            // never marks it active, so it opens only through a click that Bootstrap handles.
            __builder.AddAttribute(89, "class", "nav-link");
            __builder.AddAttribute(90, "id", "jobwork-tab");
            __builder.AddAttribute(91, "data-bs-toggle", "tab");
            __builder.AddAttribute(92, "data-bs-target", "#jobwork-summary");
            __builder.AddAttribute(93, "type", "button");
            __builder.AddAttribute(94, "role", "tab");
            __builder.AddAttribute(95, "aria-controls", "jobwork-summary");
            __builder.AddAttribute(96, "aria-selected", "false");
            __builder.AddContent(97, locCommon["ServicePlan"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(98, "\r\n");

            __builder.OpenElement(99, "div");
            __builder.AddAttribute(100, "class", "tab-content");
            __builder.AddAttribute(101, "id", "myTabContent");

            // Booking overview tab
            __builder.OpenElement(102, "div");
            // BookingInfo supplies the extra classes for the overview pane. Bootstrap shows a
            // fading tab pane only when it carries both show and active, so this string decides
            // whether the pane is visible on first render. The id must stay booking-overview to
            // match its tab button.
            __builder.AddAttribute(103, "class", "tab-pane fade " + this.BookingInfo);
            __builder.AddAttribute(104, "id", "booking-overview");
            __builder.AddAttribute(105, "role", "tabpanel");
            __builder.AddAttribute(106, "aria-labelledby", "booking-tab");

            // Download menu
            __builder.OpenElement(107, "div");
            // The download menu holds up to three document links, each behind its own check. When
            // none of the paths or the invoice URL is present, the menu renders with an empty
            // button area.
            __builder.AddAttribute(108, "class", "card shadow mb-2");
            __builder.OpenElement(109, "div");
            __builder.AddAttribute(110, "class", "row");
            __builder.OpenElement(111, "div");
            __builder.AddAttribute(112, "class", "col-sm-12 d-flex align-items-center justify-content-end");
            __builder.OpenElement(113, "div");
            __builder.AddAttribute(114, "class", "download-menu");
            __builder.AddMarkupContent(115, "<i class=\"bx bx-menu\"></i>\r\n");
            __builder.OpenElement(116, "div");
            __builder.AddAttribute(117, "class", "download_buttons");
            // The tire protocol link appears only for a path that is neither null nor empty. Its
            // href and title both come from the model and the localized downloadTierProtocol text.
            if (!string.IsNullOrEmpty(BookingModel.TireProtocolDocumentPath))
            {
                __builder.OpenElement(118, "a");
                __builder.AddAttribute(119, "href", BookingModel?.TireProtocolDocumentPath);
                __builder.AddAttribute(120, "title", localizer["downloadTierProtocol"]);
                __builder.AddAttribute(121, "target", "_blank");
                __builder.AddAttribute(122, "class", "cursor-pointer d-inline-flex");
                // The valueless download attribute asks the browser to save the target instead of
                // opening it. Browsers honour it only for same-origin, data or blob URLs;
                // otherwise the link follows target="_blank" and opens in a new tab.
                __builder.AddAttribute(123, "download");
                __builder.AddMarkupContent(124, "<i class='bx bx-download pr-1 pt-2'></i>");
                __builder.OpenElement(125, "span");
                __builder.AddAttribute(126, "class", "font-14 line-height-normal");
                __builder.AddContent(127, localizer["downloadTierProtocol"]);
                __builder.CloseElement();
                __builder.CloseElement();
                // This goes through markup rather than AddContent because the <br> must be emitted
                // as a tag. It puts each download link on its own line.
                __builder.AddMarkupContent(128, "\r\n<br>");
            }
            // The invoice link is guarded only by a null comparison, so an empty CompanyInvoiceUrl
            // still renders a link, and that link has an empty href.
            if (BookingModel?.CompanyInvoiceUrl != null)
            {
                __builder.OpenElement(129, "a");
                __builder.AddAttribute(130, "href", BookingModel?.CompanyInvoiceUrl);
                __builder.AddAttribute(131, "title", localizer["downloadserviceinvoice"]);
                __builder.AddAttribute(132, "target", "_blank");
                __builder.AddAttribute(133, "class", "cursor-pointer d-inline-flex");
                __builder.AddAttribute(134, "download");
                __builder.AddMarkupContent(135, "<i class='bx bx-download pr-1'></i>");
                __builder.OpenElement(136, "span");
                __builder.AddAttribute(137, "class", "font-14 line-height-normal");
                __builder.AddContent(138, localizer["downloadserviceinvoice"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(139, "\r\n<br>");
            }
            // string.IsNullOrEmpty hides the uvv protocol link for both a null and an empty
            // uvvProtocolDocumentPath, the same rule the tire protocol link follows.
            if (!string.IsNullOrEmpty(BookingModel.uvvProtocolDocumentPath))
            {
                __builder.OpenElement(140, "a");
                __builder.AddAttribute(141, "href", BookingModel?.uvvProtocolDocumentPath);
                __builder.AddAttribute(142, "title", localizer["downloadUVVProtocol"]);
                __builder.AddAttribute(143, "target", "_blank");
                __builder.AddAttribute(144, "class", "cursor-pointer d-inline-flex");
                __builder.AddAttribute(145, "download");
                __builder.AddMarkupContent(146, "<i class='bx bx-download pr-1 pt-2'></i>");
                __builder.OpenElement(147, "span");
                __builder.AddAttribute(148, "class", "font-14 line-height-normal");
                __builder.AddContent(149, localizer["downloadUVVProtocol"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(150, "\r\n<br>");
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(151, "\r\n\r\n");

            // Booking and vehicle card
            __builder.OpenElement(152, "div");
            // The card header's right-hand column holds the edit controls. They appear only when
            // BookingModel.IsChangeAllowedForManager is true; otherwise the column stays empty and
            // the card is read-only.
            __builder.AddAttribute(153, "class", "card");
            __builder.OpenElement(154, "div");
            __builder.AddAttribute(155, "class", "row card-header");
            __builder.OpenElement(156, "div");
            __builder.AddAttribute(157, "class", "col-sm-6");
            __builder.AddContent(158, localizer["bookingandvehicle"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(159, "\r\n");
            __builder.OpenElement(160, "div");
            __builder.AddAttribute(161, "class", "col-sm-6 text-right");
            if (BookingModel.IsChangeAllowedForManager)
            {
                // overviewEdit is true in display mode, which shows the change button here and the
                // plain ERP order number in the body. When it is false the card is in edit mode,
                // with confirm and close buttons here and a text box in the body. garageEdit and
                // serviceBooking follow the same true-means-display pattern in the cards below.
                if (overviewEdit)
                {
                    __builder.OpenElement(162, "a");
                    // onOverivewChange is bound by its existing name. Because the callback's
                    // receiver is this page, Blazor re-renders once it completes. The header
                    // switches to the confirm/close pair only if the handler has changed
                    // overviewEdit by then.
                    __builder.AddAttribute(163, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onOverivewChange));
                    __builder.AddAttribute(164, "class", "btn btn-default");
                    __builder.AddContent(165, localizer["change"]);
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(166, "a");
                    // Typed ERP text lives in ERPOrderNumber, not in BookingModel. Whichever of
                    // onOverivewSave or onOverivewClose runs therefore decides what becomes of it,
                    // while this render only reads BookingModel.ERPOrderId.
                    __builder.AddAttribute(167, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onOverivewSave));
                    __builder.AddAttribute(168, "class", "btn btn-green");
                    __builder.AddContent(169, localizer["confirm"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(170, "\r\n");
                    __builder.OpenElement(171, "a");
                    __builder.AddAttribute(172, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onOverivewClose));
                    __builder.AddAttribute(173, "class", "btn btn-border");
                    __builder.AddContent(174, localizer["close"]);
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(175, "\r\n");
            __builder.OpenElement(176, "div");
            __builder.AddAttribute(177, "class", "card-body shadow-sm relative min-height-card");
            // bookingDetailLoader replaces only this card's body with SmallLoading. The header and
            // its buttons stay rendered and clickable while the body shows the spinner.
            if (bookingDetailLoader)
            {
                __builder.OpenComponent<SmallLoading>(178);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(179, "div");
                __builder.AddAttribute(180, "class", "row mb-3");
                __builder.OpenElement(181, "div");
                __builder.AddAttribute(182, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(183, "label");
                __builder.AddContent(184, locCommon["bookingno"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(185, "\r\n");
                __builder.OpenElement(186, "p");
                // BookingNo is also shown in disabled inputs in the summary pane and in the FSL
                // section. All three read the same property, so they always agree within one
                // render.
                __builder.AddContent(187, BookingModel.BookingNo);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(188, "\r\n");
                __builder.OpenElement(189, "div");
                __builder.AddAttribute(190, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(191, "label");
                __builder.AddContent(192, localizer["bookingdate"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(193, "\r\n");
                __builder.OpenElement(194, "p");
                // A booking date equal to DateTime.MinValue counts as unset and leaves the
                // paragraph empty. Otherwise the value goes through
                // ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutYear and is followed
                // by a space and the localized oclock text.
                if (BookingModel?.BookingDate != null && BookingModel.BookingDate != DateTime.MinValue)
                {
                    __builder.AddContent(195, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutYear(BookingModel.BookingDate));
                    // Adding a string to a LocalizedString uses the latter's implicit conversion
                    // to string. The result is plain text: a space followed by the translated
                    // oclock word.
                    __builder.AddContent(196, " " + locCommon["oclock"]);
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(197, "\r\n\r\n");
                __builder.OpenElement(198, "div");
                __builder.AddAttribute(199, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(200, "label");
                __builder.AddContent(201, localizer["carnumber"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(202, "\r\n");
                __builder.OpenElement(203, "p");
                __builder.AddContent(204, BookingModel.LicensePlateNumber);
                // A non-breaking space sits between two ordinary spaces. Browsers collapse
                // ordinary whitespace but keep the non-breaking one, so a visible gap remains
                // between the plate number and the link icon.
                __builder.AddContent(205, " \u00A0 ");
                __builder.OpenElement(206, "a");
                // The link embeds CompanyVehicleId in the path, so an id of 42 gives
                // /vehicledetailstab/42/vehicles-tab. The icon is the link's only content, so it
                // carries no text of its own.
                __builder.AddAttribute(207, "href", $"/vehicledetailstab/{BookingModel.CompanyVehicleId}/vehicles-tab");
                __builder.AddMarkupContent(208, "<i class=\"ri-share-box-line\"></i>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(209, "\r\n");
                __builder.OpenElement(210, "div");
                __builder.AddAttribute(211, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(212, "label");
                __builder.AddContent(213, locCommon["mileage-only"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(214, "\r\n");
                __builder.OpenElement(215, "p");
                // The mileage is written in its own default string form with a literal " km" after
                // it. No format string is applied, so separators and decimals appear exactly as
                // that default form produces them.
                __builder.AddContent(216, BookingModel.MileageSelectedForBooking);
                __builder.AddContent(217, " km");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(218, "\r\n\r\n");
                __builder.OpenElement(219, "div");
                __builder.AddAttribute(220, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(221, "label");
                __builder.AddContent(222, localizer["erpOrderNumber"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(223, "\r\n");
                __builder.OpenElement(224, "p");
                // The ERP order number follows the card mode. Display mode shows
                // BookingModel.ERPOrderId as text; edit mode shows a TelerikTextBox bound to the
                // separate ERPOrderNumber field. Typing therefore changes only ERPOrderNumber and
                // leaves BookingModel untouched.
                if (overviewEdit)
                {
                    __builder.AddContent(225, BookingModel.ERPOrderId);
                }
                else
                {
                    __builder.OpenComponent<TelerikTextBox>(226);
                    // .Value turns the LocalizedString into a plain string. AddAttribute accepts
                    // any object, so without .Value the text box would receive a LocalizedString
                    // for its string Placeholder parameter and fail when its parameters are
                    // applied.
                    __builder.AddAttribute(227, "Placeholder", localizer["erpOrderNumber"].Value);
                    __builder.AddAttribute(228, "Value", ERPOrderNumber);
                    // Value, ValueChanged and ValueExpression together form the expanded version
                    // of a two-way binding. ValueChanged writes typed text back to ERPOrderNumber,
                    // and ValueExpression tells the component which field it is bound to so
                    // validation inside an EditForm can locate it. All three must refer to the
                    // same field.
                    __builder.AddAttribute(229, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ERPOrderNumber = value));
                    __builder.AddAttribute(230, "ValueExpression", (Expression<Func<string>>)(() => ERPOrderNumber));
                    __builder.CloseComponent();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(231, "\r\n\r\n");
                __builder.OpenElement(232, "div");
                __builder.AddAttribute(233, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(234, "label");
                __builder.AddContent(235, localizer["ModifiedBy"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(236, "\r\n");
                __builder.OpenElement(237, "p");
                // ModifiedByName is shown as stored. A null value writes no text, leaving an empty
                // paragraph under the label.
                __builder.AddContent(238, BookingModel.ModifiedByName);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(239, "\r\n");
                __builder.OpenElement(240, "div");
                __builder.AddAttribute(241, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
                __builder.OpenElement(242, "label");
                __builder.AddContent(243, localizer["ModifiedOn"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(244, "\r\n");
                __builder.OpenElement(245, "p");
                // ModifiedDate follows the same rule as the booking date: a DateTime.MinValue
                // value leaves the paragraph empty instead of printing a far-past timestamp.
                if (BookingModel?.ModifiedDate != null && BookingModel.ModifiedDate != DateTime.MinValue)
                {
                    __builder.AddContent(246, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutYear(BookingModel.ModifiedDate));
                    __builder.AddContent(247, " " + locCommon["oclock"]);
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(248, "\r\n\r\n");

            // Appointment date and garage card
            __builder.OpenElement(249, "div");
            // The appointment and garage card uses the same IsChangeAllowedForManager rule for its
            // header buttons as the card above. The change button is additionally suppressed for
            // demo companies.
            __builder.AddAttribute(250, "class", "card mt-4");
            __builder.OpenElement(251, "div");
            __builder.AddAttribute(252, "class", "row card-header");
            __builder.OpenElement(253, "div");
            __builder.AddAttribute(254, "class", "col-sm-6");
            __builder.AddContent(255, localizer["appointmentDateAndGarage"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(256, "\r\n");
            __builder.OpenElement(257, "div");
            __builder.AddAttribute(258, "class", "col-sm-6 pt-4 pt-sm-0 text-right");
            if (BookingModel.IsChangeAllowedForManager)
            {
                if (garageEdit)
                {
                    // The != true comparison treats false, and null if the property is nullable,
                    // as not a demo company. Only an explicit true hides the change button. The
                    // confirm and close buttons of edit mode are not filtered this way.
                    if (BookingModel.IsDemoCompany != true)
                    {
                        __builder.OpenElement(259, "a");
                        __builder.AddAttribute(260, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onGarageChange));
                        __builder.AddAttribute(261, "class", "btn btn-default");
                        __builder.AddContent(262, localizer["change"]);
                        __builder.CloseElement();
                    }
                }
                else
                {
                    __builder.OpenElement(263, "a");
                    __builder.AddAttribute(264, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onGarageSave));
                    __builder.AddAttribute(265, "class", "btn btn-green");
                    __builder.AddContent(266, localizer["confirm"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(267, "\r\n");
                    __builder.OpenElement(268, "a");
                    __builder.AddAttribute(269, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onGarageClose));
                    __builder.AddAttribute(270, "class", "btn btn-border");
                    __builder.AddContent(271, localizer["close"]);
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(272, "\r\n");
            __builder.OpenElement(273, "div");
            __builder.AddAttribute(274, "class", "card-body shadow-sm relative min-height-card");
            // The body has three states, checked in this order. garageEdit true shows the booked
            // appointment and garage. Otherwise LoadGarage true shows a spinner. Otherwise the
            // search form with postcode, date and garage list appears. Because garageEdit is
            // tested first, the spinner can appear only in edit mode.
            if (garageEdit)
            {
                __builder.OpenElement(275, "div");
                __builder.AddAttribute(276, "class", "row mb-3");
                __builder.OpenElement(277, "div");
                __builder.AddAttribute(278, "class", "col-xxl-4 col-lg-6 col-md-6 col-sm-6 mb-2");
                __builder.AddAttribute(279, "style", "margin-right: 5rem");
                __builder.OpenElement(280, "label");
                __builder.AddContent(281, localizer["appointmentDate"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(282, "\r\n");
                __builder.OpenElement(283, "p");
                __builder.OpenElement(284, "span");
                __builder.AddAttribute(285, "style", "white-space: nowrap;");
                if (BookingModel?.PickupDate != null && BookingModel.PickupDate != DateTime.MinValue)
                {
                    // The text joins the date from
                    // ConvertToDatetime.ConvertUtcToLocalDateInLongString, a comma, PickupTime as
                    // stored and the localized oclock word. The whole line is skipped when
                    // PickupDate equals DateTime.MinValue, and white-space: nowrap keeps it on one
                    // line.
                    __builder.AddContent(286, $"{ConvertToDatetime.ConvertUtcToLocalDateInLongString(BookingModel.PickupDate)}, {BookingModel.PickupTime} {locCommon["oclock"]}");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(287, "\r\n");
                __builder.OpenElement(288, "div");
                __builder.AddAttribute(289, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 mb-3");
                __builder.OpenElement(290, "label");
                __builder.AddContent(291, locCommon["selectedGarage"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(292, "\r\n");
                __builder.OpenElement(293, "p");
                // Each garage field goes through ?. so a missing GarageDetail leaves the lines
                // blank. The <br> breaks between them still render.
                __builder.AddContent(294, BookingModel?.GarageDetail?.GarageName);
                __builder.AddMarkupContent(295, "<br>\r\n");
                __builder.AddContent(296, BookingModel?.GarageDetail?.Street);
                __builder.AddMarkupContent(297, "<br>\r\n");
                // Pincode and City share one line, separated by a single space. If either is null,
                // only the other and the space appear.
                __builder.AddContent(298, BookingModel?.GarageDetail?.Pincode);
                __builder.AddContent(299, " ");
                __builder.AddContent(300, BookingModel?.GarageDetail?.City);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            else if (LoadGarage)
            {
                __builder.OpenComponent<SmallLoading>(301);
                __builder.CloseComponent();
            }
            else
            {
                // The edit form places the postcode search beside the date search. Lookups run
                // only when their buttons are clicked. Typing a postcode goes to
                // clearPostcodeDetails, and picking a date goes to GetAppointmentDate.
                __builder.OpenElement(302, "div");
                __builder.AddAttribute(303, "class", "row");
                __builder.OpenElement(304, "div");
                __builder.AddAttribute(305, "class", "col-xl-6 mb-4");
                __builder.OpenElement(306, "label");
                __builder.AddAttribute(307, "class", "fw-500");
                __builder.AddContent(308, localizer["postcode"]);
                __builder.AddContent(309, " ");
                // The red asterisk is only a visual required marker. Nothing in this render stops
                // the verify button from being clicked with an empty postcode.
                __builder.AddMarkupContent(310, "<span class=\"form-label text-danger\"> * </span>");
                __builder.CloseElement();
                __builder.AddMarkupContent(311, "\r\n\r\n");
                __builder.OpenElement(312, "div");
                __builder.AddAttribute(313, "class", "row mb-2");
                __builder.OpenElement(314, "div");
                __builder.AddAttribute(315, "class", "col-7 pr-0");
                __builder.OpenComponent<TelerikTextBox>(316);
                __builder.AddAttribute(317, "Class", "form-control");
                __builder.AddAttribute(318, "Placeholder", localizer["postcode"].Value);
                __builder.AddAttribute(319, "Value", postCode);
                __builder.AddAttribute(320, "ValueExpression", (Expression<Func<string>>)(() => postCode));
                // ValueChanged goes to clearPostcodeDetails instead of assigning postCode, so
                // typed text is kept only if that handler stores it. On the next render the box
                // shows whatever postCode then holds. MaxLength caps input at 10 characters in the
                // browser.
                __builder.AddAttribute(321, "ValueChanged", EventCallback.Factory.Create<string>(this, clearPostcodeDetails));
                __builder.AddAttribute(322, "MaxLength", (int?)10);
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.AddMarkupContent(323, "\r\n");
                __builder.OpenElement(324, "div");
                __builder.AddAttribute(325, "class", "col-5 pl-0");
                __builder.OpenElement(326, "button");
                __builder.AddAttribute(327, "type", "button");
                // type="button" keeps the click from submitting any form that might enclose the
                // page; it only runs GetPostCodeDetails.
                __builder.AddAttribute(328, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetPostCodeDetails));
                __builder.AddAttribute(329, "class", "verify-btn pr-0 pl-1");
                __builder.AddContent(330, locCommon["verify"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // The verified city with its green check appears only when defaultPostalCodeModel
                // and its City are both non-null. An empty-string City still renders the span,
                // showing just the check icon.
                if (defaultPostalCodeModel != null && defaultPostalCodeModel.City != null)
                {
                    __builder.OpenElement(331, "span");
                    __builder.AddAttribute(332, "class", "d-flex align-content-center mt-3");
                    __builder.AddContent(333, defaultPostalCodeModel.City);
                    __builder.AddMarkupContent(334, "<i class='bx bxs-check-circle text-green bx-sm ml-2'></i>");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(335, "\r\n");
                __builder.OpenElement(336, "div");
                __builder.AddAttribute(337, "class", "col-xl-7 pr-xl-5");
                __builder.OpenElement(338, "label");
                __builder.AddAttribute(339, "class", "fw-500");
                __builder.AddContent(340, localizer["appointmentDate"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(341, "\r\n");
                __builder.OpenElement(342, "div");
                __builder.AddAttribute(343, "class", "row");
                __builder.OpenElement(344, "div");
                __builder.AddAttribute(345, "class", "col-6 pr-0");
                __builder.OpenElement(346, "div");
                __builder.AddAttribute(347, "class", "input-group mb-3");
                // The picker is typed DateTime? so it can hold no date at all. The dd-MM-yyyy
                // Format affects only how the date is displayed, not the value handed to the
                // callback.
                __builder.OpenComponent<TelerikDatePicker<DateTime?>>(348);
                __builder.AddAttribute(349, "Class", "form-control");
                __builder.AddAttribute(350, "Format", "dd-MM-yyyy");
                __builder.AddAttribute(351, "Value", AppointmentDate);
                __builder.AddAttribute(352, "ValueExpression", (Expression<Func<DateTime?>>)(() => AppointmentDate));
                // A picked date is passed to GetAppointmentDate rather than assigned, so
                // AppointmentDate changes only if that handler sets it. The picker shows
                // AppointmentDate again on the next render.
                __builder.AddAttribute(353, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, selectedDate => { GetAppointmentDate(selectedDate); }));
                // Min is computed on every render from the current clock minus one day, so it
                // moves forward as time passes. Rendered at 10:00, the earliest allowed value is
                // the previous day at 10:00.
                __builder.AddAttribute(354, "Min", DateTime.Now.AddDays(-1));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(355, "\r\n");
                __builder.OpenElement(356, "div");
                __builder.AddAttribute(357, "class", "col-6 pl-0");
                __builder.OpenElement(358, "button");
                __builder.AddAttribute(359, "type", "button");
                __builder.AddAttribute(360, "class", "verify-btn pr-0 pl-1");
                // The check-garage button runs GetAllGarage. The counter and list below show
                // whatever garageListModels, TotalGarage and garageIsAvailable hold once that
                // handler has finished and the page re-renders.
                __builder.AddAttribute(361, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetAllGarage));
                __builder.AddContent(362, localizer["checkGarage"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(363, "div");
                __builder.AddAttribute(364, "class", "mt-4");
                __builder.OpenElement(365, "h6");
                __builder.AddContent(366, localizer["availableGarage"]);
                __builder.AddContent(367, " (");
                // TotalGarage is shown in parentheses whatever garageIsAvailable says, so a value
                // of 3 renders "(3)" after the localized heading even when the noRecords text
                // appears below it.
                __builder.AddContent(368, TotalGarage);
                __builder.AddContent(369, ")");
                __builder.CloseElement();
                __builder.CloseElement();
                // garageIsAvailable, not the list itself, chooses between the garage list and the
                // noRecords text. garageListModels must therefore be non-null whenever the flag is
                // true, since foreach over a null collection throws.
                if (garageIsAvailable)
                {
                    __builder.OpenElement(370, "div");
                    __builder.AddAttribute(371, "class", "table-bookservice");
                    // Every garage row reuses the same sequence numbers, and no key is set on the
                    // rows. Blazor therefore matches rows by position, so a reordered list updates
                    // existing rows in place instead of moving them.
                    foreach (var item in garageListModels)
                    {
                        __builder.OpenElement(372, "div");
                        __builder.AddAttribute(373, "class", "border p-3 mt-4");
                        __builder.OpenElement(374, "div");
                        __builder.AddAttribute(375, "class", "row ");
                        __builder.OpenElement(376, "div");
                        __builder.AddAttribute(377, "class", "col-xl-9 col-lg-12 col-12");
                        __builder.OpenElement(378, "div");
                        __builder.AddAttribute(379, "class", "row");
                        __builder.OpenElement(380, "div");
                        __builder.AddAttribute(381, "class", "col-sm-3 col-4 text-center pb-4 pb-sm-0");
                        __builder.OpenElement(382, "div");
                        __builder.AddAttribute(383, "class", "shadow text-green pt-3 pb-3");
                        __builder.OpenElement(384, "img");
                        __builder.AddAttribute(385, "class", "img-fluid");
                        __builder.AddAttribute(386, "src", item.LogoUrl);
                        __builder.AddAttribute(387, "alt", "car image");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(388, "\r\n");
                        __builder.OpenElement(389, "div");
                        __builder.AddAttribute(390, "class", "col-sm-9 col-8");
                        __builder.OpenElement(391, "h5");
                        __builder.AddAttribute(392, "class", "font-14");
                        __builder.OpenElement(393, "span");
                        __builder.AddContent(394, item.CompanyName);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(395, "\r\n");
                        __builder.OpenElement(396, "small");
                        __builder.AddAttribute(397, "class", "booking-icon");
                        __builder.AddMarkupContent(398, "<i class=\"bx bxs-barcode text-green mr-2\"></i> ");
                        __builder.AddContent(399, item.Address);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(400, "\r\n");
                        __builder.OpenElement(401, "small");
                        __builder.AddAttribute(402, "class", "booking-icon");
                        __builder.AddMarkupContent(403, "<i class=\"bx bx-briefcase text-green mr-2\"></i> ");
                        __builder.AddContent(404, item.City);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(405, "\r\n");
                        __builder.OpenElement(406, "small");
                        __builder.AddAttribute(407, "class", "booking-icon");
                        __builder.AddMarkupContent(408, "<i class=\"bx bxs-barcode text-green mr-2\"></i> ");
                        // Distance is formatted with "0.00", giving exactly two decimals in the
                        // current culture: 3.456 shows as "3.46", or "3,46" under a comma-decimal
                        // culture. A null Distance prints no number, but " km" still follows.
                        __builder.AddContent(409, item.Distance?.ToString("0.00"));
                        __builder.AddContent(410, " km");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(411, "\r\n");
                        __builder.OpenElement(412, "div");
                        __builder.AddAttribute(413, "class", "col-xl-3 col-lg-12 col-12 text-right mt-2 mt-xl-0");
                        __builder.OpenElement(414, "button");
                        // The lambda captures the foreach variable item, which C# creates anew for
                        // each iteration, so every button calls selectedGarage with its own
                        // garage. The button's class and label come from item.SelectedGarage and
                        // item.SelectionText, so the visible selection after a click follows those
                        // two properties.
                        __builder.AddAttribute(415, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { selectedGarage(item); }));
                        __builder.AddAttribute(416, "class", "btn " + item.SelectedGarage);
                        __builder.AddContent(417, item.SelectionText);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(418, "span");
                    // noRecords is written as plain encoded text when garageIsAvailable is false,
                    // whatever garageListModels holds.
                    __builder.AddContent(419, noRecords);
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(420, "\r\n\r\n");

            // Booked services card
            __builder.OpenElement(421, "div");
            // The booked-services card uses serviceBooking the same way as the cards above. True
            // shows the booked list and the change button; false shows the selectable price list
            // with confirm and close.
            __builder.AddAttribute(422, "class", "card mt-4");
            __builder.OpenElement(423, "div");
            __builder.AddAttribute(424, "class", "row card-header");
            __builder.OpenElement(425, "div");
            __builder.AddAttribute(426, "class", "col-sm-6");
            __builder.AddContent(427, localizer["servicesbooked"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(428, "\r\n");
            __builder.OpenElement(429, "div");
            __builder.AddAttribute(430, "class", "col-sm-6 text-right");
            if (BookingModel.IsChangeAllowedForManager)
            {
                if (serviceBooking)
                {
                    // As in the garage card, only an explicit IsDemoCompany of true hides the
                    // change button; false and null both leave it visible.
                    if (BookingModel.IsDemoCompany != true)
                    {
                        __builder.OpenElement(431, "a");
                        __builder.AddAttribute(432, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onServiceChange));
                        __builder.AddAttribute(433, "class", "btn btn-default");
                        __builder.AddContent(434, localizer["change"]);
                        __builder.CloseElement();
                    }
                }
                else
                {
                    __builder.OpenElement(435, "a");
                    __builder.AddAttribute(436, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onServiceSave));
                    __builder.AddAttribute(437, "class", "btn btn-green");
                    __builder.AddContent(438, localizer["confirm"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(439, "\r\n");
                    __builder.OpenElement(440, "a");
                    __builder.AddAttribute(441, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onServiceClose));
                    __builder.AddAttribute(442, "class", "btn btn-border");
                    __builder.AddContent(443, localizer["close"]);
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(444, "\r\n");
            __builder.OpenElement(445, "div");
            __builder.AddAttribute(446, "class", "card-body shadow-sm relative min-height-card");
            __builder.OpenElement(447, "div");
            __builder.AddAttribute(448, "class", "row mb-3");
            // serviceLoader replaces both columns, the booked or selectable list and the history
            // list, with a single spinner inside the row.
            if (serviceLoader)
            {
                __builder.OpenComponent<SmallLoading>(449);
                __builder.CloseComponent();
            }
            else
            {
                // The left column depends on serviceBooking. True lists the booked service names
                // from BookingModel; false lists check boxes with prices from
                // getCompanyServiceAndPriceModels. The history column is added after either
                // branch.
                if (serviceBooking)
                {
                    __builder.OpenElement(450, "div");
                    __builder.AddAttribute(451, "class", "col-xl-6 col-lg-6 col-md-6 mb-3");
                    __builder.OpenElement(452, "label");
                    __builder.AddContent(453, localizer["servicesbooked"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(454, "<br>\r\n");
                    __builder.OpenElement(455, "p");
                    __builder.AddAttribute(456, "class", "mt-2");
                    __builder.OpenElement(457, "ul");
                    __builder.AddAttribute(458, "class", "list");
                    // foreach throws on a null collection, so BookingModel and its
                    // ServicePriceMatrixDetails must both be set whenever serviceBooking is true.
                    // A null entry in the list renders an empty bullet, because
                    // service?.ServiceName yields null.
                    foreach (var service in BookingModel?.ServicePriceMatrixDetails)
                    {
                        __builder.OpenElement(459, "li");
                        __builder.AddContent(460, service?.ServiceName);
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.OpenElement(461, "div");
                    __builder.AddAttribute(462, "class", "col-xl-6 col-lg-6 col-md-6 mb-3 border-right");
                    __builder.OpenElement(463, "label");
                    __builder.AddContent(464, localizer["selectservices"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(465, "<br>\r\n");
                    __builder.OpenElement(466, "div");
                    __builder.AddAttribute(467, "class", "row mt-2 fixed-height");
                    // The selectable list comes from getCompanyServiceAndPriceModels, not from
                    // BookingModel. Each row's checked state is read from its own AddToCart
                    // property.
                    foreach (var item in getCompanyServiceAndPriceModels)
                    {
                        __builder.OpenElement(468, "div");
                        __builder.AddAttribute(469, "class", "col-xl-10 col-md-12 col-9 mb-xl-3");
                        __builder.OpenElement(470, "label");
                        __builder.AddAttribute(471, "class", "fw-normal d-flex");
                        __builder.OpenComponent<TelerikCheckBox<bool>>(472);
                        // The check box writes item.AddToCart through ValueChanged and also passes
                        // the whole row to ChangeSelection through OnChange. Selection state
                        // therefore lives on the row objects in getCompanyServiceAndPriceModels
                        // themselves.
                        __builder.AddAttribute(473, "OnChange", EventCallback.Factory.Create<object>(this, () => { ChangeSelection(item); }));
                        __builder.AddAttribute(474, "Class", "me-1 mt-1");
                        __builder.AddAttribute(475, "Value", item.AddToCart);
                        __builder.AddAttribute(476, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => item.AddToCart = value));
                        __builder.AddAttribute(477, "ValueExpression", (Expression<Func<bool>>)(() => item.AddToCart));
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(478, "\r\n");
                        __builder.AddContent(479, item.ServiceName);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(480, "\r\n");
                        __builder.OpenElement(481, "div");
                        __builder.AddAttribute(482, "class", "col-xl-2 col-md-12 col-3 mb-3 text-right text-md-left text-xl-right");
                        __builder.OpenElement(483, "label");
                        __builder.AddAttribute(484, "class", "fw-normal");
                        __builder.AddMarkupContent(485, " €");
                        // Price follows a literal " €" in its own default string form. No format
                        // string is applied, so the number of decimals shown depends on the stored
                        // value and its type.
                        __builder.AddContent(486, item.Price);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.OpenElement(487, "div");
                __builder.AddAttribute(488, "class", "col-xl-6 col-lg-6 col-md-6 mb-3 border-left");
                __builder.OpenElement(489, "label");
                __builder.AddContent(490, localizer["bookedServiceHistory"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(491, "<br>\r\n");
                __builder.OpenElement(492, "p");
                __builder.AddAttribute(493, "class", "mt-2");
                __builder.OpenElement(494, "ul");
                __builder.AddAttribute(495, "class", "list");
                // Entries are listed only when BookingModel, its BookingServiceHistories and at
                // least one entry exist; otherwise a single "-" stands in. Count() is the LINQ
                // extension, so it works on any enumerable, although it may walk the sequence to
                // count it.
                if (BookingModel != null && BookingModel.BookingServiceHistories != null && BookingModel.BookingServiceHistories.Count() > 0)
                {
                    foreach (var history in BookingModel?.BookingServiceHistories)
                    {
                        __builder.OpenElement(496, "li");
                        __builder.AddContent(497, history?.ServiceName);
                        __builder.CloseElement();
                    }
                }
                else
                {
                    __builder.AddMarkupContent(498, "<span>-</span>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(499, "\r\n\r\n");

            // AuthorizedUserDetails receives BookingModel under the parameter name
            // BookingResponceModel, spelled exactly as that parameter is named. IsNWC and Dynamic
            // are fixed to true and false on this page.
            __builder.OpenComponent<AuthorizedUserDetails>(500);
            __builder.AddAttribute(501, "BookingResponceModel", BookingModel);
            __builder.AddAttribute(502, "IsNWC", true);
            __builder.AddAttribute(503, "Dynamic", false);
            __builder.CloseComponent();
            __builder.AddMarkupContent(504, "\r\n\r\n");

            __builder.OpenElement(505, "div");
            // ReplacementMobility, like ServiceDocumentList and DocumentAndItemsWithoutConcierge
            // further down, receives only BookingId and sits in its own plain div.
            __builder.OpenComponent<ReplacementMobility>(506);
            __builder.AddAttribute(507, "BookingId", BookingId);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(508, "\r\n\r\n");

            // Vehicle photographs
            __builder.OpenElement(509, "div");
            // The photo card lays out thumbnails in a wrapping flex row. The column classes give
            // two per line on the smallest screens and up to six on extra-large ones.
            __builder.AddAttribute(510, "class", "row mt-4");
            __builder.OpenElement(511, "div");
            __builder.AddAttribute(512, "class", "col-xl-12");
            __builder.OpenElement(513, "div");
            __builder.AddAttribute(514, "class", "card shadow");
            __builder.OpenElement(515, "div");
            __builder.AddAttribute(516, "class", "card-header");
            __builder.OpenElement(517, "h6");
            __builder.AddAttribute(518, "class", "fw-bold d-flex align-items-center");
            __builder.AddContent(519, localizer["employeevehiclephotographs"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(520, "\r\n");
            __builder.OpenElement(521, "div");
            __builder.AddAttribute(522, "class", "card-body");
            __builder.OpenElement(523, "div");
            __builder.AddAttribute(524, "class", "d-flex flex-wrap");
            // Whether photos or the placeholder appear is decided by
            // getCarPicsModel.BookingMedias, but the photos shown come from metaDataModel filtered
            // by GaragePics. If BookingMedias has entries and no filtered entry has an ImageUrl,
            // the body stays empty instead of showing the placeholder.
            if (getCarPicsModel.BookingMedias != null && getCarPicsModel.BookingMedias.Count > 0)
            {
                // Where keeps only metadata whose MetadataValue appears in GaragePics, in
                // metaDataModel's order. Each kept entry still needs its own ImageUrl to produce a
                // thumbnail.
                foreach (var picture in metaDataModel.Where(x => GaragePics.Contains(x.MetadataValue)))
                {
                    if (picture.ImageUrl != null)
                    {
                        __builder.OpenElement(525, "div");
                        __builder.AddAttribute(526, "class", "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6");
                        __builder.OpenElement(527, "div");
                        __builder.AddAttribute(528, "class", "card-thumbnail-vehicle mt-3");
                        // The thumbnail is an AntDesign.Image. The icon link beside it opens the
                        // same ImageUrl in a new tab.
                        __builder.OpenComponent<AntDesign.Image>(529);
                        __builder.AddAttribute(530, "src", picture.ImageUrl);
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(531, "\r\n");
                        __builder.OpenElement(532, "a");
                        __builder.AddAttribute(533, "class", "view-eye-icon");
                        __builder.AddAttribute(534, "href", picture.ImageUrl);
                        __builder.AddAttribute(535, "target", "_blank");
                        __builder.AddMarkupContent(536, "<i class='bx bx-sm bx-download'></i>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(537, "\r\n");
                        __builder.OpenElement(538, "p");
                        __builder.AddAttribute(539, "class", "pt-2 w-75");
                        // Each entry's DisplayValue is the caption under its thumbnail, added as
                        // encoded text.
                        __builder.AddContent(540, picture.DisplayValue);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                }
            }
            else
            {
                __builder.OpenElement(541, "div");
                __builder.AddAttribute(542, "class", "text-center col-12 mt-3");
                __builder.OpenElement(543, "img");
                // The placeholder path is ProductEnvironment.AzureBlobStorageBaseUrl followed by
                // /ifleet/vehicle-vector.svg. A base value ending in a slash would produce a
                // double slash in the URL.
                __builder.AddAttribute(544, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/vehicle-vector.svg");
                __builder.AddAttribute(545, "class", "img-fluid mb-2");
                __builder.CloseElement();
                __builder.AddMarkupContent(546, "\r\n<br> ");
                __builder.AddContent(547, localizer["vehiclenotdeliveredyet"]);
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(548, "\r\n\r\n");

            __builder.OpenElement(549, "div");
            // TireProtocolDocumentPath is passed on as well; it is the same path the download menu
            // above reads.
            __builder.OpenComponent<ServiceDocumentList>(550);
            __builder.AddAttribute(551, "BookingId", BookingId);
            __builder.AddAttribute(552, "TireProtocolDocumentPath", BookingModel?.TireProtocolDocumentPath);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(553, "\r\n\r\n");

            __builder.OpenElement(554, "div");
            __builder.OpenComponent<DocumentAndItemsWithoutConcierge>(555);
            __builder.AddAttribute(556, "BookingId", BookingId);
            __builder.CloseComponent();
            __builder.CloseElement();
            // This extra close ends the booking-overview pane opened for the first tab.
            __builder.CloseElement();
            __builder.AddMarkupContent(557, "\r\n\r\n");

            // Service summary tab
            __builder.OpenElement(558, "div");
            // The summary pane takes its show and active classes from BookingSummary. Its id must
            // stay approval-summary to match its tab button.
            __builder.AddAttribute(559, "class", "tab-pane fade " + BookingSummary);
            __builder.AddAttribute(560, "id", "approval-summary");
            __builder.AddAttribute(561, "role", "tabpanel");
            __builder.AddAttribute(562, "aria-labelledby", "summary-tab");
            __builder.OpenElement(563, "div");
            __builder.AddAttribute(564, "class", "card mb-3");
            __builder.OpenElement(565, "div");
            __builder.AddAttribute(566, "class", "card-body shadow-sm");
            __builder.OpenElement(567, "div");
            __builder.AddAttribute(568, "class", "row");
            __builder.OpenElement(569, "div");
            __builder.AddAttribute(570, "class", "col-xl-2 col-md-4 col-12");
            __builder.OpenElement(571, "label");
            __builder.AddContent(572, locCommon["bookingno"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(573, "\r\n");
            __builder.OpenElement(574, "div");
            __builder.AddAttribute(575, "class", "col-xl-3 col-md-6 col-8");
            // A disabled input shows BookingNo read-only. Disabled inputs cannot be edited and are
            // also left out of any form submission.
            __builder.OpenElement(576, "input");
            __builder.AddAttribute(577, "type", "text");
            __builder.AddAttribute(578, "disabled");
            __builder.AddAttribute(579, "class", "form-control");
            __builder.AddAttribute(580, "value", BookingModel?.BookingNo);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // Pending additional work of the company
            if (getServiceSummaryModel?.CompanyPendingAdditionalWorkDetails?.AdditionalWorkItemDetails?.Count > 0)
            {
                // ?.Count > 0 is false when any link in the chain is null, because a null count
                // compared with 0 yields false. This card therefore appears only for a non-empty
                // pending list.
                __builder.OpenElement(581, "div");
                __builder.AddAttribute(582, "class", "card mb-3");
                __builder.OpenElement(583, "div");
                __builder.AddAttribute(584, "class", "card-body shadow-sm");
                __builder.OpenElement(585, "div");
                __builder.AddAttribute(586, "class", "row");
                __builder.OpenElement(587, "div");
                __builder.AddAttribute(588, "class", "col-12");
                __builder.OpenElement(589, "h4");
                __builder.AddContent(590, localizer["additionalwork"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(591, "\r\n");
                __builder.OpenElement(592, "p");
                __builder.AddAttribute(593, "class", "mb-4");
                __builder.AddContent(594, localizer["additionalworktext"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(595, "\r\n");
                // Columns are bound by Field strings such as "Service" and "Price", which are
                // matched by name against AdditionalWorkItemDetails properties at run time, so a
                // renamed property is not caught by the compiler. Paging uses
                // ConstantVariables.PageSize, and sorting is turned off.
                __builder.OpenComponent<TelerikGrid<AdditionalWorkItemDetails>>(596);
                __builder.AddAttribute(597, "Data", getServiceSummaryModel.CompanyPendingAdditionalWorkDetails.AdditionalWorkItemDetails);
                __builder.AddAttribute(598, "PageSize", ConstantVariables.PageSize);
                __builder.AddAttribute(599, "Pageable", true);
                __builder.AddAttribute(600, "Class", "table-btn-setting");
                __builder.AddAttribute(601, "Sortable", false);
                __builder.AddAttribute(602, "Resizable", true);
                // GridColumns is a RenderFragment that the grid invokes itself. Its columns are
                // written through __builder2, and each cell Template through __builder3, so every
                // nested fragment keeps its own frame list.
                __builder.AddAttribute(603, "GridColumns", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<GridColumn>(604);
                    __builder2.AddAttribute(605, "Title", localizer["servicetype"].Value);
                    __builder2.AddAttribute(606, "Width", "150px");
                    __builder2.AddAttribute(607, "Field", "Service");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(608, "\r\n");
                    __builder2.OpenComponent<GridColumn>(609);
                    __builder2.AddAttribute(610, "Title", localizer["servicePriority"].Value);
                    __builder2.AddAttribute(611, "Width", "100px");
                    __builder2.AddAttribute(612, "Field", "Priority");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(613, "\r\n");
                    __builder2.OpenComponent<GridColumn>(614);
                    __builder2.AddAttribute(615, "Title", localizer["serviceDescription"].Value);
                    __builder2.AddAttribute(616, "Width", "150px");
                    __builder2.AddAttribute(617, "Field", "Description");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(618, "\r\n");
                    __builder2.OpenComponent<GridColumn>(619);
                    __builder2.AddAttribute(620, "Title", localizer["price"].Value);
                    __builder2.AddAttribute(621, "Width", "150px");
                    __builder2.AddAttribute(622, "Field", "Price");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(623, "\r\n");
                    __builder2.OpenComponent<GridColumn>(624);
                    __builder2.AddAttribute(625, "Title", locCommon["action"].Value);
                    __builder2.AddAttribute(626, "Width", "250px");
                    __builder2.AddAttribute(627, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        // The cell template receives its row as object and casts it with as. The
                        // radio group offers the ServiceApprove pairs, storing the chosen pair's
                        // bool Key in model.IsApproved and showing the pair's Value text.
                        // IsApproved is bool?, so a row holding null has neither option selected.
                        var model = context as AdditionalWorkItemDetails;
                        __builder3.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(628);
                        __builder3.AddAttribute(629, "Data", ServiceApprove);
                        __builder3.AddAttribute(630, "ValueField", "Key");
                        __builder3.AddAttribute(631, "TextField", "Value");
                        __builder3.AddAttribute(632, "LabelPosition", RadioGroupLabelPosition.Before);
                        __builder3.AddAttribute(633, "Layout", RadioGroupLayout.Vertical);
                        // OnChange passes the row to AdditionalOnChangeHandler, while ValueChanged
                        // writes the choice straight into the same row object held inside
                        // getServiceSummaryModel.
                        __builder3.AddAttribute(634, "OnChange", EventCallback.Factory.Create<object>(this, () => { AdditionalOnChangeHandler(model); }));
                        __builder3.AddAttribute(635, "Value", model.IsApproved);
                        __builder3.AddAttribute(636, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                        __builder3.AddAttribute(637, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(638, "\r\n");
                    __builder2.OpenComponent<GridColumn>(639);
                    __builder2.AddAttribute(640, "Title", localizer["reason"].Value);
                    __builder2.AddAttribute(641, "Filterable", false);
                    __builder2.AddAttribute(642, "Width", "250px");
                    __builder2.AddAttribute(643, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var model = context as AdditionalWorkItemDetails;
                        __builder3.OpenComponent<TelerikTextArea>(644);
                        __builder3.AddAttribute(645, "Class", "reason-textbox");
                        __builder3.AddAttribute(646, "AutoSize", false);
                        // The reason box is enabled per row by model.ApproveRejectEnable and
                        // writes into model.ApproveRejectComment. Typed reasons, like the approval
                        // choices, stay on the row objects.
                        __builder3.AddAttribute(647, "Enabled", model.ApproveRejectEnable);
                        __builder3.AddAttribute(648, "Placeholder", localizer["reason"].Value);
                        __builder3.AddAttribute(649, "Value", model.ApproveRejectComment);
                        __builder3.AddAttribute(650, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.ApproveRejectComment = value));
                        __builder3.AddAttribute(651, "ValueExpression", (Expression<Func<string>>)(() => model.ApproveRejectComment));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(652, "\r\n");
                __builder.OpenElement(653, "div");
                __builder.AddAttribute(654, "class", "row lh-lg ml-0 mr-0 align-items-end mt-3");
                __builder.OpenElement(655, "div");
                __builder.AddAttribute(656, "class", "col-sm-12 pt-3 pb-3 text-right");
                __builder.OpenElement(657, "button");
                __builder.AddAttribute(658, "class", "btn btn-default");
                // Save runs ApproveRecommendation. The choices and reasons entered in the grid
                // above exist only on the row objects in getServiceSummaryModel until some handler
                // reads them.
                __builder.AddAttribute(659, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ApproveRecommendation));
                __builder.AddContent(660, locCommon["save"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Decided additional work
            if (getServiceSummaryModel?.AdditionalWorkDetails?.AdditionalWorkItemDetails?.Count > 0)
            {
                // This card uses the same count guard as the pending one, but over
                // AdditionalWorkDetails. Its grid is read-only and is followed by the totals.
                __builder.OpenElement(661, "div");
                __builder.AddAttribute(662, "class", "card mb-3");
                __builder.OpenElement(663, "div");
                __builder.AddAttribute(664, "class", "card-body shadow-sm");
                __builder.OpenElement(665, "div");
                __builder.AddAttribute(666, "class", "row");
                __builder.OpenElement(667, "div");
                __builder.AddAttribute(668, "class", "col-12");
                __builder.OpenElement(669, "h4");
                __builder.AddContent(670, localizer["additionalwork"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(671, "\r\n");
                __builder.OpenElement(672, "p");
                __builder.AddAttribute(673, "class", "mb-4");
                __builder.AddContent(674, localizer["approvalStatusText"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(675, "\r\n");
                __builder.OpenComponent<TelerikGrid<AdditionalWorkItemDetails>>(676);
                // The first four columns repeat the pending grid's Field bindings, except that
                // Price is narrower. The editable action and reason columns are replaced by a
                // status text and a disabled textarea.
                __builder.AddAttribute(677, "Data", getServiceSummaryModel.AdditionalWorkDetails.AdditionalWorkItemDetails);
                __builder.AddAttribute(678, "PageSize", ConstantVariables.PageSize);
                __builder.AddAttribute(679, "Pageable", true);
                __builder.AddAttribute(680, "Class", "table-btn-setting");
                __builder.AddAttribute(681, "Sortable", false);
                __builder.AddAttribute(682, "Resizable", true);
                __builder.AddAttribute(683, "GridColumns", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<GridColumn>(684);
                    __builder2.AddAttribute(685, "Title", localizer["servicetype"].Value);
                    __builder2.AddAttribute(686, "Width", "150px");
                    __builder2.AddAttribute(687, "Field", "Service");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(688, "\r\n");
                    __builder2.OpenComponent<GridColumn>(689);
                    __builder2.AddAttribute(690, "Title", localizer["servicePriority"].Value);
                    __builder2.AddAttribute(691, "Width", "100px");
                    __builder2.AddAttribute(692, "Field", "Priority");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(693, "\r\n");
                    __builder2.OpenComponent<GridColumn>(694);
                    __builder2.AddAttribute(695, "Title", localizer["serviceDescription"].Value);
                    __builder2.AddAttribute(696, "Width", "150px");
                    __builder2.AddAttribute(697, "Field", "Description");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(698, "\r\n");
                    __builder2.OpenComponent<GridColumn>(699);
                    __builder2.AddAttribute(700, "Title", localizer["price"].Value);
                    __builder2.AddAttribute(701, "Width", "100px");
                    __builder2.AddAttribute(702, "Field", "Price");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(703, "\r\n");
                    __builder2.OpenComponent<GridColumn>(704);
                    __builder2.AddAttribute(705, "Title", localizer["approvalStatus"].Value);
                    __builder2.AddAttribute(706, "Width", "250px");
                    __builder2.AddAttribute(707, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var workItem = context as AdditionalWorkItemDetails;
                        // Only IsApproved == true reads as approved. Both false and null show the
                        // rejected text, so a row with no decision still appears as rejected.
                        if (workItem.IsApproved == true)
                        {
                            __builder3.OpenElement(708, "span");
                            __builder3.AddContent(709, localizer["approved"]);
                            __builder3.CloseElement();
                        }
                        else
                        {
                            __builder3.OpenElement(710, "span");
                            __builder3.AddContent(711, localizer["rejected"]);
                            __builder3.CloseElement();
                        }
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(712, "\r\n");
                    __builder2.OpenComponent<GridColumn>(713);
                    __builder2.AddAttribute(714, "Title", localizer["reason"].Value);
                    __builder2.AddAttribute(715, "Filterable", false);
                    __builder2.AddAttribute(716, "Width", "250px");
                    __builder2.AddAttribute(717, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var workItem = context as AdditionalWorkItemDetails;
                        // A plain disabled textarea shows the comment as child text, encoded by
                        // AddContent. It has no binding, so nothing can be typed into it.
                        __builder3.OpenElement(718, "textarea");
                        __builder3.AddAttribute(719, "class", "form-control w-100");
                        __builder3.AddAttribute(720, "disabled");
                        __builder3.AddContent(721, workItem.ApproveRejectComment);
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(722, "\r\n");
                __builder.OpenElement(723, "div");
                __builder.AddAttribute(724, "class", "row lh-lg ml-0 mr-0 align-items-end mt-3");
                __builder.OpenElement(725, "div");
                __builder.AddAttribute(726, "class", "col-sm-8 bg-light-blue p-4");
                __builder.OpenElement(727, "div");
                __builder.AddAttribute(728, "class", "row");
                __builder.OpenElement(729, "div");
                __builder.AddAttribute(730, "class", "col-8");
                __builder.AddContent(731, localizer["subtotal"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(732, "\r\n");
                __builder.OpenElement(733, "div");
                __builder.AddAttribute(734, "class", "col-4 text-right");
                __builder.AddMarkupContent(735, "€");
                // Subtotal, Tax and Total are printed as stored after a literal €. The page does
                // no arithmetic of its own, so whether the three add up depends entirely on the
                // model.
                __builder.AddContent(736, getServiceSummaryModel.AdditionalWorkDetails.Subtotal);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(737, "\r\n");
                __builder.OpenElement(738, "div");
                __builder.AddAttribute(739, "class", "row");
                __builder.OpenElement(740, "div");
                __builder.AddAttribute(741, "class", "col-8");
                __builder.AddContent(742, localizer["Plusvat"]);
                __builder.AddContent(743, " (");
                // TaxPercentage sits between literal brackets inside the label, so a value of 19
                // renders "(19%)" after the localized Plusvat text.
                __builder.AddContent(744, getServiceSummaryModel.AdditionalWorkDetails.TaxPercentage);
                __builder.AddContent(745, "%)");
                __builder.CloseElement();
                __builder.AddMarkupContent(746, "\r\n");
                __builder.OpenElement(747, "div");
                __builder.AddAttribute(748, "class", "col-4 text-right");
                __builder.AddMarkupContent(749, "€");
                __builder.AddContent(750, getServiceSummaryModel.AdditionalWorkDetails.Tax);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(751, "\r\n");
                __builder.OpenElement(752, "div");
                __builder.AddAttribute(753, "class", "row");
                __builder.OpenElement(754, "div");
                __builder.AddAttribute(755, "class", "col-8 fw-bold");
                __builder.AddContent(756, localizer["total"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(757, "\r\n");
                __builder.OpenElement(758, "div");
                __builder.AddAttribute(759, "class", "col-4 text-right");
                __builder.AddMarkupContent(760, "€");
                __builder.AddContent(761, getServiceSummaryModel.AdditionalWorkDetails.Total);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // An empty col-sm-4 column sits beside the totals block to fill the remainder of
                // the row.
                __builder.AddMarkupContent(762, "\r\n<div class=\"col-sm-4 pt-3 pb-3 text-right\"></div>");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Booked services with approval
            __builder.OpenElement(763, "div");
            // The booked-services card has no count guard, unlike the additional-work cards above.
            // It renders on every pass once PageProcessing is false, even when the booked-service
            // list is empty.
            __builder.AddAttribute(764, "class", "card");
            __builder.OpenElement(765, "div");
            __builder.AddAttribute(766, "class", "card-body shadow");
            __builder.OpenElement(767, "div");
            __builder.AddAttribute(768, "class", "row");
            __builder.OpenElement(769, "div");
            __builder.AddAttribute(770, "class", "col-12 ");
            __builder.OpenElement(771, "h4");
            __builder.AddContent(772, localizer["servicesbooked"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(773, "\r\n");
            __builder.OpenElement(774, "p");
            __builder.AddAttribute(775, "class", "mb-4");
            __builder.AddContent(776, localizer["servicesselectedincurrentbooking"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(777, "\r\n");
            __builder.OpenComponent<TelerikGrid<ServicesDetails>>(778);
            // Data is read with ?. so the grid receives null when getServiceSummaryModel or its
            // ServiceDetails is missing.
            __builder.AddAttribute(779, "Data", getServiceSummaryModel?.ServiceDetails?.BookingServiceDetails);
            __builder.AddAttribute(780, "PageSize", ConstantVariables.PageSize);
            __builder.AddAttribute(781, "Pageable", true);
            __builder.AddAttribute(782, "Class", " ");
            __builder.AddAttribute(783, "Sortable", false);
            __builder.AddAttribute(784, "Resizable", true);
            __builder.AddAttribute(785, "GridColumns", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<GridColumn>(786);
                __builder2.AddAttribute(787, "Title", localizer["servicetype"].Value);
                __builder2.AddAttribute(788, "Field", "ServiceName");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(789, "\r\n");
                __builder2.OpenComponent<GridColumn>(790);
                __builder2.AddAttribute(791, "Title", localizer["price"].Value);
                __builder2.AddAttribute(792, "Field", "Price");
                __builder2.AddAttribute(793, "Filterable", false);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(794, "\r\n");
                __builder2.OpenComponent<GridColumn>(795);
                __builder2.AddAttribute(796, "Title", locCommon["action"].Value);
                __builder2.AddAttribute(797, "Width", "250px");
                __builder2.AddAttribute(798, "Field", "BookingId");
                __builder2.AddAttribute(799, "Filterable", false);
                __builder2.AddAttribute(800, "Template", (RenderFragment<object>)(context =>
                {
                    // The action cell is rendered by a new ServiceActionTemplate for each call.
                    // The template is given this page and the row context, and its Render delegate
                    // becomes the cell content.
                    var template = new ServiceActionTemplate();
                    template.Page = this;
                    template.Context = context;
                    return template.Render;
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(821, "\r\n");
                __builder2.OpenComponent<GridColumn>(822);
                __builder2.AddAttribute(823, "Title", localizer["reason"].Value);
                __builder2.AddAttribute(824, "Filterable", false);
                __builder2.AddAttribute(825, "Template", (RenderFragment<object>)(context => __builder3 =>
                {
                    var model = context as ServicesDetails;
                    // The reason cell renders nothing when DisableApproveRejectButton is set.
                    // Otherwise it shows an editable TelerikTextArea bound to ApproveRejectComment
                    // when ApproveRejectEnable is true, or a disabled textarea with the same text
                    // when it is false.
                    if (!model.DisableApproveRejectButton)
                    {
                        if (model.ApproveRejectEnable)
                        {
                            __builder3.OpenComponent<TelerikTextArea>(826);
                            __builder3.AddAttribute(827, "Placeholder", localizer["reason"].Value);
                            __builder3.AddAttribute(828, "Value", model.ApproveRejectComment);
                            __builder3.AddAttribute(829, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.ApproveRejectComment = value));
                            __builder3.AddAttribute(830, "ValueExpression", (Expression<Func<string>>)(() => model.ApproveRejectComment));
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            __builder3.OpenElement(831, "textarea");
                            __builder3.AddAttribute(832, "class", "form-control w-100");
                            __builder3.AddAttribute(833, "disabled");
                            __builder3.AddContent(834, model.ApproveRejectComment);
                            __builder3.CloseElement();
                        }
                    }
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(835, "\r\n");
            __builder.OpenElement(836, "div");
            __builder.AddAttribute(837, "class", "row lh-lg ml-0 mr-0  align-items-end mt-3");
            // The totals block appears only when IsServiceApprovalPending is exactly false. Null
            // from a missing model hides it just as true does, because a lifted null == false
            // comparison is false.
            if (getServiceSummaryModel?.ServiceDetails?.IsServiceApprovalPending == false)
            {
                __builder.OpenElement(838, "div");
                __builder.AddAttribute(839, "class", "col-xxl-5 col-md-9 col-sm-12 bg-light-blue p-4");
                __builder.OpenElement(840, "div");
                __builder.AddAttribute(841, "class", "row");
                __builder.OpenElement(842, "div");
                __builder.AddAttribute(843, "class", "col-8");
                __builder.AddContent(844, localizer["subtotal"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(845, "\r\n");
                __builder.OpenElement(846, "div");
                __builder.AddAttribute(847, "class", "col-4 text-right");
                __builder.AddMarkupContent(848, "€");
                // Subtotal is printed as stored after a literal €. A null value leaves only the
                // symbol.
                __builder.AddContent(849, getServiceSummaryModel?.ServiceDetails?.Subtotal);
                __builder.CloseElement();
                __builder.CloseElement();
                // DiscountEnabled is a string flag. Only values that lower-case to "true", such as
                // "True" or "TRUE", show the discount row; "1" or "yes" do not. The same test
                // gates the discount rows in the FSL service block and in the sidebar.
                if (DiscountEnabled.ToLower() == "true")
                {
                    __builder.OpenElement(850, "div");
                    __builder.AddAttribute(851, "class", "row");
                    __builder.OpenElement(852, "div");
                    __builder.AddAttribute(853, "class", "col-8");
                    __builder.AddContent(854, localizer["discount"]);
                    __builder.AddContent(855, "  ");
                    __builder.OpenElement(856, "small");
                    __builder.OpenElement(857, "em");
                    __builder.AddContent(858, locCommon["on-booked-service"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(859, "\r\n");
                    __builder.OpenElement(860, "div");
                    __builder.AddAttribute(861, "class", "col-4 text-right");
                    // "(-)€" marks the amount as a deduction. Discount is shown as stored, so a
                    // stored negative value would print a second minus after the marker.
                    __builder.AddMarkupContent(862, "(-)€");
                    __builder.AddContent(863, getServiceSummaryModel?.ServiceDetails?.Discount);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.OpenElement(864, "div");
                __builder.AddAttribute(865, "class", "row");
                __builder.OpenElement(866, "div");
                __builder.AddAttribute(867, "class", "col-8");
                __builder.AddContent(868, localizer["Plusvat"]);
                __builder.AddContent(869, " (");
                __builder.AddContent(870, getServiceSummaryModel.ServiceDetails.TaxPercentage);
                __builder.AddContent(871, "%)");
                __builder.CloseElement();
                __builder.AddMarkupContent(872, "\r\n");
                __builder.OpenElement(873, "div");
                __builder.AddAttribute(874, "class", "col-4 text-right");
                __builder.AddMarkupContent(875, "€");
                __builder.AddContent(876, getServiceSummaryModel?.ServiceDetails?.Tax);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(877, "\r\n");
                __builder.OpenElement(878, "div");
                __builder.AddAttribute(879, "class", "row");
                __builder.OpenElement(880, "div");
                __builder.AddAttribute(881, "class", "col-8 fw-bold");
                __builder.AddContent(882, localizer["total"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(883, "\r\n");
                __builder.OpenElement(884, "div");
                __builder.AddAttribute(885, "class", "col-4 text-right");
                __builder.AddMarkupContent(886, "€");
                __builder.AddContent(887, getServiceSummaryModel?.ServiceDetails?.Total);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // The status test is an exact, case-sensitive ordinal comparison with "Awaiting
            // approval". The UVVDiscount note and the save button appear only when it matches and
            // IsServiceApprovalPending is also true.
            if (BookingModel?.StatusCode == "Awaiting approval")
            {
                if (getServiceSummaryModel?.ServiceDetails?.IsServiceApprovalPending == true)
                {
                    __builder.OpenElement(888, "div");
                    __builder.AddAttribute(889, "class", "col-sm-12 pt-3 pb-3");
                    __builder.AddContent(890, localizer["UVVDiscount"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(891, "\r\n");
                    __builder.OpenElement(892, "div");
                    __builder.AddAttribute(893, "class", "col-sm-12 pt-3 pb-3 text-right");
                    __builder.OpenElement(894, "button");
                    __builder.AddAttribute(895, "class", "btn btn-green");
                    __builder.AddAttribute(896, "href", "javascript:void(0)");
                    // Clicking save calls ApproveByService. Because the callback's receiver is
                    // this page, Blazor re-renders afterwards and picks up any changed approval
                    // state.
                    __builder.AddAttribute(897, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ApproveByService()));
                    __builder.AddContent(898, locCommon["save"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(899, "\r\n\r\n");

            // Leasing company approvals
            __builder.OpenElement(900, "div");
            // This section repeats the booking number and then shows up to three read-only grids
            // for FSL additional work, pending FSL work and FSL services. Every approval control
            // in it is disabled.
            __builder.AddAttribute(901, "class", "tab-pane fade");
            __builder.AddAttribute(902, "id", "leasing-approval-summary");
            __builder.AddAttribute(903, "role", "tabpanel");
            __builder.AddAttribute(904, "aria-labelledby", "leasing-summary-tab");
            __builder.OpenElement(905, "div");
            __builder.AddAttribute(906, "class", "card mb-3");
            __builder.OpenElement(907, "div");
            __builder.AddAttribute(908, "class", "card-body shadow-sm");
            __builder.OpenElement(909, "div");
            __builder.AddAttribute(910, "class", "row");
            __builder.OpenElement(911, "div");
            __builder.AddAttribute(912, "class", "col-xl-2 col-md-4 col-12");
            __builder.OpenElement(913, "label");
            __builder.AddContent(914, locCommon["bookingno"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(915, "\r\n");
            __builder.OpenElement(916, "div");
            __builder.AddAttribute(917, "class", "col-xl-3 col-md-6 col-8");
            __builder.OpenElement(918, "input");
            __builder.AddAttribute(919, "type", "text");
            __builder.AddAttribute(920, "disabled");
            __builder.AddAttribute(921, "class", "form-control");
            __builder.AddAttribute(922, "value", BookingModel?.BookingNo);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // The FSL additional-work card appears only when FSLAdditionalWorkDetails holds at
            // least one item; a null anywhere in the chain hides it.
            if (getServiceSummaryModel?.FSLAdditionalWorkDetails?.AdditionalWorkItemDetails?.Count > 0)
            {
                __builder.OpenElement(923, "div");
                __builder.AddAttribute(924, "class", "card mb-3");
                __builder.OpenElement(925, "div");
                __builder.AddAttribute(926, "class", "card-body shadow-sm");
                __builder.OpenElement(927, "div");
                __builder.AddAttribute(928, "class", "row");
                __builder.OpenElement(929, "div");
                __builder.AddAttribute(930, "class", "col-12");
                __builder.OpenElement(931, "h4");
                __builder.AddContent(932, localizer["leasingAdditionalwork"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(933, "\r\n");
                __builder.OpenComponent<TelerikGrid<AdditionalWorkItemDetails>>(934);
                __builder.AddAttribute(935, "Data", getServiceSummaryModel?.FSLAdditionalWorkDetails?.AdditionalWorkItemDetails);
                __builder.AddAttribute(936, "PageSize", ConstantVariables.PageSize);
                __builder.AddAttribute(937, "Pageable", true);
                __builder.AddAttribute(938, "Class", " table-responsive");
                __builder.AddAttribute(939, "Sortable", false);
                __builder.AddAttribute(940, "Resizable", true);
                __builder.AddAttribute(941, "GridColumns", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<GridColumn>(942);
                    __builder2.AddAttribute(943, "Title", localizer["servicetype"].Value);
                    __builder2.AddAttribute(944, "Field", "Service");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(945, "\r\n");
                    __builder2.OpenComponent<GridColumn>(946);
                    __builder2.AddAttribute(947, "Title", localizer["servicePriority"].Value);
                    __builder2.AddAttribute(948, "Field", "Priority");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(949, "\r\n");
                    __builder2.OpenComponent<GridColumn>(950);
                    __builder2.AddAttribute(951, "Title", localizer["serviceDescription"].Value);
                    __builder2.AddAttribute(952, "Field", "Description");
                    __builder2.CloseComponent();
                    // A Price column is added only when DisplayFSLPriceToManagerEnabled
                    // lower-cases (invariant culture) to "true". The same flag decides whether a
                    // subtotal block or an empty spacer follows the grid.
                    if (DisplayFSLPriceToManagerEnabled.ToLowerInvariant() == "true")
                    {
                        __builder2.OpenComponent<GridColumn>(953);
                        __builder2.AddAttribute(954, "Title", localizer["price"].Value);
                        __builder2.AddAttribute(955, "Field", "Price");
                        __builder2.CloseComponent();
                    }
                    __builder2.OpenComponent<GridColumn>(956);
                    __builder2.AddAttribute(957, "Title", locCommon["action"].Value);
                    __builder2.AddAttribute(958, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var model = context as AdditionalWorkItemDetails;
                        __builder3.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(959);
                        __builder3.AddAttribute(960, "Data", ServiceApprove);
                        __builder3.AddAttribute(961, "ValueField", "Key");
                        __builder3.AddAttribute(962, "TextField", "Value");
                        __builder3.AddAttribute(963, "LabelPosition", RadioGroupLabelPosition.Before);
                        __builder3.AddAttribute(964, "Layout", RadioGroupLayout.Vertical);
                        // Enabled set to false makes the radios display-only. ValueChanged is
                        // still wired, but a disabled group gives the user no way to change the
                        // value.
                        __builder3.AddAttribute(965, "Enabled", false);
                        __builder3.AddAttribute(966, "Value", model.IsApproved);
                        __builder3.AddAttribute(967, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                        __builder3.AddAttribute(968, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(969, "\r\n");
                    __builder2.OpenComponent<GridColumn>(970);
                    __builder2.AddAttribute(971, "Title", localizer["reason"].Value);
                    __builder2.AddAttribute(972, "Filterable", false);
                    __builder2.AddAttribute(973, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var workItem = context as AdditionalWorkItemDetails;
                        __builder3.OpenElement(974, "textarea");
                        __builder3.AddAttribute(975, "class", "form-control w-100");
                        __builder3.AddAttribute(976, "disabled");
                        __builder3.AddContent(977, workItem.ApproveRejectComment);
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(978, "\r\n");
                __builder.OpenElement(979, "div");
                __builder.AddAttribute(980, "class", "row lh-lg ml-0 mr-0 align-items-end mt-3");
                if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
                {
                    __builder.OpenElement(981, "div");
                    __builder.AddAttribute(982, "class", "col-sm-8 bg-light-blue p-4");
                    __builder.OpenElement(983, "div");
                    __builder.AddAttribute(984, "class", "row");
                    __builder.OpenElement(985, "div");
                    __builder.AddAttribute(986, "class", "col-8");
                    __builder.AddContent(987, localizer["subtotal"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(988, "\r\n");
                    __builder.OpenElement(989, "div");
                    __builder.AddAttribute(990, "class", "col-4 text-right");
                    __builder.AddMarkupContent(991, "€");
                    __builder.AddContent(992, getServiceSummaryModel == null ? null : getServiceSummaryModel.FSLAdditionalWorkDetails.Subtotal);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(993, "\r\n");
                    __builder.OpenElement(994, "div");
                    __builder.AddAttribute(995, "class", "row");
                    __builder.OpenElement(996, "div");
                    __builder.AddAttribute(997, "class", "col-8");
                    __builder.AddContent(998, localizer["Plusvat"]);
                    __builder.AddContent(999, " (");
                    __builder.AddContent(1000, getServiceSummaryModel?.FSLAdditionalWorkDetails?.TaxPercentage);
                    __builder.AddContent(1001, "%)");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1002, "\r\n");
                    __builder.OpenElement(1003, "div");
                    __builder.AddAttribute(1004, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1005, "€");
                    __builder.AddContent(1006, getServiceSummaryModel?.FSLAdditionalWorkDetails?.Tax);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1007, "\r\n");
                    __builder.OpenElement(1008, "div");
                    __builder.AddAttribute(1009, "class", "row");
                    __builder.OpenElement(1010, "div");
                    __builder.AddAttribute(1011, "class", "col-8 fw-bold");
                    __builder.AddContent(1012, localizer["Serviceincludingvat"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1013, "\r\n");
                    __builder.OpenElement(1014, "div");
                    __builder.AddAttribute(1015, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1016, "€");
                    __builder.AddContent(1017, getServiceSummaryModel?.FSLAdditionalWorkDetails?.Total);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    // The empty col-sm-8 keeps the row's layout unchanged when FSL prices are
                    // hidden.
                    __builder.AddMarkupContent(1018, "<div class=\"col-sm-8\"></div>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // The pending FSL card follows the same structure as the card above but reads
            // FSLPendingAdditionalWorkDetails, and it appears only for a non-empty list.
            if (getServiceSummaryModel?.FSLPendingAdditionalWorkDetails?.AdditionalWorkItemDetails?.Count > 0)
            {
                __builder.OpenElement(1019, "div");
                __builder.AddAttribute(1020, "class", "card mb-3");
                __builder.OpenElement(1021, "div");
                __builder.AddAttribute(1022, "class", "card-body shadow-sm");
                __builder.OpenElement(1023, "div");
                __builder.AddAttribute(1024, "class", "row");
                __builder.OpenElement(1025, "div");
                __builder.AddAttribute(1026, "class", "col-12");
                __builder.OpenElement(1027, "h4");
                __builder.AddContent(1028, localizer["leasingAdditionalwork"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(1029, "\r\n");
                __builder.OpenComponent<TelerikGrid<AdditionalWorkItemDetails>>(1030);
                __builder.AddAttribute(1031, "Data", getServiceSummaryModel.FSLPendingAdditionalWorkDetails.AdditionalWorkItemDetails);
                __builder.AddAttribute(1032, "PageSize", ConstantVariables.PageSize);
                __builder.AddAttribute(1033, "Pageable", true);
                __builder.AddAttribute(1034, "Class", "table-responsive");
                __builder.AddAttribute(1035, "Sortable", false);
                __builder.AddAttribute(1036, "Resizable", true);
                __builder.AddAttribute(1037, "GridColumns", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<GridColumn>(1038);
                    __builder2.AddAttribute(1039, "Title", localizer["servicetype"].Value);
                    __builder2.AddAttribute(1040, "Field", "Service");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(1041, "\r\n");
                    __builder2.OpenComponent<GridColumn>(1042);
                    __builder2.AddAttribute(1043, "Title", localizer["servicePriority"].Value);
                    __builder2.AddAttribute(1044, "Field", "Priority");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(1045, "\r\n");
                    __builder2.OpenComponent<GridColumn>(1046);
                    __builder2.AddAttribute(1047, "Title", localizer["serviceDescription"].Value);
                    __builder2.AddAttribute(1048, "Field", "Description");
                    __builder2.CloseComponent();
                    if (DisplayFSLPriceToManagerEnabled.ToLowerInvariant() == "true")
                    {
                        __builder2.OpenComponent<GridColumn>(1049);
                        __builder2.AddAttribute(1050, "Title", localizer["price"].Value);
                        __builder2.AddAttribute(1051, "Field", "Price");
                        __builder2.CloseComponent();
                    }
                    __builder2.OpenComponent<GridColumn>(1052);
                    __builder2.AddAttribute(1053, "Title", locCommon["action"].Value);
                    __builder2.AddAttribute(1054, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var model = context as AdditionalWorkItemDetails;
                        __builder3.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(1055);
                        __builder3.AddAttribute(1056, "Data", ServiceApprove);
                        __builder3.AddAttribute(1057, "ValueField", "Key");
                        __builder3.AddAttribute(1058, "TextField", "Value");
                        __builder3.AddAttribute(1059, "LabelPosition", RadioGroupLabelPosition.Before);
                        __builder3.AddAttribute(1060, "Layout", RadioGroupLayout.Vertical);
                        __builder3.AddAttribute(1061, "Enabled", false);
                        __builder3.AddAttribute(1062, "Value", model.IsApproved);
                        __builder3.AddAttribute(1063, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                        __builder3.AddAttribute(1064, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                        __builder3.CloseComponent();
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(1065, "\r\n");
                    __builder2.OpenComponent<GridColumn>(1066);
                    __builder2.AddAttribute(1067, "Title", localizer["reason"].Value);
                    __builder2.AddAttribute(1068, "Filterable", false);
                    __builder2.AddAttribute(1069, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var workItem = context as AdditionalWorkItemDetails;
                        __builder3.OpenElement(1070, "textarea");
                        __builder3.AddAttribute(1071, "class", "form-control w-100");
                        __builder3.AddAttribute(1072, "disabled");
                        __builder3.AddContent(1073, workItem.ApproveRejectComment);
                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(1074, "\r\n");
                __builder.OpenElement(1075, "div");
                __builder.AddAttribute(1076, "class", "row lh-lg ml-0 mr-0 align-items-end mt-3");
                if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
                {
                    __builder.OpenElement(1077, "div");
                    __builder.AddAttribute(1078, "class", "col-sm-8 bg-light-blue p-4 ");
                    __builder.OpenElement(1079, "div");
                    __builder.AddAttribute(1080, "class", "row");
                    __builder.OpenElement(1081, "div");
                    __builder.AddAttribute(1082, "class", "col-8");
                    __builder.AddContent(1083, localizer["subtotal"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1084, "\r\n");
                    __builder.OpenElement(1085, "div");
                    __builder.AddAttribute(1086, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1087, "€");
                    __builder.AddContent(1088, getServiceSummaryModel?.FSLPendingAdditionalWorkDetails?.Subtotal);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1089, "\r\n");
                    __builder.OpenElement(1090, "div");
                    __builder.AddAttribute(1091, "class", "row");
                    __builder.OpenElement(1092, "div");
                    __builder.AddAttribute(1093, "class", "col-8");
                    __builder.AddContent(1094, localizer["Plusvat"]);
                    __builder.AddContent(1095, " (");
                    __builder.AddContent(1096, getServiceSummaryModel?.FSLPendingAdditionalWorkDetails?.TaxPercentage);
                    __builder.AddContent(1097, "%)");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1098, "\r\n");
                    __builder.OpenElement(1099, "div");
                    __builder.AddAttribute(1100, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1101, "€");
                    __builder.AddContent(1102, getServiceSummaryModel?.FSLPendingAdditionalWorkDetails?.Tax);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1103, "\r\n");
                    __builder.OpenElement(1104, "div");
                    __builder.AddAttribute(1105, "class", "row");
                    __builder.OpenElement(1106, "div");
                    __builder.AddAttribute(1107, "class", "col-8 fw-bold");
                    __builder.AddContent(1108, localizer["total"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1109, "\r\n");
                    __builder.OpenElement(1110, "div");
                    __builder.AddAttribute(1111, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1112, "€");
                    __builder.AddContent(1113, getServiceSummaryModel?.FSLPendingAdditionalWorkDetails?.Total);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.AddMarkupContent(1114, "<div class=\"col-sm-8\"></div>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // The FSL services card appears only for a non-empty
            // FSLServiceDetails.BookingServiceDetails list.
            if (getServiceSummaryModel?.FSLServiceDetails?.BookingServiceDetails?.Count > 0)
            {
                __builder.OpenElement(1115, "div");
                __builder.AddAttribute(1116, "class", "card mb-3");
                __builder.OpenElement(1117, "div");
                __builder.AddAttribute(1118, "class", "card");
                __builder.OpenElement(1119, "div");
                __builder.AddAttribute(1120, "class", "card-body shadow");
                __builder.OpenElement(1121, "div");
                __builder.AddAttribute(1122, "class", "row");
                __builder.OpenElement(1123, "div");
                __builder.AddAttribute(1124, "class", "col-12");
                __builder.OpenElement(1125, "h4");
                __builder.AddContent(1126, localizer["titleOfLeasingCompany"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(1127, "\r\n");
                // Its Field strings "ServiceName" and "Price" are matched against ServicesDetails
                // at run time, the same way as the booked-services grid.
                __builder.OpenComponent<TelerikGrid<ServicesDetails>>(1128);
                __builder.AddAttribute(1129, "Data", getServiceSummaryModel?.FSLServiceDetails?.BookingServiceDetails);
                __builder.AddAttribute(1130, "PageSize", ConstantVariables.PageSize);
                __builder.AddAttribute(1131, "Pageable", true);
                __builder.AddAttribute(1132, "Class", "table-responsive");
                __builder.AddAttribute(1133, "Sortable", false);
                __builder.AddAttribute(1134, "Resizable", true);
                __builder.AddAttribute(1135, "GridColumns", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent<GridColumn>(1136);
                    __builder2.AddAttribute(1137, "Title", localizer["servicetype"].Value);
                    __builder2.AddAttribute(1138, "Field", "ServiceName");
                    __builder2.CloseComponent();
                    if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
                    {
                        __builder2.OpenComponent<GridColumn>(1139);
                        __builder2.AddAttribute(1140, "Title", localizer["price"].Value);
                        __builder2.AddAttribute(1141, "Field", "Price");
                        __builder2.AddAttribute(1142, "Filterable", false);
                        __builder2.CloseComponent();
                    }
                    __builder2.OpenComponent<GridColumn>(1143);
                    __builder2.AddAttribute(1144, "Title", locCommon["action"].Value);
                    __builder2.AddAttribute(1145, "Field", "BookingId");
                    __builder2.AddAttribute(1146, "Filterable", false);
                    __builder2.AddAttribute(1147, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        // The action radio and, in the next column, the reason textarea render
                        // only for rows without DisableApproveRejectButton; other rows leave both
                        // cells empty.
                        var model = context as ServicesDetails;
                        if (!model.DisableApproveRejectButton)
                        {
                            __builder3.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(1148);
                            __builder3.AddAttribute(1149, "Data", ServiceApprove);
                            __builder3.AddAttribute(1150, "ValueField", "Key");
                            __builder3.AddAttribute(1151, "TextField", "Value");
                            __builder3.AddAttribute(1152, "LabelPosition", RadioGroupLabelPosition.Before);
                            __builder3.AddAttribute(1153, "Layout", RadioGroupLayout.Vertical);
                            __builder3.AddAttribute(1154, "Enabled", false);
                            __builder3.AddAttribute(1155, "Value", model.IsApproved);
                            __builder3.AddAttribute(1156, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                            __builder3.AddAttribute(1157, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                            __builder3.CloseComponent();
                        }
                    }));
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(1158, "\r\n");
                    __builder2.OpenComponent<GridColumn>(1159);
                    __builder2.AddAttribute(1160, "Title", localizer["reason"].Value);
                    __builder2.AddAttribute(1161, "Filterable", false);
                    __builder2.AddAttribute(1162, "Template", (RenderFragment<object>)(context => __builder3 =>
                    {
                        var service = context as ServicesDetails;
                        if (!service.DisableApproveRejectButton)
                        {
                            __builder3.OpenElement(1163, "textarea");
                            __builder3.AddAttribute(1164, "class", "form-control w-100");
                            __builder3.AddAttribute(1165, "disabled");
                            __builder3.AddContent(1166, service.ApproveRejectComment);
                            __builder3.CloseElement();
                        }
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
                __builder.AddMarkupContent(1167, "\r\n");
                __builder.OpenElement(1168, "div");
                __builder.AddAttribute(1169, "class", "row lh-lg ml-0 mr-0  align-items-end");
                if (DisplayFSLPriceToManagerEnabled?.ToLowerInvariant() == "true")
                {
                    __builder.OpenElement(1170, "div");
                    __builder.AddAttribute(1171, "class", "col-lg-5 col-md-5 col-sm-12 bg-light-blue p-4");
                    __builder.OpenElement(1172, "div");
                    __builder.AddAttribute(1173, "class", "row");
                    __builder.OpenElement(1174, "div");
                    __builder.AddAttribute(1175, "class", "col-8");
                    __builder.AddContent(1176, localizer["subtotal"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1177, "\r\n");
                    __builder.OpenElement(1178, "div");
                    __builder.AddAttribute(1179, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1180, "€");
                    __builder.AddContent(1181, getServiceSummaryModel?.FSLServiceDetails?.Subtotal);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    // This discount row is nested inside the price check, so it shows only when
                    // both DisplayFSLPriceToManagerEnabled and DiscountEnabled read as "true".
                    if (DiscountEnabled.ToLower() == "true")
                    {
                        __builder.OpenElement(1182, "div");
                        __builder.AddAttribute(1183, "class", "row");
                        __builder.OpenElement(1184, "div");
                        __builder.AddAttribute(1185, "class", "col-8");
                        __builder.AddContent(1186, localizer["discount"]);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(1187, "\r\n");
                        __builder.OpenElement(1188, "div");
                        __builder.AddAttribute(1189, "class", "col-4 text-right");
                        __builder.AddMarkupContent(1190, "(-)€");
                        __builder.AddContent(1191, getServiceSummaryModel?.FSLServiceDetails?.Discount);
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.OpenElement(1192, "div");
                    __builder.AddAttribute(1193, "class", "row");
                    __builder.OpenElement(1194, "div");
                    __builder.AddAttribute(1195, "class", "col-8");
                    __builder.AddContent(1196, localizer["Plusvat"]);
                    __builder.AddContent(1197, " (");
                    __builder.AddContent(1198, getServiceSummaryModel?.FSLServiceDetails?.TaxPercentage);
                    __builder.AddContent(1199, "%)");
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1200, "\r\n");
                    __builder.OpenElement(1201, "div");
                    __builder.AddAttribute(1202, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1203, "€");
                    __builder.AddContent(1204, getServiceSummaryModel?.FSLServiceDetails?.Tax);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1205, "\r\n");
                    __builder.OpenElement(1206, "div");
                    __builder.AddAttribute(1207, "class", "row");
                    __builder.OpenElement(1208, "div");
                    __builder.AddAttribute(1209, "class", "col-8 fw-bold");
                    __builder.AddContent(1210, localizer["total"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(1211, "\r\n");
                    __builder.OpenElement(1212, "div");
                    __builder.AddAttribute(1213, "class", "col-4 text-right");
                    __builder.AddMarkupContent(1214, "€");
                    __builder.AddContent(1215, getServiceSummaryModel?.FSLServiceDetails?.Total);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    __builder.AddMarkupContent(1216, "<div class=\"col-lg-5 col-md-5 col-sm-12\"></div>");
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1217, "\r\n\r\n");

            // Service plan tab
            __builder.OpenElement(1218, "div");
            // The service-plan pane hosts BookingServiceOperations with only BookingId. Its pane
            // classes are fixed, so it becomes visible only after its tab is clicked.
            __builder.AddAttribute(1219, "class", "tab-pane fade");
            __builder.AddAttribute(1220, "id", "jobwork-summary");
            __builder.AddAttribute(1221, "role", "tabpanel");
            __builder.AddAttribute(1222, "aria-labelledby", "jobwork-tab");
            __builder.OpenComponent<BookingServiceOperations>(1223);
            __builder.AddAttribute(1224, "BookingId", BookingId);
            __builder.CloseComponent();
            __builder.CloseElement();
            // These closes end, in order, the tab-content container, the new-tabing wrapper and
            // the main column.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1225, "\r\n");

            // Booking amount sidebar
            __builder.OpenElement(1226, "div");
            // The sidebar lists amounts from BookingModel.CompanyCalculationDetails, which are
            // displayed but never computed here. Its column shares backgroundChange with the main
            // column.
            __builder.AddAttribute(1227, "class", "col-xxl-3 col-lg-3 col-md-12 pt-lg-5 mt-lg-5 mt-0  " + backgroundChange);
            __builder.OpenElement(1228, "div");
            __builder.AddAttribute(1229, "class", "card shadowxlsm lh-lg fw-normal mb-4 mt-md-0");
            __builder.OpenElement(1230, "div");
            __builder.AddAttribute(1231, "class", "card-header");
            __builder.OpenElement(1232, "h6");
            __builder.AddAttribute(1233, "class", "fw-bold");
            __builder.AddContent(1234, localizer["bookingamount"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1235, "\r\n");
            __builder.OpenElement(1236, "div");
            __builder.AddAttribute(1237, "class", "card-body ");
            __builder.OpenElement(1238, "div");
            __builder.AddAttribute(1239, "class", "row");
            __builder.OpenElement(1240, "div");
            __builder.AddAttribute(1241, "class", "col-8");
            __builder.AddContent(1242, localizer["servicesbooked"]);
            __builder.AddContent(1243, " ");
            __builder.AddContent(1244, locCommon["excl-VAT"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(1245, "\r\n");
            __builder.OpenElement(1246, "div");
            __builder.AddAttribute(1247, "class", "col-4 text-right pl-0");
            __builder.AddMarkupContent(1248, "\r\n€");
            // Each amount row is a label, a literal € and the value. A null
            // CompanyCalculationDetails prints just "€" in every row rather than failing.
            __builder.AddContent(1249, BookingModel?.CompanyCalculationDetails?.ServiceAmount);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1250, "\r\n");
            __builder.OpenElement(1251, "div");
            __builder.AddAttribute(1252, "class", "row");
            __builder.OpenElement(1253, "div");
            __builder.AddAttribute(1254, "class", "col-8");
            __builder.AddContent(1255, localizer["additionalwork"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(1256, "\r\n");
            __builder.OpenElement(1257, "div");
            __builder.AddAttribute(1258, "class", "col-4 text-right pl-0");
            __builder.AddMarkupContent(1259, "\r\n€");
            __builder.AddContent(1260, BookingModel?.CompanyCalculationDetails?.AdditionalWorkAmount);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1261, "\r\n");
            __builder.OpenElement(1262, "div");
            __builder.AddAttribute(1263, "class", "row");
            __builder.OpenElement(1264, "div");
            __builder.AddAttribute(1265, "class", "col-8");
            __builder.AddContent(1266, localizer["subtotal"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(1267, "\r\n");
            __builder.OpenElement(1268, "div");
            __builder.AddAttribute(1269, "class", "col-4 text-right pl-0");
            __builder.AddMarkupContent(1270, "\r\n€");
            __builder.AddContent(1271, BookingModel?.CompanyCalculationDetails?.ServiceAndAdditionalWorkAmount);
            __builder.CloseElement();
            __builder.CloseElement();
            // With DiscountEnabled, two rows are added: the discount and the net total
            // (ServiceAddiionalWorkDiscountExcTaxAmount, spelled as the property is). Without it,
            // the list goes straight from subtotal to VAT. The total row shows
            // TotalAmountIncludingTaxAndDiscount in both cases.
            if (DiscountEnabled.ToLower() == "true")
            {
                __builder.OpenElement(1272, "div");
                __builder.AddAttribute(1273, "class", "row");
                __builder.OpenElement(1274, "div");
                __builder.AddAttribute(1275, "class", "col-8");
                __builder.AddContent(1276, localizer["discount"]);
                __builder.AddContent(1277, "  ");
                __builder.OpenElement(1278, "small");
                __builder.OpenElement(1279, "em");
                __builder.AddContent(1280, locCommon["on-booked-service"]);
                __builder.CloseElement();
                __builder.CloseElement();
                // "(-)" is emitted after the em inside the label column, so the minus marker sits
                // beside the label text, not beside the amount.
                __builder.AddMarkupContent(1281, "(-)\r\n");
                __builder.CloseElement();
                __builder.AddMarkupContent(1282, "\r\n");
                __builder.OpenElement(1283, "div");
                __builder.AddAttribute(1284, "class", "col-4 text-right pl-0");
                __builder.AddMarkupContent(1285, "\r\n€");
                __builder.AddContent(1286, BookingModel?.CompanyCalculationDetails?.DiscountAmount);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(1287, "\r\n");
                __builder.OpenElement(1288, "div");
                __builder.AddAttribute(1289, "class", "row");
                __builder.OpenElement(1290, "div");
                __builder.AddAttribute(1291, "class", "col-8");
                __builder.AddContent(1292, localizer["totalnet"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(1293, "\r\n");
                __builder.OpenElement(1294, "div");
                __builder.AddAttribute(1295, "class", "col-4 text-right pl-0");
                __builder.AddMarkupContent(1296, "\r\n€");
                __builder.AddContent(1297, BookingModel?.CompanyCalculationDetails?.ServiceAddiionalWorkDiscountExcTaxAmount);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.OpenElement(1298, "div");
            __builder.AddAttribute(1299, "class", "row");
            __builder.OpenElement(1300, "div");
            __builder.AddAttribute(1301, "class", "col-8");
            __builder.AddContent(1302, localizer["Plusvat"]);
            __builder.AddContent(1303, " (");
            __builder.AddContent(1304, BookingModel?.CompanyCalculationDetails?.TaxPercentage);
            // Markup closes the bracket after the tax percentage, so 19 renders "(19%)" after the
            // localized Plusvat text.
            __builder.AddMarkupContent(1305, "%)\r\n");
            __builder.CloseElement();
            __builder.AddMarkupContent(1306, "\r\n");
            __builder.OpenElement(1307, "div");
            __builder.AddAttribute(1308, "class", "col-4 text-right pl-0");
            __builder.AddMarkupContent(1309, "\r\n€");
            __builder.AddContent(1310, BookingModel?.CompanyCalculationDetails?.TotalTaxAmount);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1311, "\r\n");
            __builder.OpenElement(1312, "div");
            __builder.AddAttribute(1313, "class", "row mb-3");
            __builder.OpenElement(1314, "div");
            __builder.AddAttribute(1315, "class", "col-8");
            __builder.OpenElement(1316, "b");
            __builder.AddContent(1317, localizer["total"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1318, "\r\n");
            __builder.OpenElement(1319, "div");
            __builder.AddAttribute(1320, "class", "col-4 text-right pl-0");
            __builder.OpenElement(1321, "b");
            __builder.AddMarkupContent(1322, "€");
            // The total is the only amount wrapped in bold, matching its bold label.
            __builder.AddContent(1323, BookingModel?.CompanyCalculationDetails?.TotalAmountIncludingTaxAndDiscount);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1324, "\r\n\r\n");

            // Booking tracking
            __builder.OpenElement(1325, "div");
            __builder.AddAttribute(1326, "class", "row");
            __builder.OpenElement(1327, "div");
            __builder.AddAttribute(1328, "class", "col-xl-12 col-lg-12 col-sm-6");
            __builder.OpenElement(1329, "div");
            __builder.AddAttribute(1330, "class", "card shadow-sm border-0 mb-4 mb-sm-0");
            __builder.OpenElement(1331, "div");
            __builder.AddAttribute(1332, "class", "card-header");
            __builder.OpenElement(1333, "h6");
            __builder.AddAttribute(1334, "class", "d-flex");
            __builder.AddContent(1335, localizer["trackBooking"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(1336, "\r\n");
            __builder.OpenElement(1337, "div");
            __builder.AddAttribute(1338, "class", "tracking-id p-3 pt-2 ");
            __builder.OpenElement(1339, "div");
            __builder.AddAttribute(1340, "class", "mt-4 font-15");
            // The tracker shows one disabled checkbox per entry of bookingStatusModels, in list
            // order. A box is checked when IsSelected is true; null or false leave it unchecked.
            foreach (var status in bookingStatusModels)
            {
                __builder.OpenElement(1341, "div");
                __builder.AddAttribute(1342, "class", "form-check form-check-inline order-track");
                __builder.OpenElement(1343, "label");
                __builder.AddAttribute(1344, "class", "form-check-label align-content-center");
                if (status.IsSelected == true)
                {
                    // Checked and unchecked inputs are separate markup blocks with their own
                    // sequence numbers. When IsSelected flips, the diff replaces the input instead
                    // of patching its checked state.
                    __builder.AddMarkupContent(1345, "<input class=\"form-check-input mr-4\" type=\"checkbox\" disabled checked>");
                }
                else
                {
                    __builder.AddMarkupContent(1346, "<input class=\"form-check-input mr-4\" type=\"checkbox\" disabled>");
                }
                // The status label is encoded text placed after the checkbox inside the same label
                // element, so clicking the text targets the disabled box.
                __builder.AddContent(1347, status.Status);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
        // This close ends the content row opened before the PageProcessing check, so it runs in
        // both the loading branch and the full branch.
        __builder.CloseElement();
        __builder.AddMarkupContent(1348, "\r\n\r\n\r\n");

        // Image preview modal
        __builder.OpenElement(1349, "div");
        // The image modal renders in every state, outside the PageProcessing check. Its image
        // shows whatever ViewImageUrl holds at the latest render. Opening and closing are left to
        // Bootstrap through the exampleModal id.
        __builder.AddAttribute(1350, "class", "modal fade");
        __builder.AddAttribute(1351, "id", "exampleModal");
        __builder.AddAttribute(1352, "tabindex", "3");
        __builder.AddAttribute(1353, "aria-labelledby", "exampleModalLabel");
        __builder.AddAttribute(1354, "aria-hidden", "true");
        __builder.OpenElement(1355, "div");
        __builder.AddAttribute(1356, "class", "modal-dialog modal-md modal-dialog-centered w-auto");
        __builder.OpenElement(1357, "div");
        __builder.AddAttribute(1358, "class", "modal-content text-center w-auto m-auto");
        // The header's close button is static markup. data-bs-dismiss="modal" lets Bootstrap hide
        // the dialog without any Blazor handler.
        __builder.AddMarkupContent(1359, "<div class=\"modal-header border-0\"><button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\" aria-label=\"close\"></button></div>\r\n");
        __builder.OpenElement(1360, "div");
        __builder.AddAttribute(1361, "class", "modal-body text-center");
        __builder.OpenElement(1362, "img");
        __builder.AddAttribute(1363, "src", ViewImageUrl);
        __builder.AddAttribute(1364, "class", "img-fluid");
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.AddMarkupContent(1365, "\r\n");
        __builder.OpenElement(1366, "div");
        __builder.AddAttribute(1367, "class", "modal-footer text-center justify-content-center");
        // The footer caption is the single localized imageCaption text, the same for whichever
        // image is shown.
        __builder.AddContent(1368, localizer["imageCaption"]);
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
        __builder.CloseElement();
    }
}
