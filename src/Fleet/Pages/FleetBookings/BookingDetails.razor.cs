/*
 * Builds the booking detail page by hand with RenderTreeBuilder. It renders a breadcrumb header,
 * then either a loading indicator or a two-column body, followed by an image modal and a Telerik
 * window for editing wheel collection. The left column holds three Bootstrap tab panes: booking
 * overview, service summary with approval grids, and service plan. The right column holds the
 * price breakdown and status tracking. Most displayed data comes from ViewModel.BookingModel,
 * ViewModel.getServiceSummaryModel and flags inherited from BookingDetailsBase, which switch each
 * card between read, loading and edit views. Each Render helper owns a fixed block of sequence
 * numbers, and the caller resumes just past it, so numbers rise through the tree and stay stable
 * for Blazor's diff.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Pages.Component;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using static Fleet.Constants.CommonProperty.ConstantVariables;
using Action = System.Action;


namespace Fleet.Pages.FleetBookings;

[Route("/booking-details/{BookingId}/{BookingType}")]
[Route("/booking-details/{BookingId}/")]
[Authorize]
public partial class BookingDetails : BookingDetailsBase
{
    /// <summary>
    /// Every frame gets a sequence number tied to its place in the code, not to runtime order.
    /// Blazor's diff matches frames by these numbers, so they must be unique within a parent and
    /// stable between renders. Helper methods take fixed blocks, for example RenderHeader uses 17
    /// to 55, and this method resumes at 56. New frames in a helper need unused numbers inside or
    /// after its block.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The tooltip attaches by CSS selector to every element with id hover-tooltip, which here
        // are the edit and delete icon buttons of the tire-hotel card; it shows their title text
        // on hover.
        builder.OpenComponent<TelerikTooltip>(0);
        builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
        builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
        builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\n");

        // The notification component and the delete-confirm dialog sit in one wrapper div outside
        // the PageProcessing branch, so both exist even while the page body shows its loading
        // indicator.
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "notification-parent");
        builder.OpenComponent<TelerikNotification>(7);
        builder.AddAttribute(8, "Class", "demo-notification");
        builder.AddAttribute(9, "HorizontalPosition", NotificationHorizontalPosition.Right);
        builder.AddAttribute(10, "VerticalPosition", NotificationVerticalPosition.Bottom);
        // The capture hands the rendered TelerikNotification instance to the view model, so code
        // outside this render method can raise notifications through it; the reference is only set
        // once this tree has rendered.
        builder.AddComponentReferenceCapture(11, value => ViewModel.NotificationComponent = (TelerikNotification)value);
        builder.CloseComponent();
        builder.AddMarkupContent(12, "\n");
        // The dialog's visibility is driven by IsDeleteConfirmDialogVisible, and the user's choice
        // comes back as a bool into UserResponse; the EventCallback re-renders this component
        // after the handler runs.
        builder.OpenComponent<DeleteConfirm>(13);
        builder.AddAttribute(14, "UserResponse", EventCallback.Factory.Create<bool>(this, UserResponse));
        builder.AddAttribute(15, "Visible", IsDeleteConfirmDialogVisible);
        builder.CloseComponent();
        builder.CloseElement();
        builder.AddMarkupContent(16, "\n");

        // RenderHeader consumes sequence numbers 17 to 55, which is why the next frame here uses
        // 56.
        RenderHeader(builder);
        builder.AddMarkupContent(56, "\n");

        builder.OpenElement(57, "div");
        builder.AddAttribute(58, "class", "row pr-2 pl-1 pt-3 pb-4");
        // While PageProcessing is true only the Loading component is rendered inside the row, so
        // none of the tabs, cards or amount panels are built and none of their data is read.
        if (PageProcessing)
        {
            builder.OpenComponent<Loading>(59);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(60, "div");
            // backgroundChange is appended verbatim to the class list, so whatever class name the
            // base class puts there changes the styling of both columns at once.
            builder.AddAttribute(61, "class", "col-xl-9 col-xl-9 col-md-12 mb-2 mb-lg-0 relative " + backgroundChange);
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "new-tabing");
            // RenderTabs uses 64 to 108; the tab content container continues at 109.
            RenderTabs(builder);
            builder.AddMarkupContent(109, "\n");
            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "tab-content");
            builder.AddAttribute(112, "id", "myTabContent");

            builder.OpenElement(113, "div");
            // BookingInfo is appended to "tab-pane fade ", so the base class decides which extra
            // classes this pane starts with; switching panes afterwards is done in the browser by
            // Bootstrap.
            builder.AddAttribute(114, "class", "tab-pane fade " + BookingInfo);
            builder.AddAttribute(115, "id", "booking-overview");
            builder.AddAttribute(116, "role", "tabpanel");
            builder.AddAttribute(117, "aria-labelledby", "booking-tab");
            // Each card helper below owns its own block: downloads 118 to 161, booking and vehicle
            // 163 to 265, slots 267 to 492, services 494 to 571.
            RenderDownloads(builder);
            builder.AddMarkupContent(162, "\n");
            RenderBookingAndVehicle(builder);
            builder.AddMarkupContent(266, "\n");
            RenderSlots(builder);
            builder.AddMarkupContent(493, "\n");
            RenderServices(builder);
            builder.AddMarkupContent(572, "\n");
            // The authorised-user panel receives the whole booking model, with both IsNWC and
            // Dynamic switched off for this page.
            builder.OpenComponent<AuthorizedUserDetails>(573);
            builder.AddAttribute(574, "BookingResponceModel", ViewModel.BookingModel);
            builder.AddAttribute(575, "IsNWC", false);
            builder.AddAttribute(576, "Dynamic", false);
            builder.CloseComponent();
            builder.AddMarkupContent(577, "\n");
            // Wheel collection uses 578 to 787 and vehicle photographs 793 to 849; the child
            // components placed between them take single sequence slots.
            RenderWheelCollection(builder);
            builder.AddMarkupContent(788, "\n");
            builder.OpenElement(789, "div");
            // The replacement-mobility and service-document components get only the booking id,
            // apart from the tire protocol path below, so they load their own data.
            builder.OpenComponent<ReplacementMobility>(790);
            builder.AddAttribute(791, "BookingId", BookingId);
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(792, "\n");
            RenderVehiclePhotographs(builder);
            builder.AddMarkupContent(850, "\n");
            builder.OpenElement(851, "div");
            builder.OpenComponent<ServiceDocumentList>(852);
            builder.AddAttribute(853, "BookingId", BookingId);
            // Null-conditional access means a missing view model or booking model passes null
            // rather than throwing here.
            builder.AddAttribute(854, "TireProtocolDocumentPath", ViewModel?.BookingModel?.TireProtocolDocumentPath);
            builder.CloseComponent();
            builder.CloseElement();
            // This close ends the booking overview pane; the service summary and service plan
            // panes that follow are its siblings inside tab-content.
            builder.CloseElement();
            builder.AddMarkupContent(855, "\n");

            // RenderServiceSummary builds the second tab pane with sequence numbers 856 to 1197.
            RenderServiceSummary(builder);
            builder.AddMarkupContent(1198, "\n");

            // The service plan pane has no extra state class, so unlike the other two panes its
            // starting classes never come from the base class.
            builder.OpenElement(1199, "div");
            builder.AddAttribute(1200, "class", "tab-pane fade");
            builder.AddAttribute(1201, "id", "jobwork-summary");
            builder.AddAttribute(1202, "role", "tabpanel");
            builder.AddAttribute(1203, "aria-labelledby", "jobwork-tab");
            builder.OpenComponent<BookingServiceOperations>(1204);
            builder.AddAttribute(1205, "BookingId", BookingId);
            builder.CloseComponent();
            builder.CloseElement();
            // These three closes end tab-content, the new-tabing wrapper and the left column, in
            // that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1206, "\n");

            builder.OpenElement(1207, "div");
            // Right column: RenderBookingAmount uses 1209 to 1304 and RenderTracking 1306 to 1331.
            builder.AddAttribute(1208, "class", "col-xl-3 col-xl-3 col-md-12 pt-0 pt-xl-5 mt-xl-5 mt-0 " + backgroundChange);
            RenderBookingAmount(builder);
            builder.AddMarkupContent(1305, "\n");
            RenderTracking(builder);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(1332, "\n");

        // The image modal is rendered outside the PageProcessing branch and is hidden by
        // Bootstrap's modal classes until something opens it.
        builder.OpenElement(1333, "div");
        builder.AddAttribute(1334, "class", "modal fade");
        builder.AddAttribute(1335, "id", "exampleModal");
        builder.AddAttribute(1336, "tabindex", "3");
        builder.AddAttribute(1337, "aria-labelledby", "exampleModalLabel");
        builder.AddAttribute(1338, "aria-hidden", "true");
        builder.OpenElement(1339, "div");
        builder.AddAttribute(1340, "class", "modal-dialog modal-md modal-dialog-centered w-auto");
        builder.OpenElement(1341, "div");
        builder.AddAttribute(1342, "class", "modal-content text-center w-auto m-auto");
        builder.AddMarkupContent(1343, "<div class=\"modal-header border-0\"><button type=\"button\" class=\"btn-close\" data-bs-dismiss=\"modal\" aria-label=\"close\"></button></div>\n");
        builder.OpenElement(1344, "div");
        builder.AddAttribute(1345, "class", "modal-body text-center");
        builder.OpenElement(1346, "img");
        // The modal shows whatever URL ViewImageUrl holds at render time; changing that field and
        // re-rendering swaps the picture.
        builder.AddAttribute(1347, "src", ViewImageUrl);
        builder.AddAttribute(1348, "class", "img-fluid");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1349, "\n");
        builder.OpenElement(1350, "div");
        builder.AddAttribute(1351, "class", "modal-footer text-center justify-content-center");
        builder.AddContent(1352, localizer["imageCaption"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1353, "\n");

        // The wheel collection window is a Telerik window whose visibility follows popupVisible;
        // it is not draggable and gets its body from RenderWheelPopupContent.
        builder.OpenComponent<TelerikWindow>(1354);
        builder.AddAttribute(1355, "Class", "demo-window min-w-800");
        builder.AddAttribute(1356, "Draggable", false);
        builder.AddAttribute(1357, "Visible", popupVisible);
        // The title is an inline RenderFragment, so its sequence numbers are local to the
        // fragment, though they still continue the page's numbering.
        builder.AddAttribute(1358, "WindowTitle", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenElement(1359, "strong");
            titleBuilder.AddContent(1360, localizer["Wheelcollectiondetails"]);
            titleBuilder.CloseElement();
        }));
        // Casting the method group to RenderFragment lets the window call RenderWheelPopupContent
        // with its own builder each time it renders its content.
        builder.AddAttribute(1361, "WindowContent", (RenderFragment)RenderWheelPopupContent);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the breadcrumb and title bar, using sequence numbers 17 to 55. Both the breadcrumb
    /// link and the Close button point to /bookings.
    /// </summary>
    private void RenderHeader(RenderTreeBuilder builder)
    {
        builder.OpenElement(17, "section");
        builder.AddAttribute(18, "class", "pb-2");
        builder.OpenElement(19, "div");
        // The name-only overload adds a boolean attribute, so this div renders with a bare class
        // attribute and no value.
        builder.AddAttribute(20, "class");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "heading_top_section");
        builder.OpenElement(23, "nav");
        // The inline CSS variable tells Bootstrap's breadcrumb styles to use '>' as the divider
        // between items.
        builder.AddAttribute(24, "style", "--bs-breadcrumb-divider:'>';");
        builder.AddAttribute(25, "aria-label", "breadcrumb");
        builder.OpenElement(26, "ol");
        builder.AddAttribute(27, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
        builder.OpenElement(28, "li");
        builder.AddAttribute(29, "class", "breadcrumb-item");
        builder.OpenElement(30, "a");
        builder.AddAttribute(31, "href", "/bookings");
        builder.AddContent(32, localizer["fleetbooking"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(33, "\n");
        builder.OpenElement(34, "li");
        builder.AddAttribute(35, "class", "breadcrumb-item active");
        builder.AddAttribute(36, "aria-current", "page");
        builder.AddContent(37, localizer["bookingdetails"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(38, "\n");
        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "row pt-2 align-items-center");
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "col-sm-7");
        builder.OpenElement(43, "div");
        builder.AddAttribute(44, "class", "heading");
        builder.OpenElement(45, "h3");
        builder.AddAttribute(46, "class", "fw-bold mb-0");
        // The back-arrow link is raw markup placed before the localized heading text inside the
        // same h3.
        builder.AddMarkupContent(47, "<a href=\"/bookings\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a>");
        builder.AddContent(48, localizer["bookingdetails"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(49, "\n");
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "col-sm-5 text-sm-right");
        builder.OpenElement(52, "a");
        builder.AddAttribute(53, "href", "/bookings");
        builder.AddAttribute(54, "class", "btn btn-border");
        builder.AddContent(55, locCommon["close"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the three tab buttons with sequence numbers 64 to 108. Switching is done in the
    /// browser by Bootstrap through data-bs-toggle and data-bs-target, so no C# handler runs when a
    /// tab is clicked.
    /// </summary>
    private void RenderTabs(RenderTreeBuilder builder)
    {
        builder.OpenElement(64, "ul");
        builder.AddAttribute(65, "class", "nav nav-tabs");
        builder.AddAttribute(66, "id", "myTab");
        builder.AddAttribute(67, "role", "tablist");
        builder.OpenElement(68, "li");
        builder.AddAttribute(69, "class", "nav-item");
        builder.AddAttribute(70, "role", "presentation");
        builder.OpenElement(71, "button");
        // BookingInfoTab is appended to nav-link, so the base class can give the first tab an
        // extra class to match the BookingInfo state of its pane.
        builder.AddAttribute(72, "class", "nav-link " + BookingInfoTab);
        builder.AddAttribute(73, "id", "booking-tab");
        builder.AddAttribute(74, "data-bs-toggle", "tab");
        builder.AddAttribute(75, "data-bs-target", "#booking-overview");
        builder.AddAttribute(76, "type", "button");
        builder.AddAttribute(77, "role", "tab");
        builder.AddAttribute(78, "aria-controls", "booking-overview");
        builder.AddAttribute(79, "aria-selected", "true");
        builder.AddContent(80, localizer["bookinginfo"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(81, "\n");
        builder.OpenElement(82, "li");
        builder.AddAttribute(83, "class", "nav-item");
        builder.AddAttribute(84, "role", "presentation");
        builder.OpenElement(85, "button");
        // BookingSummaryTab plays the same role for the service summary tab, and its
        // data-bs-target must keep matching the approval-summary id used in RenderServiceSummary.
        builder.AddAttribute(86, "class", "nav-link " + BookingSummaryTab);
        builder.AddAttribute(87, "id", "summary-tab");
        builder.AddAttribute(88, "data-bs-toggle", "tab");
        builder.AddAttribute(89, "data-bs-target", "#approval-summary");
        builder.AddAttribute(90, "type", "button");
        builder.AddAttribute(91, "role", "tab");
        builder.AddAttribute(92, "aria-controls", "approval-summary");
        builder.AddAttribute(93, "aria-selected", "false");
        builder.AddContent(94, localizer["servicesummary"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(95, "\n");
        builder.OpenElement(96, "li");
        builder.AddAttribute(97, "class", "nav-item");
        builder.AddAttribute(98, "role", "presentation");
        builder.OpenElement(99, "button");
        // The service plan tab has a fixed class and targets #jobwork-summary, the pane built
        // directly in BuildRenderTree.
        builder.AddAttribute(100, "class", "nav-link");
        builder.AddAttribute(101, "id", "jobwork-tab");
        builder.AddAttribute(102, "data-bs-toggle", "tab");
        builder.AddAttribute(103, "data-bs-target", "#jobwork-summary");
        builder.AddAttribute(104, "type", "button");
        builder.AddAttribute(105, "role", "tab");
        builder.AddAttribute(106, "aria-controls", "jobwork-summary");
        builder.AddAttribute(107, "aria-selected", "false");
        builder.AddContent(108, locCommon["ServicePlan"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the card of optional download links with sequence numbers 118 to 161. Each link
    /// appears only when its URL is present, and each is followed by a line break.
    /// </summary>
    private void RenderDownloads(RenderTreeBuilder builder)
    {
        builder.OpenElement(118, "div");
        builder.AddAttribute(119, "class", "card shadow mb-2 pb-3");
        builder.OpenElement(120, "div");
        builder.AddAttribute(121, "class", "row");
        builder.OpenElement(122, "div");
        builder.AddAttribute(123, "class", "col-sm-12 d-flex align-items-center justify-content-end");
        builder.OpenElement(124, "div");
        builder.AddAttribute(125, "class", "download-menu mb-2");
        builder.AddMarkupContent(126, "<i class=\"bx bx-menu \"></i>\n");
        builder.OpenElement(127, "div");
        builder.AddAttribute(128, "class", "download_buttons");
        // The tire protocol link needs a non-empty path; null or an empty string leaves it out.
        if (!string.IsNullOrEmpty(ViewModel.BookingModel.TireProtocolDocumentPath))
        {
            builder.OpenElement(129, "a");
            builder.AddAttribute(130, "href", ViewModel?.BookingModel?.TireProtocolDocumentPath);
            builder.AddAttribute(131, "title", (string)localizer["downloadTierProtocol"]);
            builder.AddAttribute(132, "target", "_blank");
            builder.AddAttribute(133, "class", "cursor-pointer d-inline-flex");
            // The name-only overload renders a bare download attribute, asking the browser to save
            // the linked file instead of navigating to it.
            builder.AddAttribute(134, "download");
            builder.AddMarkupContent(135, "<i class='bx bx-download pr-1 pt-2'></i>");
            builder.OpenElement(136, "span");
            builder.AddAttribute(137, "class", "font-14 line-height-normal");
            builder.AddContent(138, localizer["downloadTierProtocol"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(139, "\n<br>");
        }
        // The invoice link checks only for null, so an empty but non-null invoice URL still
        // produces a link.
        if (ViewModel?.BookingModel?.CompanyInvoiceUrl != null)
        {
            builder.OpenElement(140, "a");
            builder.AddAttribute(141, "href", ViewModel?.BookingModel?.CompanyInvoiceUrl);
            builder.AddAttribute(142, "title", (string)localizer["downloadserviceinvoice"]);
            builder.AddAttribute(143, "target", "_blank");
            builder.AddAttribute(144, "class", "cursor-pointer d-inline-flex");
            builder.AddAttribute(145, "download");
            builder.AddMarkupContent(146, "<i class='bx bx-download pr-1'></i>");
            builder.OpenElement(147, "span");
            builder.AddAttribute(148, "class", "font-14 line-height-normal");
            builder.AddContent(149, localizer["downloadserviceinvoice"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(150, "\n<br>");
        }
        // The uvvProtocolDocumentPath link uses the same non-empty test as the tire protocol link.
        if (!string.IsNullOrEmpty(ViewModel.BookingModel.uvvProtocolDocumentPath))
        {
            builder.OpenElement(151, "a");
            builder.AddAttribute(152, "href", ViewModel?.BookingModel?.uvvProtocolDocumentPath);
            builder.AddAttribute(153, "title", (string)localizer["downloadUVVProtocol"]);
            builder.AddAttribute(154, "target", "_blank");
            builder.AddAttribute(155, "class", "cursor-pointer d-inline-flex");
            builder.AddAttribute(156, "download");
            builder.AddMarkupContent(157, "<i class='bx bx-download pr-1 pt-2'></i>");
            builder.OpenElement(158, "span");
            builder.AddAttribute(159, "class", "font-14 line-height-normal");
            builder.AddContent(160, localizer["downloadUVVProtocol"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(161, "\n<br>");
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the booking and vehicle card with sequence numbers 163 to 265. Its header buttons
    /// and the ERP field depend on IsChangeAllowedForManager and overviewEdit, and
    /// bookingDetailLoader swaps the whole body for a small spinner.
    /// </summary>
    private void RenderBookingAndVehicle(RenderTreeBuilder builder)
    {
        builder.OpenElement(163, "div");
        builder.AddAttribute(164, "class", "card");
        builder.OpenElement(165, "div");
        builder.AddAttribute(166, "class", "row card-header");
        builder.OpenElement(167, "div");
        builder.AddAttribute(168, "class", "col-sm-6");
        builder.AddContent(169, localizer["bookingandvehicle"]);
        builder.CloseElement();
        builder.AddMarkupContent(170, "\n");
        builder.OpenElement(171, "div");
        builder.AddAttribute(172, "class", "col-sm-6 text-right");
        // Without IsChangeAllowedForManager no buttons render, so the card stays read-only
        // regardless of overviewEdit.
        if (ViewModel.BookingModel.IsChangeAllowedForManager)
        {
            // When overviewEdit is true the card is in read mode and offers Change. When it is
            // false it offers Confirm and Close, and the ERP order field becomes a text box.
            if (overviewEdit)
            {
                builder.OpenElement(173, "a");
                // The handlers live in the base class. EventCallback with this as receiver
                // re-renders the page after each one, so flipping overviewEdit there is enough to
                // swap the buttons.
                builder.AddAttribute(174, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onOverivewChange));
                builder.AddAttribute(175, "class", "btn btn-default");
                builder.AddContent(176, localizer["change"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(177, "a");
                builder.AddAttribute(178, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onOverivewSave));
                builder.AddAttribute(179, "class", "btn btn-green");
                builder.AddContent(180, localizer["confirm"]);
                builder.CloseElement();
                builder.AddMarkupContent(181, "\n");
                builder.OpenElement(182, "a");
                builder.AddAttribute(183, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onOverivewClose));
                builder.AddAttribute(184, "class", "btn btn-border");
                builder.AddContent(185, locCommon["close"]);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(186, "\n");
        builder.OpenElement(187, "div");
        builder.AddAttribute(188, "class", "card-body shadow-sm relative min-height-card");
        // While bookingDetailLoader is true the body shows only SmallLoading, so none of the
        // booking fields below are read.
        if (bookingDetailLoader)
        {
            builder.OpenComponent<SmallLoading>(189);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(190, "div");
            builder.AddAttribute(191, "class", "row mb-3");
            builder.OpenElement(192, "div");
            builder.AddAttribute(193, "class", "col-xl-3 col-lg-3 col-md-6 col-sm-6 col-12 mb-3");
            builder.OpenElement(194, "label");
            builder.AddContent(195, locCommon["bookingno"]);
            builder.CloseElement();
            builder.AddMarkupContent(196, "\n");
            builder.OpenElement(197, "p");
            builder.AddContent(198, ViewModel.BookingModel.BookingNo);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(199, "\n");

            builder.OpenElement(200, "div");
            builder.AddAttribute(201, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
            builder.OpenElement(202, "label");
            builder.AddContent(203, localizer["bookingdate"]);
            builder.CloseElement();
            builder.AddMarkupContent(204, "\n");
            builder.OpenElement(205, "p");
            // DateTime.MinValue is treated as unset: the paragraph stays empty rather than showing
            // the minimum date. For example, a default-constructed date renders nothing.
            if (ViewModel.BookingModel?.BookingDate != null && ViewModel.BookingModel.BookingDate != DateTime.MinValue)
            {
                // The stored date is UTC and is converted to local time as a long string without
                // the year before the localized "o'clock" suffix is appended.
                builder.AddContent(206, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutYear(ViewModel.BookingModel.BookingDate));
                builder.AddContent(207, " " + locCommon["oclock"]);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(208, "\n");

            builder.OpenElement(209, "div");
            builder.AddAttribute(210, "class", "col-xl-3 col-lg-3 col-md-12 col-sm-6 mb-3");
            builder.OpenElement(211, "label");
            builder.AddContent(212, localizer["employeename"]);
            builder.CloseElement();
            builder.AddMarkupContent(213, "\n");
            builder.OpenElement(214, "p");
            builder.AddContent(215, ViewModel.BookingModel.EmployeeName);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(216, "\n");

            builder.OpenElement(217, "div");
            builder.AddAttribute(218, "class", "col-xl-3 col-lg-3 col-md-12 col-sm-6 mb-3");
            builder.OpenElement(219, "label");
            builder.AddContent(220, localizer["carnumber"]);
            builder.CloseElement();
            builder.AddMarkupContent(221, "\n");
            builder.OpenElement(222, "p");
            builder.AddContent(223, ViewModel.BookingModel.LicensePlateNumber);
            builder.AddContent(224, " \u00A0 ");
            builder.OpenElement(225, "a");
            // The vehicle link builds its path from CompanyVehicleId, so a booking with id 42
            // links to /vehicledetailstab/42/vehicles-tab.
            builder.AddAttribute(226, "href", $"/vehicledetailstab/{ViewModel.BookingModel.CompanyVehicleId}/vehicles-tab");
            builder.AddMarkupContent(227, "<i class=\"ri-share-box-line\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(228, "\n");

            builder.OpenElement(229, "div");
            builder.AddAttribute(230, "class", "col-xl-3 col-lg-3 col-md-12 col-sm-6 mb-3");
            builder.OpenElement(231, "label");
            builder.AddContent(232, localizer["mileage"]);
            builder.CloseElement();
            builder.AddMarkupContent(233, "\n");
            builder.OpenElement(234, "p");
            // The cast to object selects the AddContent overload that formats any value, here the
            // mileage number.
            builder.AddContent(235, (object)ViewModel.BookingModel.MileageSelectedForBooking);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(236, "\n");

            builder.OpenElement(237, "div");
            builder.AddAttribute(238, "class", "col-xl-3 col-lg-3 col-md-12 col-sm-6 mb-3");
            builder.OpenElement(239, "label");
            builder.AddContent(240, localizer["erpOrderNumber"]);
            builder.CloseElement();
            builder.AddMarkupContent(241, "\n");
            builder.OpenElement(242, "p");
            // In read mode the stored ERPOrderId is printed. In edit mode the text box edits the
            // separate ERPOrderNumber field, so typed text stays out of the booking model until
            // the save handler copies it.
            if (overviewEdit)
            {
                builder.AddContent(243, ViewModel.BookingModel.ERPOrderId);
            }
            else
            {
                builder.OpenComponent<TelerikTextBox>(244);
                builder.AddAttribute(245, "Placeholder", (string)localizer["erpOrderNumber"]);
                builder.AddAttribute(246, "Value", ERPOrderNumber);
                // Value, ValueChanged and ValueExpression together are what @bind-Value expands
                // to. ValueChanged writes the typed text back, and ValueExpression identifies the
                // bound field for validation.
                builder.AddAttribute(247, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ERPOrderNumber = value));
                builder.AddAttribute(248, "ValueExpression", (Expression<Func<string>>)(() => ERPOrderNumber));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(249, "\n");

            builder.OpenElement(250, "div");
            builder.AddAttribute(251, "class", "col-xl-3 col-lg-3 col-md-12 col-sm-6 mb-3");
            builder.OpenElement(252, "label");
            builder.AddContent(253, localizer["ModifiedBy"]);
            builder.CloseElement();
            builder.AddMarkupContent(254, "\n");
            builder.OpenElement(255, "p");
            builder.AddContent(256, ViewModel.BookingModel.ModifiedByName);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(257, "\n");

            builder.OpenElement(258, "div");
            builder.AddAttribute(259, "class", "col-xl-3 col-lg-3 col-md-6 col-6 mb-3");
            builder.OpenElement(260, "label");
            builder.AddContent(261, localizer["ModifiedOn"]);
            builder.CloseElement();
            builder.AddMarkupContent(262, "\n");
            builder.OpenElement(263, "p");
            // Same MinValue rule as the booking date: an unset modified date leaves the paragraph
            // blank.
            if (ViewModel.BookingModel?.ModifiedDate != null && ViewModel.BookingModel.ModifiedDate != DateTime.MinValue)
            {
                builder.AddContent(264, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutYear(ViewModel.BookingModel.ModifiedDate));
                builder.AddContent(265, " " + locCommon["oclock"]);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the slots card with sequence numbers 267 to 492. The body has four states, checked
    /// in order: read view when timeSlots is true, spinner while loadingSlotsAddress, slot and
    /// address editor while updateAddress, and otherwise the CreateBookingAddress form.
    /// </summary>
    private void RenderSlots(RenderTreeBuilder builder)
    {
        builder.OpenElement(267, "div");
        builder.AddAttribute(268, "class", "card mt-4");
        builder.OpenElement(269, "div");
        builder.AddAttribute(270, "class", "row card-header");
        builder.OpenElement(271, "div");
        builder.AddAttribute(272, "class", "col-sm-6");
        builder.AddContent(273, localizer["slots"]);
        builder.CloseElement();
        builder.AddMarkupContent(274, "\n");
        builder.OpenElement(275, "div");
        builder.AddAttribute(276, "class", "col-sm-6 text-right");
        // Header buttons need both manager permission and updateAddress. They therefore disappear
        // while the create-address form is showing, since that state requires updateAddress to be
        // false.
        if (ViewModel.BookingModel.IsChangeAllowedForManager && updateAddress)
        {
            if (timeSlots)
            {
                builder.OpenElement(277, "a");
                builder.AddAttribute(278, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onTimeSlotChange));
                builder.AddAttribute(279, "class", "btn btn-default");
                builder.AddContent(280, localizer["change"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(281, "a");
                builder.AddAttribute(282, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onTimeSlotSave));
                builder.AddAttribute(283, "class", "btn btn-green");
                builder.AddContent(284, localizer["confirm"]);
                builder.CloseElement();
                builder.AddMarkupContent(285, "\n");
                builder.OpenElement(286, "a");
                builder.AddAttribute(287, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onTimeSlotClose));
                builder.AddAttribute(288, "class", "btn btn-border");
                builder.AddContent(289, locCommon["close"]);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(290, "\n");
        builder.OpenElement(291, "div");
        builder.AddAttribute(292, "class", "card-body shadow-sm relative min-height-card");
        // timeSlots true is the read view; it wins over the loading and update flags because it is
        // tested first.
        if (timeSlots)
        {
            builder.OpenElement(293, "div");
            builder.AddAttribute(294, "class", "row mb-3");
            builder.OpenElement(295, "div");
            builder.AddAttribute(296, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 mb-3");
            builder.OpenElement(297, "label");
            builder.AddContent(298, localizer["pickupslot"]);
            builder.CloseElement();
            builder.AddMarkupContent(299, "\n");
            builder.OpenElement(300, "p");
            // Pickup date and time are kept separately: the UTC date is converted to a local date
            // string, and the time slot string is printed after a comma and non-breaking space.
            builder.AddContent(301, ConvertToDatetime.ConvertUtcToLocalDateInString(ViewModel?.BookingModel?.PickupDate));
            builder.AddContent(302, ", \u00A0 ");
            builder.AddContent(303, ViewModel?.BookingModel?.PickupTime);
            builder.AddContent(304, " ");
            builder.AddContent(305, locCommon["oclock"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(306, "\n");

            builder.OpenElement(307, "div");
            builder.AddAttribute(308, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 mb-3");
            builder.OpenElement(309, "label");
            builder.AddContent(310, localizer["deliveryslot"]);
            builder.CloseElement();
            builder.AddMarkupContent(311, "\n");
            builder.OpenElement(312, "p");
            builder.AddContent(313, ConvertToDatetime.ConvertUtcToLocalDateInString(ViewModel?.BookingModel?.DropOffDate));
            builder.AddContent(314, ", \u00A0");
            builder.AddContent(315, ViewModel?.BookingModel?.DropOffTime);
            builder.AddContent(316, " ");
            builder.AddContent(317, locCommon["oclock"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(318, "\n");

            builder.OpenElement(319, "div");
            builder.AddAttribute(320, "class", "row mb-3");
            builder.OpenElement(321, "div");
            builder.AddAttribute(322, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 mb-3");
            builder.OpenElement(323, "label");
            builder.AddContent(324, localizer["pickupaddress"]);
            builder.CloseElement();
            builder.AddMarkupContent(325, "\n");
            builder.OpenElement(326, "p");
            builder.AddContent(327, ViewModel.BookingModel?.PickupAddress?.Street);
            builder.AddContent(328, " ");
            builder.AddContent(329, ViewModel.BookingModel?.PickupAddress?.House);
            builder.AddMarkupContent(330, " <br>\n");
            builder.AddContent(331, ViewModel.BookingModel?.PickupAddress?.PostCode);
            builder.AddContent(332, " ");
            builder.AddContent(333, ViewModel.BookingModel?.PickupAddress?.City);
            // Additional directions appear on a new line with a bold label only when the address
            // has a non-empty value; null and empty both skip them.
            if (!string.IsNullOrEmpty(ViewModel?.BookingModel?.PickupAddress?.AdditionalDirections))
            {
                builder.AddMarkupContent(334, "<br>");
                builder.OpenElement(335, "b");
                builder.AddContent(336, localizer["direction"]);
                builder.AddContent(337, ": ");
                builder.CloseElement();
                builder.AddContent(338, ViewModel?.BookingModel?.PickupAddress?.AdditionalDirections);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(339, "\n");

            builder.OpenElement(340, "div");
            builder.AddAttribute(341, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 mb-3");
            builder.OpenElement(342, "label");
            builder.AddContent(343, localizer["deliveryaddress"]);
            builder.CloseElement();
            builder.AddMarkupContent(344, "\n");
            builder.OpenElement(345, "p");
            builder.AddContent(346, ViewModel.BookingModel?.DropAddress?.Street);
            builder.AddContent(347, " ");
            builder.AddContent(348, ViewModel.BookingModel?.DropAddress?.House);
            builder.AddMarkupContent(349, "<br>\n");
            builder.AddContent(350, ViewModel.BookingModel?.DropAddress?.PostCode);
            builder.AddContent(351, " ");
            builder.AddContent(352, ViewModel.BookingModel?.DropAddress?.City);
            if (!string.IsNullOrEmpty(ViewModel?.BookingModel?.DropAddress?.AdditionalDirections))
            {
                builder.AddMarkupContent(353, "<br>");
                builder.OpenElement(354, "b");
                builder.AddContent(355, localizer["direction"]);
                builder.AddContent(356, ": ");
                builder.CloseElement();
                builder.AddContent(357, ViewModel?.BookingModel?.DropAddress?.AdditionalDirections);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (loadingSlotsAddress)
        {
            builder.OpenComponent<SmallLoading>(358);
            builder.CloseComponent();
        }
        else if (updateAddress)
        {
            builder.OpenElement(359, "div");
            builder.AddAttribute(360, "class", "row mb-5");
            builder.OpenElement(361, "div");
            builder.AddAttribute(362, "class", "col-md-5 col-6");
            builder.OpenElement(363, "label");
            builder.AddContent(364, localizer["pickupslot"]);
            builder.CloseElement();
            builder.AddMarkupContent(365, "<br>\n");
            builder.OpenElement(366, "div");
            builder.AddAttribute(367, "class", "d-sm-flex");
            builder.OpenComponent<TelerikDatePicker<DateTime?>>(368);
            builder.AddAttribute(369, "Class", "form-control");
            builder.AddAttribute(370, "Format", "dd-MM-yyyy");
            // Min is yesterday's date and time at render time; for example, rendered at 10:00, the
            // earliest selectable point is 10:00 the previous day.
            builder.AddAttribute(371, "Min", DateTime.Now.AddDays(-1));
            builder.AddAttribute(372, "Value", ViewModel.BookingModel.PickupDate);
            builder.AddAttribute(373, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => ViewModel.BookingModel.PickupDate = value));
            builder.AddAttribute(374, "ValueExpression", (Expression<Func<DateTime?>>)(() => ViewModel.BookingModel.PickupDate));
            builder.CloseComponent();
            builder.AddMarkupContent(375, "\n");
            builder.OpenComponent<TelerikDropDownList<TimeSlotModel, string>>(376);
            builder.AddAttribute(377, "Class", "form-control date-time");
            builder.AddAttribute(378, "DefaultText", (string)locCommon["select"]);
            // Pickup and delivery draw slots from different collections, so delivery options can
            // differ from pickup options. Both use the TimeSlot string as text and value.
            builder.AddAttribute(379, "Data", GetAllTimeSlotsCollection);
            builder.AddAttribute(380, "TextField", "TimeSlot");
            builder.AddAttribute(381, "ValueField", "TimeSlot");
            builder.AddAttribute(382, "Value", ViewModel.BookingModel.PickupTime);
            builder.AddAttribute(383, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.BookingModel.PickupTime = value));
            builder.AddAttribute(384, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.PickupTime));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(385, "\n");

            builder.OpenElement(386, "div");
            builder.AddAttribute(387, "class", "col-md-5 col-6");
            builder.OpenElement(388, "label");
            builder.AddContent(389, localizer["deliveryslot"]);
            builder.CloseElement();
            builder.AddMarkupContent(390, "<br>\n");
            builder.OpenElement(391, "div");
            builder.AddAttribute(392, "class", "d-sm-flex");
            builder.OpenComponent<TelerikDatePicker<DateTime?>>(393);
            builder.AddAttribute(394, "Class", "form-control");
            builder.AddAttribute(395, "Format", "dd-MM-yyyy");
            builder.AddAttribute(396, "Min", DateTime.Now.AddDays(-1));
            builder.AddAttribute(397, "Value", ViewModel.BookingModel.DropOffDate);
            builder.AddAttribute(398, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => ViewModel.BookingModel.DropOffDate = value));
            builder.AddAttribute(399, "ValueExpression", (Expression<Func<DateTime?>>)(() => ViewModel.BookingModel.DropOffDate));
            builder.CloseComponent();
            builder.AddMarkupContent(400, "\n");
            builder.OpenComponent<TelerikDropDownList<TimeSlotModel, string>>(401);
            builder.AddAttribute(402, "Class", "form-control date-time");
            builder.AddAttribute(403, "DefaultText", (string)locCommon["select"]);
            // GetAllTimeSlotsDelivery feeds the delivery drop-down, whose selected string goes
            // straight into DropOffTime.
            builder.AddAttribute(404, "Data", GetAllTimeSlotsDelivery);
            builder.AddAttribute(405, "TextField", "TimeSlot");
            builder.AddAttribute(406, "ValueField", "TimeSlot");
            builder.AddAttribute(407, "Value", ViewModel.BookingModel.DropOffTime);
            builder.AddAttribute(408, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.BookingModel.DropOffTime = value));
            builder.AddAttribute(409, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.DropOffTime));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(410, "\n");

            builder.OpenElement(411, "div");
            builder.AddAttribute(412, "class", "row mt-3");
            builder.OpenElement(413, "div");
            builder.AddAttribute(414, "class", "col-lg-7 col-sm-6 mb-3");
            builder.OpenElement(415, "div");
            builder.AddAttribute(416, "class", "card-header p-0 border-0");
            builder.OpenElement(417, "label");
            builder.AddContent(418, localizer["Collectionanddeliveryaddress"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(419, "\n");
            builder.OpenElement(420, "div");
            builder.AddAttribute(421, "class", "col-lg-5 col-sm-6 mb-4 mb-3 d-flex justify-content-start justify-content-sm-end");
            builder.OpenElement(422, "a");
            builder.AddAttribute(423, "class", "add-address cursor-pointer");
            // The add-new-address tile calls CallAddAddress in the base class, which presumably
            // switches the card to the create form; only the flag checks above are visible here.
            builder.AddAttribute(424, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CallAddAddress));
            builder.OpenElement(425, "div");
            builder.AddAttribute(426, "class", "w-100 add-new-address h-100");
            builder.AddMarkupContent(427, "<i class=\"bx bx-plus bx-xs\"></i>");
            builder.AddContent(428, localizer["addnewaddress"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // Each stored address renders as a card with its full text and pickup and delivery
            // default markers. An empty list renders only the add-address tile.
            foreach (BookingAddressModel address in addressesSortListModel)
            {
                builder.OpenElement(429, "div");
                builder.AddAttribute(430, "class", "col-md-12 col-sm-12 mb-4");
                builder.OpenElement(431, "div");
                builder.AddAttribute(432, "class", "form-check service-selected w-100 m-0 p-2 p-sm-3 shadow d-flex justify-content-start");
                builder.OpenElement(433, "div");
                builder.AddAttribute(434, "class", "row");
                builder.OpenElement(435, "div");
                builder.AddAttribute(436, "class", "col-xxl-10 col-xl-9 col-sm-10");
                builder.OpenElement(437, "div");
                builder.AddAttribute(438, "class", "row");
                builder.OpenElement(439, "div");
                builder.AddAttribute(440, "class", "col-xxl-8");
                builder.OpenElement(441, "span");
                builder.AddAttribute(442, "class", "car-name");
                builder.AddContent(443, address.Street);
                builder.AddContent(444, ", ");
                builder.AddContent(445, address.House);
                builder.AddContent(446, ", ");
                builder.AddContent(447, address.PostCode);
                builder.AddContent(448, " - ");
                builder.AddContent(449, address.City);
                builder.AddContent(450, ", ");
                builder.AddContent(451, address.Country);
                if (!string.IsNullOrEmpty(address.AdditionalDirections))
                {
                    builder.AddMarkupContent(452, "<br>\n");
                    builder.OpenElement(453, "b");
                    builder.AddContent(454, localizer["direction"]);
                    builder.AddContent(455, ": ");
                    builder.CloseElement();
                    builder.AddContent(456, address.AdditionalDirections);
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(457, "\n");
                builder.OpenElement(458, "div");
                builder.AddAttribute(459, "class", "col-xxl-4 pr-0");
                // The pickup marker always shows the localized "Collection" label; only the icon
                // changes between a green check for the default pickup address and a red cross
                // otherwise.
                if (address.IsPickUpDefault)
                {
                    builder.OpenElement(460, "span");
                    builder.AddAttribute(461, "class", "d-inline-flex");
                    builder.AddMarkupContent(462, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i>  ");
                    builder.AddContent(463, localizer["Collection"]);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(464, "span");
                    builder.AddAttribute(465, "class", "d-inline-flex");
                    builder.AddMarkupContent(466, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i>  ");
                    builder.AddContent(467, localizer["Collection"]);
                    builder.CloseElement();
                }
                // The delivery marker follows the same rule using IsDeliveryDefault.
                if (address.IsDeliveryDefault)
                {
                    builder.OpenElement(468, "span");
                    builder.AddAttribute(469, "class", "pl-3 d-inline-flex");
                    builder.AddMarkupContent(470, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> ");
                    builder.AddContent(471, localizer["delivery"]);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(472, "span");
                    builder.AddAttribute(473, "class", "pl-3 d-inline-flex");
                    builder.AddMarkupContent(474, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i>  ");
                    builder.AddContent(475, localizer["delivery"]);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(476, "\n");
                builder.OpenElement(477, "div");
                builder.AddAttribute(478, "class", "col-sm-2 text-right");
                builder.OpenElement(479, "ul");
                builder.AddAttribute(480, "class", "list-inline list-unstyled edit-list");
                builder.OpenElement(481, "li");
                builder.OpenElement(482, "a");
                builder.AddAttribute(483, "class", "btn btn-border");
                // foreach gives each iteration its own address variable, so each Edit button's
                // closure passes the Id of the card it sits on.
                builder.AddAttribute(484, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { Edit(address.Id); }));
                builder.AddContent(485, locCommon["edit"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        else
        {
            builder.OpenComponent<CreateBookingAddress>(486);
            builder.AddAttribute(487, "AspNetUserId", AspNetUserId);
            builder.AddAttribute(488, "BookingBy", BookingBy);
            builder.AddAttribute(489, "AddressId", AddressId);
            builder.AddAttribute(490, "BookingId", BookingId);
            builder.AddAttribute(491, "Close", EventCallback.Factory.Create(this, Close));
            // TotalAddress passes the current address count, for example 3 when three addresses
            // are listed. The component's Close callback hands control back to the base class's
            // Close handler.
            builder.AddAttribute(492, "TotalAddress", (int?)addressesSortListModel.Count());
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the services card with sequence numbers 494 to 571. The left column is either the
    /// booked-service list or a checkbox picker, and the right column always shows the service
    /// history unless serviceLoader is on.
    /// </summary>
    private void RenderServices(RenderTreeBuilder builder)
    {
        builder.OpenElement(494, "div");
        builder.AddAttribute(495, "class", "card mt-4");
        builder.OpenElement(496, "div");
        builder.AddAttribute(497, "class", "row card-header");
        builder.OpenElement(498, "div");
        builder.AddAttribute(499, "class", "col-sm-6");
        builder.AddContent(500, localizer["servicesbooked"]);
        builder.CloseElement();
        builder.AddMarkupContent(501, "\n");
        builder.OpenElement(502, "div");
        builder.AddAttribute(503, "class", "col-sm-6 text-right");
        if (ViewModel.BookingModel.IsChangeAllowedForManager)
        {
            // serviceBooking true means read mode with a Change button; false means the picker is
            // open and Confirm and Close are offered.
            if (serviceBooking)
            {
                builder.OpenElement(504, "a");
                builder.AddAttribute(505, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onServiceChange));
                builder.AddAttribute(506, "class", "btn btn-default");
                builder.AddContent(507, localizer["change"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(508, "a");
                builder.AddAttribute(509, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onServiceSave));
                builder.AddAttribute(510, "class", "btn btn-green");
                builder.AddContent(511, localizer["confirm"]);
                builder.CloseElement();
                builder.AddMarkupContent(512, "\n");
                builder.OpenElement(513, "a");
                builder.AddAttribute(514, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onServiceClose));
                builder.AddAttribute(515, "class", "btn btn-border");
                builder.AddContent(516, locCommon["close"]);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(517, "\n");
        builder.OpenElement(518, "div");
        builder.AddAttribute(519, "class", "card-body shadow-sm relative min-height-card");
        builder.OpenElement(520, "div");
        builder.AddAttribute(521, "class", "row mb-3");
        // While serviceLoader is true both columns are replaced by one small spinner.
        if (serviceLoader)
        {
            builder.OpenComponent<SmallLoading>(522);
            builder.CloseComponent();
        }
        else
        {
            if (serviceBooking)
            {
                builder.OpenElement(523, "div");
                builder.AddAttribute(524, "class", "col-xl-6 col-lg-6 col-md-6 mb-3");
                builder.OpenElement(525, "label");
                builder.AddContent(526, localizer["servicesbooked"]);
                builder.CloseElement();
                builder.AddMarkupContent(527, "<br>\n");
                builder.OpenElement(528, "p");
                builder.AddAttribute(529, "class", "mt-2");
                builder.OpenElement(530, "ul");
                builder.AddAttribute(531, "class", "list");
                // Lists the names from ServicePriceMatrixDetails one per list item. The
                // null-conditional on service tolerates null entries, which render as empty items.
                foreach (ServiceMatixModel service in ViewModel.BookingModel?.ServicePriceMatrixDetails)
                {
                    builder.OpenElement(532, "li");
                    builder.AddContent(533, service?.ServiceName);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(534, "div");
                builder.AddAttribute(535, "class", "col-xl-6 col-lg-6 col-md-6 mb-3");
                builder.OpenElement(536, "label");
                builder.AddContent(537, localizer["selectservices"]);
                builder.CloseElement();
                builder.AddMarkupContent(538, "<br>\n");
                builder.OpenElement(539, "div");
                builder.AddAttribute(540, "class", "row mt-2 fixed-height");
                // The picker lists every company service with its checkbox bound to AddToCart.
                // Ticking a box changes the item object directly, so the selection survives
                // re-renders until the save or close handler acts on it.
                foreach (GetCompanyServiceAndPriceModel item in getCompanyServiceAndPriceModels)
                {
                    builder.OpenElement(541, "div");
                    builder.AddAttribute(542, "class", "col-xl-10 col-md-12 col-9 mb-xl-3");
                    builder.OpenElement(543, "label");
                    builder.AddAttribute(544, "class", "fw-normal d-flex");
                    builder.OpenComponent<TelerikCheckBox<bool>>(545);
                    // OnChange runs ChangeSelection for the item in addition to the ValueChanged
                    // write, giving the base class a hook to react to each tick.
                    builder.AddAttribute(546, "OnChange", EventCallback.Factory.Create<object>(this, () => { ChangeSelection(item); }));
                    builder.AddAttribute(547, "Class", "me-1 mt-1");
                    builder.AddAttribute(548, "Value", item.AddToCart);
                    builder.AddAttribute(549, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => item.AddToCart = value));
                    builder.AddAttribute(550, "ValueExpression", (Expression<Func<bool>>)(() => item.AddToCart));
                    builder.CloseComponent();
                    builder.AddMarkupContent(551, "\n");
                    builder.AddContent(552, item.ServiceName);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(553, "\n");
                    builder.OpenElement(554, "div");
                    builder.AddAttribute(555, "class", "col-xl-2 col-md-12 col-3 mb-3 text-right text-md-left text-xl-right");
                    builder.OpenElement(556, "label");
                    builder.AddAttribute(557, "class", "fw-normal");
                    // The euro sign is written before the price as markup, so a price of 25 shows
                    // as " €25".
                    builder.AddMarkupContent(558, " €");
                    builder.AddContent(559, (object)item.Price);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(560, "div");
            builder.AddAttribute(561, "class", "col-xl-6 col-lg-6 col-md-6 mb-3");
            builder.OpenElement(562, "label");
            builder.AddContent(563, localizer["bookedServiceHistory"]);
            builder.CloseElement();
            builder.AddMarkupContent(564, "<br>\n");
            builder.OpenElement(565, "p");
            builder.AddAttribute(566, "class", "mt-2");
            builder.OpenElement(567, "ul");
            builder.AddAttribute(568, "class", "list");
            // History items appear only when the list exists and has entries; otherwise a single
            // dash is shown instead of an empty list.
            if (ViewModel.BookingModel != null && ViewModel.BookingModel.BookingServiceHistories != null && ViewModel.BookingModel.BookingServiceHistories.Any())
            {
                foreach (BookingServiceHistories history in ViewModel.BookingModel?.BookingServiceHistories)
                {
                    builder.OpenElement(569, "li");
                    builder.AddContent(570, history?.ServiceName);
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(571, "<span>-</span>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the wheel collection card with sequence numbers 578 to 787. With no
    /// DisplayTyreProfile it shows only a message. Otherwise it shows the read view, a spinner or
    /// the editor, chosen in that order from wheelColletion and wheelLoading.
    /// </summary>
    private void RenderWheelCollection(RenderTreeBuilder builder)
    {
        builder.OpenElement(578, "div");
        builder.AddAttribute(579, "class", "card mt-4 shadow");
        builder.OpenElement(580, "div");
        builder.AddAttribute(581, "class", "row card-header");
        builder.OpenElement(582, "div");
        builder.AddAttribute(583, "class", "col-sm-6");
        builder.AddContent(584, localizer["Wheelcollectiondetails"]);
        builder.CloseElement();
        builder.AddMarkupContent(585, "\n");
        builder.OpenElement(586, "div");
        builder.AddAttribute(587, "class", "col-sm-6 text-right");
        if (ViewModel.BookingModel.IsChangeAllowedForManager)
        {
            // wheelColletion true is read mode with a Change button; false shows Confirm and Close
            // bound to the wheel collection handlers.
            if (wheelColletion)
            {
                builder.OpenElement(588, "a");
                builder.AddAttribute(589, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, wheelColletionChange));
                builder.AddAttribute(590, "class", "btn btn-default");
                builder.AddContent(591, localizer["change"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(592, "a");
                builder.AddAttribute(593, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, wheelColletionSave));
                builder.AddAttribute(594, "class", "btn btn-green");
                builder.AddContent(595, localizer["confirm"]);
                builder.CloseElement();
                builder.AddMarkupContent(596, "\n");
                builder.OpenElement(597, "a");
                builder.AddAttribute(598, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, wheelColletionClose));
                builder.AddAttribute(599, "class", "btn btn-border");
                builder.AddContent(600, locCommon["close"]);
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(601, "\n");
        builder.OpenElement(602, "div");
        builder.AddAttribute(603, "class", "card-body relative min-height-card");
        builder.OpenElement(604, "div");
        builder.AddAttribute(605, "class", "row mb-3");
        // A null DisplayTyreProfile is taken to mean no wheel collection details exist, and the
        // message branch replaces every mode, including edit.
        if (ViewModel?.BookingModel?.DisplayTyreProfile != null)
        {
            if (wheelColletion)
            {
                builder.OpenElement(606, "div");
                builder.AddAttribute(607, "class", "col-xl-4 col-md-6 mb-3");
                builder.OpenElement(608, "label");
                builder.AddContent(609, localizer["Wheeltype"]);
                builder.CloseElement();
                builder.AddMarkupContent(610, "<br>\n");
                builder.OpenElement(611, "p");
                builder.AddContent(612, ViewModel?.BookingModel?.DisplayTyreProfile);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(613, "\n");
                builder.OpenElement(614, "div");
                builder.AddAttribute(615, "class", "col-xl-4 col-md-6 mb-3");
                builder.OpenElement(616, "label");
                builder.AddContent(617, localizer["Wheellocationtype"]);
                builder.CloseElement();
                builder.AddMarkupContent(618, "<br>\n");
                builder.OpenElement(619, "p");
                builder.AddContent(620, ViewModel?.BookingModel?.DisplayWheelLocationType);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(621, "\n");
                builder.OpenElement(622, "div");
                builder.AddAttribute(623, "class", "col-xl-4 col-md-6 mb-12 mt-3");
                // The address and storage number appear only when a storage number is set; with an
                // empty one the third column stays empty.
                if (!string.IsNullOrEmpty(ViewModel?.BookingModel?.StorageNumber))
                {
                    // Location types are compared after ToLower, so "RonyaHotel" and "ronyahotel"
                    // both match; each known type selects its own storage-number label.
                    if (ViewModel?.BookingModel?.WheelLocationType?.ToLower() == "ronyahotel")
                    {
                        builder.OpenElement(624, "label");
                        builder.AddContent(625, localizer["Addressforwheel"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(626, "<br>\n");
                        builder.OpenElement(627, "p");
                        builder.AddAttribute(628, "class", "mb-0");
                        builder.AddContent(629, ViewModel?.BookingModel?.DisplayWheelHotelAddress);
                        builder.CloseElement();
                        builder.AddMarkupContent(630, "\n");
                        builder.OpenElement(631, "p");
                        builder.AddAttribute(632, "class", "mb-0");
                        builder.OpenElement(633, "span");
                        builder.AddAttribute(634, "class", "fw-500");
                        builder.AddContent(635, localizer["dranerixStorageNumber"]);
                        builder.AddContent(636, ":");
                        builder.CloseElement();
                        builder.AddContent(637, " ");
                        builder.AddContent(638, ViewModel.BookingModel.StorageNumber);
                        builder.CloseElement();
                    }
                }
                // The tirehotel case repeats the same storage-number test and shows the same hotel
                // address with a different label key.
                if (!string.IsNullOrEmpty(ViewModel?.BookingModel?.StorageNumber))
                {
                    if (ViewModel?.BookingModel?.WheelLocationType?.ToLower() == "tirehotel")
                    {
                        builder.OpenElement(639, "label");
                        builder.AddContent(640, localizer["Addressforwheel"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(641, "<br>\n");
                        builder.OpenElement(642, "p");
                        builder.AddAttribute(643, "class", "mb-0");
                        builder.AddContent(644, ViewModel?.BookingModel?.DisplayWheelHotelAddress);
                        builder.CloseElement();
                        builder.AddMarkupContent(645, "\n");
                        builder.OpenElement(646, "p");
                        builder.AddAttribute(647, "class", "mb-0");
                        builder.OpenElement(648, "span");
                        builder.AddAttribute(649, "class", "fw-500");
                        builder.AddContent(650, localizer["wheelStorageNumber"]);
                        builder.AddContent(651, ":");
                        builder.CloseElement();
                        builder.AddContent(652, " ");
                        builder.AddContent(653, ViewModel.BookingModel.StorageNumber);
                        builder.CloseElement();
                    }
                }
                builder.CloseElement();
            }
            else if (wheelLoading)
            {
                builder.OpenComponent<SmallLoading>(654);
                builder.CloseComponent();
            }
            else
            {
                // The editor offers drop-downs for tyre profile and location type, both filled
                // with metadata whose DisplayValue is shown and whose MetadataValue is stored.
                builder.OpenElement(655, "div");
                builder.AddAttribute(656, "class", "col-xl-4 col-md-6 mb-3");
                builder.OpenElement(657, "label");
                builder.AddContent(658, localizer["Wheeltype"]);
                builder.CloseElement();
                builder.AddMarkupContent(659, "<br>\n");
                builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(660);
                builder.AddAttribute(661, "Id", "TyreProfile");
                builder.AddAttribute(662, "Class", "cw-480 custom-input date-time form-control");
                builder.AddAttribute(663, "Data", TyreProfiles);
                builder.AddAttribute(664, "TextField", "DisplayValue");
                builder.AddAttribute(665, "ValueField", "MetadataValue");
                builder.AddAttribute(666, "DefaultText", (string)locCommon["select"]);
                // Tyre profile binds straight to BookingModel.TyreProfile, so the choice is in the
                // model before Confirm is pressed.
                builder.AddAttribute(667, "Value", ViewModel.BookingModel.TyreProfile);
                builder.AddAttribute(668, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.BookingModel.TyreProfile = value));
                builder.AddAttribute(669, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.TyreProfile));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(670, "\n");
                builder.OpenElement(671, "div");
                builder.AddAttribute(672, "class", "col-xxl-3 col-xl-4 col-md-6 mb-3 ");
                builder.OpenElement(673, "label");
                builder.AddContent(674, localizer["Wheellocationtype"]);
                builder.CloseElement();
                builder.AddMarkupContent(675, "\n");
                builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(676);
                builder.AddAttribute(677, "Id", "TyreProfile");
                builder.AddAttribute(678, "Class", " custom-input date-time form-control");
                builder.AddAttribute(679, "Data", WheelLocation);
                builder.AddAttribute(680, "TextField", "DisplayValue");
                builder.AddAttribute(681, "ValueField", "MetadataValue");
                builder.AddAttribute(682, "Value", ViewModel.BookingModel.WheelLocationType);
                builder.AddAttribute(683, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.WheelLocationType));
                // The location type change goes through GetWheelLocationType instead of direct
                // assignment, so that base-class method decides what is stored. The branches below
                // read WheelLocationType after it returns and the page re-renders.
                builder.AddAttribute(684, "ValueChanged", EventCallback.Factory.Create<string>(this, (string wheelLocationType) => GetWheelLocationType(wheelLocationType)));
                builder.AddAttribute(685, "DefaultText", (string)locCommon["select"]);
                builder.CloseComponent();
                builder.CloseElement();
                // The ronyahotel branch shows the storage number and a pickable list of wheel
                // hotels from wheelHotelModels.
                if (!string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType) && ViewModel.BookingModel.WheelLocationType.ToLower() == "ronyahotel")
                {
                    builder.OpenElement(686, "div");
                    builder.AddAttribute(687, "class", "col-xxl-3 col-xl-4 col-md-6 mb-3 ");
                    builder.OpenElement(688, "label");
                    builder.AddContent(689, localizer["dranerixStorageNumber"]);
                    builder.CloseElement();
                    // When a storage number exists it shows in a disabled text box, so it is
                    // visible but not editable; otherwise a dash is shown.
                    if (!string.IsNullOrEmpty(ViewModel.BookingModel.StorageNumber))
                    {
                        builder.OpenComponent<TelerikTextBox>(690);
                        builder.AddAttribute(691, "Class", "custom-input date-time form-control");
                        builder.AddAttribute(692, "Enabled", false);
                        builder.AddAttribute(693, "Placeholder", (string)localizer["dranerixStorageNumber"]);
                        builder.AddAttribute(694, "Value", ViewModel.BookingModel.StorageNumber);
                        builder.AddAttribute(695, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.BookingModel.StorageNumber = value));
                        builder.AddAttribute(696, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.StorageNumber));
                        builder.CloseComponent();
                    }
                    else
                    {
                        builder.AddMarkupContent(697, "<p>-</p>");
                    }
                    builder.CloseElement();
                    builder.AddMarkupContent(698, "\n");
                    builder.OpenElement(699, "div");
                    builder.AddAttribute(700, "class", "col-12 mt-3 b-3");
                    // Each hotel renders as a radio-style button; the one whose Id equals
                    // WheelLocationId gets the extra selected class.
                    foreach (WheelHotelModel hotelAddress in wheelHotelModels)
                    {
                        bool isSelected = ViewModel.BookingModel.WheelLocationId == hotelAddress.Id;
                        // Selected and unselected rows use separate sequence ranges, 701 to 716
                        // and 717 to 732. When the selection moves, the diff sees different frames
                        // and rebuilds those rows instead of patching their attributes.
                        builder.OpenElement(isSelected ? 701 : 717, "label");
                        builder.AddAttribute(isSelected ? 702 : 718, "class", "w-100 shadow p-3 d-flex align-items-center");
                        builder.AddAttribute(isSelected ? 703 : 719, "for", "inlineRadio1");
                        builder.OpenElement(isSelected ? 704 : 720, "button");
                        builder.AddAttribute(isSelected ? 705 : 721, "type", "button");
                        builder.AddAttribute(isSelected ? 706 : 722, "class", isSelected ? "btn btn-radio btn-select selected" : "btn btn-radio btn-select");
                        builder.AddAttribute(isSelected ? 707 : 723, "name", "r-2");
                        // Each row's closure captures its own hotel, so clicking passes that
                        // hotel's Id to selecedHotelAddress.
                        builder.AddAttribute(isSelected ? 708 : 724, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { selecedHotelAddress(hotelAddress.Id); }));
                        builder.CloseElement();
                        builder.AddMarkupContent(isSelected ? 709 : 725, "\n");
                        builder.OpenElement(isSelected ? 710 : 726, "span");
                        builder.AddAttribute(isSelected ? 711 : 727, "class", "car-name pl-1");
                        builder.AddContent(isSelected ? 712 : 728, hotelAddress.WheelHotelName);
                        builder.AddContent(isSelected ? 713 : 729, ", +");
                        builder.AddContent(isSelected ? 714 : 730, hotelAddress.PhoneNo);
                        builder.AddContent(isSelected ? 715 : 731, ", ");
                        builder.AddContent(isSelected ? 716 : 732, hotelAddress.Address);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                else if (!string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType) && ViewModel.BookingModel.WheelLocationType.ToLower() == "tirehotel")
                {
                    // tirehotel branch: checkTierHotel true shows the saved tire hotel or an add
                    // tile, and false hands the area to the TierHotel form component.
                    if (checkTierHotel)
                    {
                        builder.OpenElement(733, "div");
                        builder.AddAttribute(734, "class", "col-12");
                        // A tire hotel counts as present only when the model exists and has a
                        // non-empty BusinessName; otherwise the add tile is offered.
                        if (tierHotelModel != null && !string.IsNullOrEmpty(tierHotelModel.BusinessName))
                        {
                            builder.OpenElement(735, "label");
                            builder.AddContent(736, localizer["Addressforwheel"]);
                            builder.CloseElement();
                            builder.OpenElement(737, "div");
                            builder.AddAttribute(738, "class", "row align-items-center shadow m-1 p-2");
                            builder.OpenElement(739, "div");
                            builder.AddAttribute(740, "class", "col-sm-9");
                            builder.OpenElement(741, "div");
                            builder.AddAttribute(742, "class", "row");
                            builder.OpenElement(743, "div");
                            builder.AddAttribute(744, "class", "col-xl-12");
                            builder.AddContent(745, tierHotelModel.BusinessName);
                            builder.AddContent(746, ", +");
                            builder.AddContent(747, tierHotelModel.PhoneNo);
                            builder.AddContent(748, ", ");
                            builder.AddContent(749, tierHotelModel.Address);
                            builder.CloseElement();
                            builder.AddMarkupContent(750, "\n");
                            builder.OpenElement(751, "div");
                            builder.AddAttribute(752, "class", "col-xl-12");
                            // The storage number line is left out when the tire hotel has none.
                            if (!string.IsNullOrEmpty(tierHotelModel.StorageNumber))
                            {
                                builder.OpenElement(753, "span");
                                builder.AddAttribute(754, "class", "fw-500");
                                builder.AddContent(755, localizer["wheelStorageNumber"]);
                                builder.AddContent(756, ": ");
                                builder.CloseElement();
                                builder.AddContent(757, tierHotelModel.StorageNumber);
                            }
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.AddMarkupContent(758, "\n");
                            builder.OpenElement(759, "div");
                            builder.AddAttribute(760, "class", "col-lg-3 col-sm-4 text-right");
                            builder.OpenElement(761, "button");
                            // Both icon buttons carry id hover-tooltip, which is what the
                            // page-level TelerikTooltip selector targets to show their title text.
                            builder.AddAttribute(762, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateTierHotel));
                            builder.AddAttribute(763, "id", "hover-tooltip");
                            builder.AddAttribute(764, "class", "btn fill-icon fill-green-icon");
                            builder.AddAttribute(765, "title", (string)locCommon["edit"]);
                            builder.AddMarkupContent(766, "<i class=\"bx bxs-pencil\"></i>");
                            builder.CloseElement();
                            builder.AddMarkupContent(767, "\n");
                            builder.OpenElement(768, "button");
                            // Delete goes to DeleteTierHotel in the base class; the DeleteConfirm
                            // dialog rendered at the top of the page is driven by the separate
                            // IsDeleteConfirmDialogVisible flag.
                            builder.AddAttribute(769, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteTierHotel));
                            builder.AddAttribute(770, "id", "hover-tooltip");
                            builder.AddAttribute(771, "class", "btn fill-icon fill-red-icon ml-2");
                            builder.AddAttribute(772, "title", (string)locCommon["delete"]);
                            builder.AddMarkupContent(773, "<i class=\"bx bx-trash\"></i>");
                            builder.CloseElement();
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        else
                        {
                            // The add tile calls AddTierAddress, which is expected to clear
                            // checkTierHotel so that the TierHotel form shows on the next render.
                            builder.OpenElement(774, "a");
                            builder.AddAttribute(775, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddTierAddress));
                            builder.OpenElement(776, "div");
                            builder.AddAttribute(777, "class", "cursor-pointer w-100 add-new-address h-100 shadow p-3");
                            builder.AddMarkupContent(778, "<i class=\"ri-add-circle-fill ri-lg mr-2\"></i> ");
                            builder.AddContent(779, localizer["Addaddress"]);
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    else
                    {
                        // The TierHotel form receives EditTier and BookingId; its CloseTeir
                        // callback returns control to the base class to leave the form.
                        builder.OpenComponent<TierHotel>(780);
                        builder.AddAttribute(781, "EditTier", EditTier);
                        builder.AddAttribute(782, "BookingId", BookingId);
                        builder.AddAttribute(783, "CloseTeir", EventCallback.Factory.Create(this, CloseTeir));
                        builder.CloseComponent();
                    }
                }
            }
        }
        else
        {
            // Shown whenever DisplayTyreProfile is null, with no buttons in the body.
            builder.OpenElement(784, "div");
            builder.AddAttribute(785, "class", "col-xl-12 col-md-12");
            builder.OpenElement(786, "label");
            builder.AddContent(787, localizer["No-wheel-collection-details-assigned-for-vehicle"]);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders a collapsible accordion of vehicle photos with sequence numbers 793 to 849. When the
    /// booking has media, each picture with a URL shows with a download link and caption; otherwise
    /// a placeholder image and a not-delivered message appear.
    /// </summary>
    private void RenderVehiclePhotographs(RenderTreeBuilder builder)
    {
        builder.OpenElement(793, "div");
        builder.AddAttribute(794, "class", "row mt-4");
        builder.OpenElement(795, "div");
        builder.AddAttribute(796, "class", "col-xl-12");
        builder.OpenElement(797, "div");
        builder.AddAttribute(798, "class", "card shadow");
        builder.OpenElement(799, "div");
        builder.AddAttribute(800, "class", "accordion");
        builder.AddAttribute(801, "id", "accordionExample");
        builder.OpenElement(802, "div");
        builder.AddAttribute(803, "class", "accordion-item");
        builder.OpenElement(804, "h2");
        builder.AddAttribute(805, "class", "accordion-header");
        builder.AddAttribute(806, "id", "headingOne");
        builder.OpenElement(807, "button");
        builder.AddAttribute(808, "class", "accordion-button bg-white fw-bold pl-3");
        builder.AddAttribute(809, "type", "button");
        builder.AddAttribute(810, "data-bs-toggle", "collapse");
        // Collapse is handled by Bootstrap; aria-expanded false and the collapse class mean the
        // photos start hidden.
        builder.AddAttribute(811, "data-bs-target", "#collapseOne");
        builder.AddAttribute(812, "aria-expanded", "false");
        builder.AddAttribute(813, "aria-controls", "collapseOne");
        builder.AddContent(814, localizer["employeevehiclephotographs"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(815, "\n");
        builder.OpenElement(816, "div");
        builder.AddAttribute(817, "id", "collapseOne");
        builder.AddAttribute(818, "class", "accordion-collapse collapse");
        builder.AddAttribute(819, "aria-labelledby", "headingOne");
        builder.AddAttribute(820, "data-bs-parent", "#accordionExample");
        builder.OpenElement(821, "div");
        builder.AddAttribute(822, "class", "accordion-body");
        builder.OpenElement(823, "div");
        builder.AddAttribute(824, "class");
        builder.OpenElement(825, "div");
        builder.AddAttribute(826, "class", "row");
        // The presence test looks at getCarPicsModel.BookingMedias, but the pictures drawn come
        // from metaDataModel. Both have to be filled together for photos to show.
        if (getCarPicsModel.BookingMedias != null && getCarPicsModel.BookingMedias.Count > 0)
        {
            foreach (MetaDataModel carPicture in metaDataModel)
            {
                // Entries without an ImageUrl are skipped entirely, so they leave no empty tile or
                // caption.
                if (carPicture.ImageUrl != null)
                {
                    builder.OpenElement(827, "div");
                    builder.AddAttribute(828, "class", "col-xl-3 col-lg-3 col-md-3 col-sm-4 col-6");
                    builder.OpenElement(829, "div");
                    builder.AddAttribute(830, "class", "garage-img mt-3 text-center");
                    // The thumbnail uses the AntDesign Image component, while the icon link opens
                    // the same URL in a new tab.
                    builder.OpenComponent<AntDesign.Image>(831);
                    builder.AddAttribute(832, "src", carPicture.ImageUrl);
                    builder.CloseComponent();
                    builder.AddMarkupContent(833, "\n");
                    builder.OpenElement(834, "a");
                    builder.AddAttribute(835, "class", "view-eye-icon");
                    builder.AddAttribute(836, "href", carPicture.ImageUrl);
                    builder.AddAttribute(837, "target", "_blank");
                    builder.AddMarkupContent(838, "<i class='bx bx-sm bx-download'></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(839, "\n");
                    builder.OpenElement(840, "p");
                    builder.AddAttribute(841, "class", "pt-2 w-75");
                    builder.AddContent(842, carPicture.DisplayValue);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
        }
        else
        {
            builder.OpenElement(843, "div");
            builder.AddAttribute(844, "class", "text-center col-12 mt-3");
            builder.OpenElement(845, "img");
            // The placeholder picture's URL is built by appending a fixed path to the configured
            // blob storage base URL.
            builder.AddAttribute(846, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/vehicle-vector.svg");
            builder.AddAttribute(847, "class", "img-fluid mb-2");
            builder.CloseElement();
            builder.AddMarkupContent(848, "\n<br> ");
            builder.AddContent(849, localizer["vehiclenotdeliveredyet"]);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Adds the three shared additional-work columns (service, priority, description) to a grid. It
    /// uses firstSequence through firstSequence plus 14, so a caller passing 902 continues at 917.
    /// </summary>
    private void RenderAdditionalWorkColumns(RenderTreeBuilder columns, int firstSequence)
    {
        columns.OpenComponent<GridColumn>(firstSequence);
        columns.AddAttribute(firstSequence + 1, "Title", (string)localizer["servicetype"]);
        columns.AddAttribute(firstSequence + 2, "Width", "150px");
        columns.AddAttribute(firstSequence + 3, "Field", "Service");
        columns.CloseComponent();
        // Columns are separated by a newline markup frame, so each column takes five sequence
        // numbers: open, title, width, field and separator.
        columns.AddMarkupContent(firstSequence + 4, "\n");
        columns.OpenComponent<GridColumn>(firstSequence + 5);
        columns.AddAttribute(firstSequence + 6, "Title", (string)localizer["servicePriority"]);
        columns.AddAttribute(firstSequence + 7, "Width", "100px");
        columns.AddAttribute(firstSequence + 8, "Field", "Priority");
        columns.CloseComponent();
        columns.AddMarkupContent(firstSequence + 9, "\n");
        columns.OpenComponent<GridColumn>(firstSequence + 10);
        columns.AddAttribute(firstSequence + 11, "Title", (string)localizer["serviceDescription"]);
        columns.AddAttribute(firstSequence + 12, "Width", "150px");
        columns.AddAttribute(firstSequence + 13, "Field", "Description");
        columns.CloseComponent();
        columns.AddMarkupContent(firstSequence + 14, "\n");
    }

    /// <summary>
    /// Builds the service summary tab pane with sequence numbers 856 to 1197. It holds a
    /// booking-number field, an editable grid for pending additional work, a read-only grid of
    /// decided additional work with totals, and the booked-services grid with approval controls and
    /// totals.
    /// </summary>
    private void RenderServiceSummary(RenderTreeBuilder builder)
    {
        builder.OpenElement(856, "div");
        // BookingSummary is appended to the pane's classes the same way BookingInfo is for the
        // overview pane.
        builder.AddAttribute(857, "class", "tab-pane fade " + BookingSummary);
        builder.AddAttribute(858, "id", "approval-summary");
        builder.AddAttribute(859, "role", "tabpanel");
        builder.AddAttribute(860, "aria-labelledby", "summary-tab");
        builder.OpenElement(861, "div");
        builder.AddAttribute(862, "class", "card mb-3");
        builder.OpenElement(863, "div");
        builder.AddAttribute(864, "class", "card-body shadow-sm");
        builder.OpenElement(865, "div");
        builder.AddAttribute(866, "class", "row");
        builder.OpenElement(867, "div");
        builder.AddAttribute(868, "class", "col-xxl-2 col-sm-4 col-12");
        // The booking number is shown in a disabled input rather than plain text.
        builder.OpenElement(869, "label");
        builder.AddContent(870, locCommon["bookingno"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(871, "\n");
        builder.OpenElement(872, "div");
        builder.AddAttribute(873, "class", "col-xxl-3 col-sm-6 col-8");
        builder.OpenElement(874, "input");
        builder.AddAttribute(875, "type", "text");
        builder.AddAttribute(876, "disabled");
        builder.AddAttribute(877, "class", "form-control");
        builder.AddAttribute(878, "value", ViewModel?.BookingModel?.BookingNo);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        // The pending grid renders only when the pending list has at least one item; a null
        // anywhere in the chain makes the lifted comparison false, so nothing renders.
        if (ViewModel?.getServiceSummaryModel?.CompanyPendingAdditionalWorkDetails?.AdditionalWorkItemDetails?.Count > 0)
        {
            builder.OpenElement(879, "div");
            builder.AddAttribute(880, "class", "card mb-3");
            builder.OpenElement(881, "div");
            builder.AddAttribute(882, "class", "card-body shadow-sm");
            builder.OpenElement(883, "div");
            builder.AddAttribute(884, "class", "row");
            builder.OpenElement(885, "div");
            builder.AddAttribute(886, "class", "col-12");
            builder.OpenElement(887, "h4");
            builder.AddContent(888, localizer["additionalwork"]);
            builder.CloseElement();
            builder.AddMarkupContent(889, "\n");
            builder.OpenElement(890, "p");
            builder.AddAttribute(891, "class", "mb-4");
            builder.AddContent(892, localizer["additionalworktext"]);
            builder.CloseElement();
            builder.AddMarkupContent(893, "\n");
            builder.OpenComponent<TelerikGrid<AdditionalWorkItemDetails>>(894);
            // The grid pages through the pending items using the base class's PageSize, with
            // sorting off and column resizing on.
            builder.AddAttribute(895, "Data", ViewModel.getServiceSummaryModel.CompanyPendingAdditionalWorkDetails.AdditionalWorkItemDetails);
            builder.AddAttribute(896, "PageSize", PageSize);
            builder.AddAttribute(897, "Pageable", true);
            builder.AddAttribute(898, "Class", "table-btn-setting");
            builder.AddAttribute(899, "Sortable", false);
            builder.AddAttribute(900, "Resizable", true);
            builder.AddAttribute(901, "GridColumns", (RenderFragment)(columns =>
            {
                // The shared columns take 902 to 916, so the price column starts at 917.
                RenderAdditionalWorkColumns(columns, 902);
                columns.OpenComponent<GridColumn>(917);
                columns.AddAttribute(918, "Title", (string)localizer["price"]);
                columns.AddAttribute(919, "Width", "150px");
                columns.AddAttribute(920, "Field", "Price");
                columns.CloseComponent();
                columns.AddMarkupContent(921, "\n");
                columns.OpenComponent<GridColumn>(922);
                columns.AddAttribute(923, "Title", (string)locCommon["action"]);
                columns.AddAttribute(924, "Width", "250px");
                // GridColumn templates receive each row as object, so the template casts it back
                // to AdditionalWorkItemDetails before binding controls to it.
                columns.AddAttribute(925, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var model = context as AdditionalWorkItemDetails;
                    cell.OpenComponent<TelerikRadioGroup<KeyValuePair<bool, string>, bool?>>(926);
                    // The radio group offers the ServiceApprove pairs, storing the bool Key and
                    // showing the string Value; IsApproved stays null until one is picked.
                    cell.AddAttribute(927, "Data", ServiceApprove);
                    cell.AddAttribute(928, "ValueField", "Key");
                    cell.AddAttribute(929, "TextField", "Value");
                    cell.AddAttribute(930, "LabelPosition", RadioGroupLabelPosition.Before);
                    cell.AddAttribute(931, "Layout", RadioGroupLayout.Horizontal);
                    // After the two-way binding stores the choice, AdditionalOnChangeHandler gets
                    // the row, so the base class can, for example, enable the reason box through
                    // ApproveRejectEnable.
                    cell.AddAttribute(932, "OnChange", EventCallback.Factory.Create<object>(this, () => { AdditionalOnChangeHandler(model); }));
                    cell.AddAttribute(933, "Value", model.IsApproved);
                    cell.AddAttribute(934, "ValueChanged", EventCallback.Factory.Create<bool?>(this, value => model.IsApproved = value));
                    cell.AddAttribute(935, "ValueExpression", (Expression<Func<bool?>>)(() => model.IsApproved));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(936, "\n");
                columns.OpenComponent<GridColumn>(937);
                columns.AddAttribute(938, "Title", (string)localizer["reason"]);
                columns.AddAttribute(939, "Filterable", false);
                columns.AddAttribute(940, "Width", "250px");
                columns.AddAttribute(941, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var model = context as AdditionalWorkItemDetails;
                    cell.OpenComponent<TelerikTextArea>(942);
                    cell.AddAttribute(943, "Class", "reason-textbox");
                    cell.AddAttribute(944, "AutoSize", false);
                    // The reason box is editable only while the row's ApproveRejectEnable is true.
                    cell.AddAttribute(945, "Enabled", model.ApproveRejectEnable);
                    cell.AddAttribute(946, "Placeholder", (string)localizer["reason"]);
                    cell.AddAttribute(947, "Value", model.ApproveRejectComment);
                    cell.AddAttribute(948, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.ApproveRejectComment = value));
                    cell.AddAttribute(949, "ValueExpression", (Expression<Func<string>>)(() => model.ApproveRejectComment));
                    cell.CloseComponent();
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(950, "\n");
            builder.OpenElement(951, "div");
            builder.AddAttribute(952, "class", "row lh-lg ml-0 mr-0 align-items-end mt-3");
            builder.OpenElement(953, "div");
            builder.AddAttribute(954, "class", "col-sm-12 pt-3 pb-3 text-right");
            builder.OpenElement(955, "button");
            builder.AddAttribute(956, "class", "btn btn-green");
            // One Save button submits all rows through ApproveRecommendation; the choices were
            // already written into the row objects by the bindings.
            builder.AddAttribute(957, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ApproveRecommendation));
            builder.AddContent(958, locCommon["save"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // The decided-work grid shows only when its list has items, and its totals come from the
        // same AdditionalWorkDetails object.
        if (ViewModel?.getServiceSummaryModel?.AdditionalWorkDetails?.AdditionalWorkItemDetails?.Count > 0)
        {
            builder.OpenElement(959, "div");
            builder.AddAttribute(960, "class", "card mb-3");
            builder.OpenElement(961, "div");
            builder.AddAttribute(962, "class", "card-body shadow-sm");
            builder.OpenElement(963, "div");
            builder.AddAttribute(964, "class", "row");
            builder.OpenElement(965, "div");
            builder.AddAttribute(966, "class", "col-12");
            builder.OpenElement(967, "h4");
            builder.AddContent(968, localizer["additionalwork"]);
            builder.CloseElement();
            builder.AddMarkupContent(969, "\n");
            builder.OpenElement(970, "p");
            builder.AddAttribute(971, "class", "mb-4");
            builder.AddContent(972, localizer["approvalStatusText"]);
            builder.CloseElement();
            builder.AddMarkupContent(973, "\n");
            builder.OpenComponent<TelerikGrid<AdditionalWorkItemDetails>>(974);
            builder.AddAttribute(975, "Data", ViewModel.getServiceSummaryModel.AdditionalWorkDetails.AdditionalWorkItemDetails);
            builder.AddAttribute(976, "PageSize", PageSize);
            builder.AddAttribute(977, "Pageable", true);
            builder.AddAttribute(978, "Class", "table-btn-setting");
            builder.AddAttribute(979, "Sortable", false);
            builder.AddAttribute(980, "Resizable", true);
            builder.AddAttribute(981, "GridColumns", (RenderFragment)(columns =>
            {
                // Same shared columns, here on 982 to 996, followed by price at 997.
                RenderAdditionalWorkColumns(columns, 982);
                columns.OpenComponent<GridColumn>(997);
                columns.AddAttribute(998, "Title", (string)localizer["price"]);
                columns.AddAttribute(999, "Width", "100px");
                columns.AddAttribute(1000, "Field", "Price");
                columns.CloseComponent();
                columns.AddMarkupContent(1001, "\n");
                columns.OpenComponent<GridColumn>(1002);
                columns.AddAttribute(1003, "Title", (string)localizer["approvalStatus"]);
                columns.AddAttribute(1004, "Width", "250px");
                columns.AddAttribute(1005, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var item = context as AdditionalWorkItemDetails;
                    // Only IsApproved equal to true shows "approved"; false and null both show
                    // "rejected".
                    if (item.IsApproved == true)
                    {
                        cell.OpenElement(1006, "span");
                        cell.AddContent(1007, localizer["approved"]);
                        cell.CloseElement();
                        return;
                    }
                    cell.OpenElement(1008, "span");
                    cell.AddContent(1009, localizer["rejected"]);
                    cell.CloseElement();
                }));
                columns.CloseComponent();
                columns.AddMarkupContent(1010, "\n");
                columns.OpenComponent<GridColumn>(1011);
                columns.AddAttribute(1012, "Title", (string)localizer["reason"]);
                columns.AddAttribute(1013, "Filterable", false);
                columns.AddAttribute(1014, "Width", "250px");
                columns.AddAttribute(1015, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var item = context as AdditionalWorkItemDetails;
                    // The reason is shown in a disabled plain textarea, so it cannot be edited
                    // here.
                    cell.OpenElement(1016, "textarea");
                    cell.AddAttribute(1017, "class", "form-control w-100");
                    cell.AddAttribute(1018, "disabled");
                    cell.AddContent(1019, item.ApproveRejectComment);
                    cell.CloseElement();
                }));
                columns.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(1020, "\n");
            builder.OpenElement(1021, "div");
            builder.AddAttribute(1022, "class", "row lh-lg ml-0 mr-0 align-items-end mt-3");
            builder.OpenElement(1023, "div");
            builder.AddAttribute(1024, "class", "col-sm-8 bg-light-blue p-4");
            builder.OpenElement(1025, "div");
            builder.AddAttribute(1026, "class", "row");
            builder.OpenElement(1027, "div");
            builder.AddAttribute(1028, "class", "col-8");
            builder.AddContent(1029, localizer["subtotal"]);
            builder.CloseElement();
            builder.AddMarkupContent(1030, "\n");
            builder.OpenElement(1031, "div");
            builder.AddAttribute(1032, "class", "col-4 text-right");
            builder.AddMarkupContent(1033, "€");
            // Subtotal, VAT percentage, VAT amount and total are printed as stored, with a euro
            // sign in front; this code does no arithmetic.
            builder.AddContent(1034, (object)ViewModel.getServiceSummaryModel.AdditionalWorkDetails.Subtotal);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1035, "\n");
            builder.OpenElement(1036, "div");
            builder.AddAttribute(1037, "class", "row");
            builder.OpenElement(1038, "div");
            builder.AddAttribute(1039, "class", "col-8");
            builder.AddContent(1040, localizer["Plusvat"]);
            builder.AddContent(1041, " (");
            builder.AddContent(1042, (object)ViewModel.getServiceSummaryModel.AdditionalWorkDetails.TaxPercentage);
            builder.AddContent(1043, "%)");
            builder.CloseElement();
            builder.AddMarkupContent(1044, "\n");
            builder.OpenElement(1045, "div");
            builder.AddAttribute(1046, "class", "col-4 text-right");
            builder.AddMarkupContent(1047, "€");
            builder.AddContent(1048, (object)ViewModel.getServiceSummaryModel.AdditionalWorkDetails.Tax);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1049, "\n");
            builder.OpenElement(1050, "div");
            builder.AddAttribute(1051, "class", "row");
            builder.OpenElement(1052, "div");
            builder.AddAttribute(1053, "class", "col-8 fw-bold");
            builder.AddContent(1054, localizer["total"]);
            builder.CloseElement();
            builder.AddMarkupContent(1055, "\n");
            builder.OpenElement(1056, "div");
            builder.AddAttribute(1057, "class", "col-4 text-right");
            builder.AddMarkupContent(1058, "€");
            builder.AddContent(1059, (object)ViewModel.getServiceSummaryModel.AdditionalWorkDetails.Total);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1060, "\n<div class=\"col-sm-4 pt-3 pb-3 text-right\"></div>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // The booked-services card always renders, even when the summary model is missing.
        builder.OpenElement(1061, "div");
        builder.AddAttribute(1062, "class", "card");
        builder.OpenElement(1063, "div");
        builder.AddAttribute(1064, "class", "card-body shadow");
        builder.OpenElement(1065, "div");
        builder.AddAttribute(1066, "class", "row");
        builder.OpenElement(1067, "div");
        builder.AddAttribute(1068, "class", "col-12 ");
        builder.OpenElement(1069, "h5");
        builder.AddAttribute(1070, "class", "font-15 fw-bold");
        builder.AddContent(1071, localizer["servicesbooked"]);
        builder.CloseElement();
        builder.AddMarkupContent(1072, "\n");
        builder.OpenElement(1073, "p");
        builder.AddAttribute(1074, "class", "mb-4");
        builder.AddContent(1075, localizer["servicesselectedincurrentbooking"]);
        builder.CloseElement();
        builder.AddMarkupContent(1076, "\n");
        builder.OpenComponent<TelerikGrid<ServicesDetails>>(1077);
        // With no summary model the grid receives null data and so shows no rows.
        builder.AddAttribute(1078, "Data", ViewModel.getServiceSummaryModel?.ServiceDetails?.BookingServiceDetails);
        builder.AddAttribute(1079, "PageSize", PageSize);
        builder.AddAttribute(1080, "Pageable", true);
        builder.AddAttribute(1081, "Class", " ");
        builder.AddAttribute(1082, "Sortable", false);
        builder.AddAttribute(1083, "Resizable", true);
        builder.AddAttribute(1084, "GridColumns", (RenderFragment)(columns =>
        {
            columns.OpenComponent<GridColumn>(1085);
            columns.AddAttribute(1086, "Title", (string)localizer["servicetype"]);
            columns.AddAttribute(1087, "Field", "ServiceName");
            columns.CloseComponent();
            columns.AddMarkupContent(1088, "\n");
            columns.OpenComponent<GridColumn>(1089);
            columns.AddAttribute(1090, "Title", (string)localizer["price"]);
            columns.AddAttribute(1091, "Field", "Price");
            columns.AddAttribute(1092, "Filterable", false);
            columns.CloseComponent();
            columns.AddMarkupContent(1093, "\n");
            columns.OpenComponent<GridColumn>(1094);
            columns.AddAttribute(1095, "Title", (string)locCommon["action"]);
            columns.AddAttribute(1096, "Width", "250px");
            columns.AddAttribute(1097, "Field", "BookingId");
            columns.AddAttribute(1098, "Filterable", false);
            // The action cell is delegated to RenderServiceApproval with the raw row object; its
            // frames live inside each cell's own fragment.
            columns.AddAttribute(1099, "Template", (RenderFragment<object>)(context => cell => RenderServiceApproval(cell, context)));
            columns.CloseComponent();
            columns.AddMarkupContent(1120, "\n");
            columns.OpenComponent<GridColumn>(1121);
            columns.AddAttribute(1122, "Title", (string)localizer["reason"]);
            columns.AddAttribute(1123, "Filterable", false);
            columns.AddAttribute(1124, "Template", (RenderFragment<object>)(context => cell =>
            {
                var model = context as ServicesDetails;
                // Rows with DisableApproveRejectButton set get an empty reason cell.
                if (!model.DisableApproveRejectButton)
                {
                    // An editable text area appears only when ApproveRejectEnable is true;
                    // otherwise the stored comment is shown in a disabled textarea.
                    if (model.ApproveRejectEnable)
                    {
                        cell.OpenComponent<TelerikTextArea>(1125);
                        cell.AddAttribute(1126, "Placeholder", (string)localizer["reason"]);
                        cell.AddAttribute(1127, "Value", model.ApproveRejectComment);
                        cell.AddAttribute(1128, "ValueChanged", EventCallback.Factory.Create<string>(this, value => model.ApproveRejectComment = value));
                        cell.AddAttribute(1129, "ValueExpression", (Expression<Func<string>>)(() => model.ApproveRejectComment));
                        cell.CloseComponent();
                        return;
                    }
                    cell.OpenElement(1130, "textarea");
                    cell.AddAttribute(1131, "class", "form-control w-100");
                    cell.AddAttribute(1132, "disabled");
                    cell.AddContent(1133, model.ApproveRejectComment);
                    cell.CloseElement();
                }
            }));
            columns.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(1134, "\n");
        builder.OpenElement(1135, "div");
        builder.AddAttribute(1136, "class", "row lh-lg ml-0 mr-0  align-items-end mt-3");
        // The totals panel appears only when IsServiceApprovalPending is exactly false; null from
        // a missing model hides it, just as true does.
        if (ViewModel.getServiceSummaryModel?.ServiceDetails?.IsServiceApprovalPending == false)
        {
            builder.OpenElement(1137, "div");
            builder.AddAttribute(1138, "class", "col-xxl-5 col-md-9 col-sm-12 bg-light-blue p-4");
            builder.OpenElement(1139, "div");
            builder.AddAttribute(1140, "class", "row");
            builder.OpenElement(1141, "div");
            builder.AddAttribute(1142, "class", "col-8");
            builder.AddContent(1143, localizer["subtotal"]);
            builder.CloseElement();
            builder.AddMarkupContent(1144, "\n");
            builder.OpenElement(1145, "div");
            builder.AddAttribute(1146, "class", "col-4 text-right");
            builder.AddMarkupContent(1147, "€");
            builder.AddContent(1148, (object)ViewModel.getServiceSummaryModel?.ServiceDetails?.Subtotal);
            builder.CloseElement();
            builder.CloseElement();
            // DiscountEnabled is a string compared case-insensitively to "true", so "True" enables
            // the discount row and anything else, such as "yes", hides it.
            if (DiscountEnabled.ToLower() == "true")
            {
                builder.OpenElement(1149, "div");
                builder.AddAttribute(1150, "class", "row");
                builder.OpenElement(1151, "div");
                builder.AddAttribute(1152, "class", "col-8");
                builder.AddContent(1153, localizer["discount"]);
                builder.AddContent(1154, "  ");
                builder.OpenElement(1155, "small");
                builder.OpenElement(1156, "em");
                builder.AddContent(1157, locCommon["on-booked-service"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(1158, "\n");
                builder.OpenElement(1159, "div");
                builder.AddAttribute(1160, "class", "col-4 text-right");
                // The discount row prefixes its amount with "(-)€", so a stored discount of 10
                // reads as "(-)€10".
                builder.AddMarkupContent(1161, "(-)€");
                builder.AddContent(1162, (object)ViewModel.getServiceSummaryModel?.ServiceDetails?.Discount);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.OpenElement(1163, "div");
            builder.AddAttribute(1164, "class", "row");
            builder.OpenElement(1165, "div");
            builder.AddAttribute(1166, "class", "col-8");
            builder.AddContent(1167, localizer["Plusvat"]);
            builder.AddContent(1168, " (");
            builder.AddContent(1169, (object)ViewModel.getServiceSummaryModel.ServiceDetails.TaxPercentage);
            builder.AddContent(1170, "%)");
            builder.CloseElement();
            builder.AddMarkupContent(1171, "\n");
            builder.OpenElement(1172, "div");
            builder.AddAttribute(1173, "class", "col-4 text-right");
            builder.AddMarkupContent(1174, "€");
            builder.AddContent(1175, (object)ViewModel.getServiceSummaryModel?.ServiceDetails?.Tax);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1176, "\n");
            builder.OpenElement(1177, "div");
            builder.AddAttribute(1178, "class", "row");
            builder.OpenElement(1179, "div");
            builder.AddAttribute(1180, "class", "col-8 fw-bold");
            builder.AddContent(1181, localizer["total"]);
            builder.CloseElement();
            builder.AddMarkupContent(1182, "\n");
            builder.OpenElement(1183, "div");
            builder.AddAttribute(1184, "class", "col-4 text-right");
            builder.AddMarkupContent(1185, "€");
            builder.AddContent(1186, (object)ViewModel.getServiceSummaryModel?.ServiceDetails?.Total);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
        // The Save button needs the exact status text "Awaiting approval" and a pending approval.
        // The status comparison is case-sensitive, unlike the location-type checks.
        if (ViewModel?.BookingModel?.StatusCode == "Awaiting approval")
        {
            if (ViewModel.getServiceSummaryModel?.ServiceDetails?.IsServiceApprovalPending == true)
            {
                builder.OpenElement(1187, "div");
                builder.AddAttribute(1188, "class", "col-sm-12 pt-3 pb-3");
                builder.AddContent(1189, localizer["UVVDiscount"]);
                builder.CloseElement();
                builder.AddMarkupContent(1190, "\n");
                builder.OpenElement(1191, "div");
                builder.AddAttribute(1192, "class", "col-sm-12 pt-3 pb-3 text-right");
                builder.OpenElement(1193, "button");
                builder.AddAttribute(1194, "class", "btn btn-green");
                builder.AddAttribute(1195, "href", "javascript:void(0)");
                // ApproveByService is wrapped in a lambda with no arguments; the approval choices
                // it acts on were already written into the row objects by the bindings.
                builder.AddAttribute(1196, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ApproveByService()));
                builder.AddContent(1197, locCommon["save"]);
                builder.CloseElement();
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Draws one label and euro amount row of the booking amount card. It uses sequence through
    /// sequence plus 9, so a call at 1219 occupies 1219 to 1228.
    /// </summary>
    private void RenderAmountRow(RenderTreeBuilder builder, int sequence, string label, object amount)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", "row");
        builder.OpenElement(sequence + 2, "div");
        builder.AddAttribute(sequence + 3, "class", "col-8");
        builder.AddContent(sequence + 4, label);
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 5, "\n");
        builder.OpenElement(sequence + 6, "div");
        builder.AddAttribute(sequence + 7, "class", "col-4 text-right pl-0");
        builder.AddMarkupContent(sequence + 8, "\n€");
        // Passing a null amount renders no text, so a missing value shows as a bare euro sign.
        builder.AddContent(sequence + 9, amount);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the booking amount card with sequence numbers 1209 to 1304. Rows: services excluding
    /// VAT, additional work, subtotal, optional discount and net total, VAT with its percentage,
    /// then the bold total. Every amount is shown as stored; none is calculated here.
    /// </summary>
    private void RenderBookingAmount(RenderTreeBuilder builder)
    {
        // calculation may be null. Each ?. then yields null and every row still renders with an
        // empty amount, so the card never throws on a booking without calculation details.
        var calculation = ViewModel?.BookingModel?.CompanyCalculationDetails;
        builder.OpenElement(1209, "div");
        builder.AddAttribute(1210, "class", "card shadow-sm lh-lg fw-normal mb-4 ");
        builder.OpenElement(1211, "div");
        builder.AddAttribute(1212, "class", "card-header");
        builder.OpenElement(1213, "h6");
        builder.AddAttribute(1214, "class", "fw-bold");
        builder.AddContent(1215, localizer["bookingamount"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1216, "\n");
        builder.OpenElement(1217, "div");
        builder.AddAttribute(1218, "class", "card-body ");
        // The three fixed rows start at 1219, 1232 and 1243, each leaving room for the ten numbers
        // RenderAmountRow uses.
        RenderAmountRow(builder, 1219, localizer["servicesbooked"] + " " + locCommon["excl-VAT"], calculation?.ServiceAmount);
        builder.AddMarkupContent(1231, "\n");
        RenderAmountRow(builder, 1232, localizer["additionalwork"], calculation?.AdditionalWorkAmount);
        builder.AddMarkupContent(1242, "\n");
        RenderAmountRow(builder, 1243, localizer["subtotal"], calculation?.ServiceAndAdditionalWorkAmount);
        // The discount and net-total rows use the same string test on DiscountEnabled as the
        // service summary, so both panels agree on whether a discount is shown.
        if (DiscountEnabled.ToLower() == "true")
        {
            builder.OpenElement(1253, "div");
            builder.AddAttribute(1254, "class", "row");
            builder.OpenElement(1255, "div");
            builder.AddAttribute(1256, "class", "col-8");
            builder.AddContent(1257, localizer["discount"]);
            builder.AddContent(1258, "  ");
            builder.OpenElement(1259, "small");
            builder.OpenElement(1260, "em");
            builder.AddContent(1261, locCommon["on-booked-service"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1262, " (-)\n");
            builder.CloseElement();
            builder.AddMarkupContent(1263, "\n");
            builder.OpenElement(1264, "div");
            builder.AddAttribute(1265, "class", "col-4 text-right pl-0");
            builder.AddMarkupContent(1266, "\n€");
            builder.AddContent(1267, (object)calculation?.DiscountAmount);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(1268, "\n");
            // The net total row takes 1269 to 1278, and the VAT row continues at 1279.
            RenderAmountRow(builder, 1269, localizer["totalnet"], calculation?.ServiceAddiionalWorkDiscountExcTaxAmount);
        }
        builder.OpenElement(1279, "div");
        builder.AddAttribute(1280, "class", "row");
        builder.OpenElement(1281, "div");
        builder.AddAttribute(1282, "class", "col-8");
        builder.AddContent(1283, localizer["Plusvat"]);
        builder.AddContent(1284, " (");
        // The percentage is printed between parentheses, so a stored 19 reads "(19%)".
        builder.AddContent(1285, (object)calculation?.TaxPercentage);
        builder.AddMarkupContent(1286, "%)\n");
        builder.CloseElement();
        builder.AddMarkupContent(1287, "\n");
        builder.OpenElement(1288, "div");
        builder.AddAttribute(1289, "class", "col-4 text-right pl-0");
        builder.AddMarkupContent(1290, "\n€");
        builder.AddContent(1291, (object)calculation?.TotalTaxAmount);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1292, "\n");
        builder.OpenElement(1293, "div");
        builder.AddAttribute(1294, "class", "row mb-3");
        builder.OpenElement(1295, "div");
        builder.AddAttribute(1296, "class", "col-8");
        builder.OpenElement(1297, "b");
        builder.AddContent(1298, localizer["total"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1299, "\n");
        builder.OpenElement(1300, "div");
        builder.AddAttribute(1301, "class", "col-4 text-right pl-0");
        builder.OpenElement(1302, "b");
        builder.AddMarkupContent(1303, "€");
        // The bold total is TotalAmountIncludingTaxAndDiscount, printed as stored.
        builder.AddContent(1304, (object)calculation?.TotalAmountIncludingTaxAndDiscount);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the booking's status timeline as disabled checkboxes and then the assigned-drivers
    /// panel, with sequence numbers 1306 to 1331.
    /// </summary>
    private void RenderTracking(RenderTreeBuilder builder)
    {
        builder.OpenElement(1306, "div");
        builder.AddAttribute(1307, "class", "row");
        builder.OpenElement(1308, "div");
        builder.AddAttribute(1309, "class", "col-xl-12 col-lg-12");
        builder.OpenElement(1310, "div");
        builder.AddAttribute(1311, "class", "card shadow-sm border-0 mb-4 mb-sm-0");
        builder.OpenElement(1312, "div");
        builder.AddAttribute(1313, "class", "card-header");
        builder.OpenElement(1314, "h6");
        builder.AddAttribute(1315, "class", "d-flex");
        builder.AddContent(1316, localizer["trackBooking"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1317, "\n");
        builder.OpenElement(1318, "div");
        builder.AddAttribute(1319, "class", "tracking-id p-3 pt-2 ");
        builder.OpenElement(1320, "div");
        builder.AddAttribute(1321, "class", "mt-4 font-15");
        // Each status in bookingStatusModels becomes one read-only checkbox row with its Status
        // text.
        foreach (BookingStatusModel status in ViewModel?.bookingStatusModels)
        {
            builder.OpenElement(1322, "div");
            builder.AddAttribute(1323, "class", "form-check form-check-inline order-track");
            builder.OpenElement(1324, "label");
            builder.AddAttribute(1325, "class", "form-check-label align-content-center");
            // GetValueOrDefault turns a null IsSelected into false, so unknown statuses show
            // unchecked. Checked and unchecked inputs use separate sequence numbers because they
            // are different markup.
            if (status.IsSelected.GetValueOrDefault())
            {
                builder.AddMarkupContent(1326, "<input class=\"form-check-input mr-4\" type=\"checkbox\" disabled checked>");
            }
            else
            {
                builder.AddMarkupContent(1327, "<input class=\"form-check-input mr-4\" type=\"checkbox\" disabled>");
            }
            builder.AddContent(1328, status.Status);
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(1329, "\n");
        // The drivers panel receives the whole booking model, placed after the tracking card
        // inside the same row.
        builder.OpenComponent<AssignedDriversDetails>(1330);
        builder.AddAttribute(1331, "BookingDetails", ViewModel.BookingModel);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Renders the popup's Confirm and Close buttons in a div with the given class, using sequence
    /// through sequence plus 10. For example, a call at 1445 uses 1445 to 1455, and the next frame
    /// starts at 1456.
    /// </summary>
    private void RenderPopupButtons(RenderTreeBuilder builder, int sequence, string cssClass)
    {
        builder.OpenElement(sequence, "div");
        builder.AddAttribute(sequence + 1, "class", cssClass);
        builder.OpenElement(sequence + 2, "a");
        // The popup's Confirm and Close go to popupWheelColletionSave and
        // popupWheelColletionClose, separate from the card's own wheel collection handlers.
        builder.AddAttribute(sequence + 3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionSave));
        builder.AddAttribute(sequence + 4, "class", "btn btn-green");
        builder.AddContent(sequence + 5, localizer["confirm"]);
        builder.CloseElement();
        builder.AddMarkupContent(sequence + 6, "\n");
        builder.OpenElement(sequence + 7, "a");
        builder.AddAttribute(sequence + 8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, popupWheelColletionClose));
        builder.AddAttribute(sequence + 9, "class", "btn btn-border");
        builder.AddContent(sequence + 10, locCommon["close"]);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Body of the wheel collection window, with sequence numbers 1362 to 1532. It mirrors the
    /// card's editor, adding Confirm and Close buttons in the branches that allow them.
    /// </summary>
    private void RenderWheelPopupContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(1362, "div");
        builder.AddAttribute(1363, "class", "relative min-height-card");
        // While loadingWheelPopup is true the whole window body is a small spinner.
        if (loadingWheelPopup)
        {
            builder.OpenComponent<SmallLoading>(1364);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenElement(1365, "div");
            builder.AddAttribute(1366, "class", "row");
            builder.OpenElement(1367, "div");
            builder.AddAttribute(1368, "class", "col-xl-4 col-md-6 mb-3");
            builder.OpenElement(1369, "label");
            builder.AddContent(1370, localizer["Wheeltype"]);
            builder.CloseElement();
            builder.AddMarkupContent(1371, "<br>\n");
            builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(1372);
            builder.AddAttribute(1373, "Id", "TyreProfile");
            builder.AddAttribute(1374, "Class", "cw-480 custom-input date-time form-control");
            builder.AddAttribute(1375, "Data", TyreProfiles);
            builder.AddAttribute(1376, "TextField", "DisplayValue");
            builder.AddAttribute(1377, "ValueField", "MetadataValue");
            builder.AddAttribute(1378, "DefaultText", (string)locCommon["select"]);
            // Like the card editor, the popup binds tyre profile directly to BookingModel, so the
            // popup and the card read and write the same values.
            builder.AddAttribute(1379, "Value", ViewModel.BookingModel.TyreProfile);
            builder.AddAttribute(1380, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.BookingModel.TyreProfile = value));
            builder.AddAttribute(1381, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.TyreProfile));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(1382, "\n");
            builder.OpenElement(1383, "div");
            builder.AddAttribute(1384, "class", "col-xxl-4 col-xl-4 col-md-6 mb-3 ");
            builder.OpenElement(1385, "label");
            builder.AddContent(1386, localizer["Wheellocationtype"]);
            builder.CloseElement();
            builder.AddMarkupContent(1387, "\n");
            builder.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(1388);
            builder.AddAttribute(1389, "Id", "TyreProfile");
            builder.AddAttribute(1390, "Class", "cw-480 custom-input date-time form-control");
            builder.AddAttribute(1391, "Data", WheelLocation);
            builder.AddAttribute(1392, "TextField", "DisplayValue");
            builder.AddAttribute(1393, "ValueField", "MetadataValue");
            builder.AddAttribute(1394, "Value", ViewModel.BookingModel.WheelLocationType);
            builder.AddAttribute(1395, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.WheelLocationType));
            // The popup's location type change goes through GetWheelLocationType, which decides
            // what lands in WheelLocationType before the branches below are chosen.
            builder.AddAttribute(1396, "ValueChanged", EventCallback.Factory.Create<string>(this, (string wheelLocationType) => GetWheelLocationType(wheelLocationType)));
            builder.AddAttribute(1397, "DefaultText", (string)locCommon["select"]);
            builder.CloseComponent();
            builder.CloseElement();
            // For ronyahotel the popup shows the storage number, the hotel picker and then the
            // Confirm and Close buttons.
            if (!string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType) && ViewModel.BookingModel.WheelLocationType.ToLower() == "ronyahotel")
            {
                builder.OpenElement(1398, "div");
                builder.AddAttribute(1399, "class", "col-xxl-3 col-xl-4 col-md-6 mb-3 ");
                builder.OpenElement(1400, "label");
                builder.AddContent(1401, localizer["dranerixStorageNumber"]);
                builder.CloseElement();
                if (!string.IsNullOrEmpty(ViewModel.BookingModel.StorageNumber))
                {
                    builder.OpenComponent<TelerikTextBox>(1402);
                    builder.AddAttribute(1403, "Class", "custom-input date-time form-control");
                    builder.AddAttribute(1404, "Enabled", false);
                    builder.AddAttribute(1405, "Placeholder", (string)localizer["dranerixStorageNumber"]);
                    builder.AddAttribute(1406, "Value", ViewModel.BookingModel.StorageNumber);
                    builder.AddAttribute(1407, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.BookingModel.StorageNumber = value));
                    builder.AddAttribute(1408, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.BookingModel.StorageNumber));
                    builder.CloseComponent();
                }
                else
                {
                    builder.AddMarkupContent(1409, "<p>-</p>");
                }
                builder.CloseElement();
                builder.OpenElement(1410, "div");
                builder.AddAttribute(1411, "class", "col-12 mt-3 b-3");
                foreach (WheelHotelModel hotelAddress in wheelHotelModels)
                {
                    bool isSelected = ViewModel.BookingModel.WheelLocationId == hotelAddress.Id;
                    // As in the card, selected and unselected rows use separate ranges (1412 to
                    // 1427 and 1428 to 1443), so moving the selection rebuilds the affected rows.
                    builder.OpenElement(isSelected ? 1412 : 1428, "label");
                    builder.AddAttribute(isSelected ? 1413 : 1429, "class", "w-100 shadow p-3 d-flex align-items-center");
                    builder.AddAttribute(isSelected ? 1414 : 1430, "for", "inlineRadio1");
                    builder.OpenElement(isSelected ? 1415 : 1431, "button");
                    builder.AddAttribute(isSelected ? 1416 : 1432, "type", "button");
                    builder.AddAttribute(isSelected ? 1417 : 1433, "class", isSelected ? "btn btn-radio btn-select selected" : "btn btn-radio btn-select");
                    builder.AddAttribute(isSelected ? 1418 : 1434, "name", "r-2");
                    builder.AddAttribute(isSelected ? 1419 : 1435, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { selecedHotelAddress(hotelAddress.Id); }));
                    builder.CloseElement();
                    builder.AddMarkupContent(isSelected ? 1420 : 1436, "\n");
                    builder.OpenElement(isSelected ? 1421 : 1437, "span");
                    builder.AddAttribute(isSelected ? 1422 : 1438, "class", "car-name pl-1");
                    builder.AddContent(isSelected ? 1423 : 1439, hotelAddress.WheelHotelName);
                    builder.AddContent(isSelected ? 1424 : 1440, ", +");
                    builder.AddContent(isSelected ? 1425 : 1441, hotelAddress.PhoneNo);
                    builder.AddContent(isSelected ? 1426 : 1442, ", ");
                    builder.AddContent(isSelected ? 1427 : 1443, hotelAddress.Address);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.AddMarkupContent(1444, "\n");
                // RenderPopupButtons takes 1445 to 1455 here.
                RenderPopupButtons(builder, 1445, "col-12 text-right mt-3");
            }
            else if (!string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType) && ViewModel.BookingModel.WheelLocationType.ToLower() == "tirehotel")
            {
                // For tirehotel the buttons appear only when a tire hotel already exists; the add
                // tile and the TierHotel form render without them.
                if (checkTierHotel)
                {
                    builder.OpenElement(1456, "div");
                    builder.AddAttribute(1457, "class", "col-12");
                    if (tierHotelModel != null && !string.IsNullOrEmpty(tierHotelModel.BusinessName))
                    {
                        builder.OpenElement(1458, "label");
                        builder.AddContent(1459, localizer["Addressforwheel"]);
                        builder.CloseElement();
                        builder.AddMarkupContent(1460, "\n");
                        builder.OpenElement(1461, "div");
                        builder.AddAttribute(1462, "class", "row align-items-center shadow m-1 p-2");
                        builder.OpenElement(1463, "div");
                        builder.AddAttribute(1464, "class", "col-lg-9");
                        builder.OpenElement(1465, "div");
                        builder.AddAttribute(1466, "class", "row");
                        builder.OpenElement(1467, "div");
                        builder.AddAttribute(1468, "class", "col-xl-12");
                        builder.AddContent(1469, tierHotelModel.BusinessName);
                        builder.AddContent(1470, ", +");
                        builder.AddContent(1471, tierHotelModel.PhoneNo);
                        builder.AddContent(1472, ", ");
                        builder.AddContent(1473, tierHotelModel.Address);
                        builder.CloseElement();
                        builder.AddMarkupContent(1474, "\n");
                        builder.OpenElement(1475, "div");
                        builder.AddAttribute(1476, "class", "col-xl-12");
                        if (!string.IsNullOrEmpty(tierHotelModel.StorageNumber))
                        {
                            builder.OpenElement(1477, "span");
                            builder.AddAttribute(1478, "class", "fw-500");
                            builder.AddContent(1479, localizer["wheelStorageNumber"]);
                            builder.AddContent(1480, ": ");
                            builder.CloseElement();
                            builder.AddContent(1481, tierHotelModel.StorageNumber);
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(1482, "\n");
                        builder.OpenElement(1483, "div");
                        builder.AddAttribute(1484, "class", "col-lg-3 text-right");
                        builder.OpenElement(1485, "button");
                        builder.AddAttribute(1486, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, UpdateTierHotel));
                        builder.AddAttribute(1487, "class", "btn fill-icon fill-green-icon");
                        builder.AddAttribute(1488, "id", "hover-tooltip");
                        builder.AddAttribute(1489, "title", (string)locCommon["edit"]);
                        builder.AddMarkupContent(1490, "<i class=\"bx bxs-pencil\"></i>");
                        builder.CloseElement();
                        builder.AddMarkupContent(1491, "\n");
                        builder.OpenElement(1492, "button");
                        builder.AddAttribute(1493, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteTierHotel));
                        builder.AddAttribute(1494, "class", "btn fill-icon fill-red-icon ml-2");
                        builder.AddAttribute(1495, "id", "hover-tooltip");
                        builder.AddAttribute(1496, "title", (string)locCommon["delete"]);
                        builder.AddMarkupContent(1497, "<i class=\"bx bx-trash\"></i>");
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.CloseElement();
                        builder.AddMarkupContent(1498, "\n");
                        // The buttons take 1499 to 1509, and the add-tile branch continues at
                        // 1510.
                        RenderPopupButtons(builder, 1499, "text-right mt-4");
                    }
                    else
                    {
                        // The add tile calls AddTierAddress with no Confirm or Close beside it, so
                        // the user must finish the tire hotel first.
                        builder.OpenElement(1510, "a");
                        builder.AddAttribute(1511, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddTierAddress));
                        builder.OpenElement(1512, "div");
                        builder.AddAttribute(1513, "class", "cursor-pointer w-100 add-new-address h-25 shadow p-3");
                        builder.AddMarkupContent(1514, "<i class=\"ri-add-circle-fill ri-lg mr-2\"></i> ");
                        builder.AddContent(1515, localizer["Addaddress"]);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                else
                {
                    // The TierHotel form sits in a fixed-height wrapper so it fits the window, and
                    // it gets the same EditTier, BookingId and CloseTeir wiring as in the card.
                    builder.OpenElement(1516, "div");
                    builder.AddAttribute(1517, "class", "fixed-height");
                    builder.OpenComponent<TierHotel>(1518);
                    builder.AddAttribute(1519, "EditTier", EditTier);
                    builder.AddAttribute(1520, "BookingId", BookingId);
                    builder.AddAttribute(1521, "CloseTeir", EventCallback.Factory.Create(this, CloseTeir));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            else
            {
                // Any other location type, including none selected yet, gets only the Confirm and
                // Close buttons, at 1522 to 1532.
                RenderPopupButtons(builder, 1522, "col-12 text-right mt-3");
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
