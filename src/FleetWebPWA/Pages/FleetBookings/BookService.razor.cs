/*
 * Renders the book-a-service page: a postcode and plate search, a table of matching fleet vehicles
 * with actions that depend on each vehicle's booking status, a card for the chosen vehicle with
 * mileage entry and a service-type choice, a cart summary, and, once a vehicle is being booked,
 * one of two booking components. All state and handlers come from BookServiceBase; the render
 * reads its fields (postCode, CarPlateNumber, companyVehicleModelLists, companyVehicleModelList)
 * and wires buttons back to its methods (GetPostCodeDetails, SearchCarDetails, bookServiceForCar,
 * startBooking and others). The CSS display strings displaySelectCar, displayOne and displayTwo
 * decide which card shows. The booleans bookingServiceForCar and selectedServiceType decide
 * whether a booking component is appended and which one. Two confirmation dialogs at the top send
 * the user's yes/no answer back to UserResponse and CancelBookingResponse.
 */
using Application.Models;
using CoreLibrary;
using Fleet.Environments;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using System.Linq;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Maps the page to /book-service. Fields and handlers used in the markup live in
    /// BookServiceBase; this class adds only the rendering and the injected localizers and
    /// environment.
    /// </summary>
    [Route("/book-service")]
    public class BookService : BookServiceBase
    {
        /// <summary>
        /// Each builder call carries a fixed sequence number tied to its place in the markup, not
        /// to runtime order. The diff uses these numbers to match old and new frames, so rows
        /// emitted inside the vehicle loop reuse the same numbers for every item. Any edit must
        /// keep the numbers literal and increasing in source order, or updates between renders will
        /// be matched wrongly.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Delete dialog: it shows while IsDeleteConfirmDialogVisible is true, and the user's
            // boolean answer is delivered to UserResponse in the base class.
            __builder.OpenComponent<Fleet.Shared.DeleteConfirm>(0);
            __builder.AddAttribute(1, "UserResponse", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, UserResponse)));
            __builder.AddAttribute(2, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(IsDeleteConfirmDialogVisible));
            __builder.CloseComponent();
            __builder.AddMarkupContent(3, "\r\n");
            // Cancel dialog, same pattern as the delete dialog: visibility comes from
            // IsBookingCancelConfirmDialogVisible and the answer goes to CancelBookingResponse.
            __builder.OpenComponent<Fleet.Shared.CancelBookingConfirm>(4);
            __builder.AddAttribute(5, "UserResponse", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Boolean>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Boolean>(this, CancelBookingResponse)));
            __builder.AddAttribute(6, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(IsBookingCancelConfirmDialogVisible));
            __builder.CloseComponent();
            __builder.AddMarkupContent(7, "\r\n\r\n");
            // One shared tooltip serves every element matching #hover-tooltip. The action buttons
            // in the vehicle table all reuse that id and put their localized hint in title, and
            // the tooltip shows that hint below the hovered button.
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTooltip>(8);
            __builder.AddAttribute(9, "TargetSelector", "#hover-tooltip");
            __builder.AddAttribute(10, "ShowOn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipShowEvent>(Telerik.Blazor.TooltipShowEvent.Hover));
            __builder.AddAttribute(11, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipPosition>(Telerik.Blazor.TooltipPosition.Bottom));
            __builder.CloseComponent();
            __builder.AddMarkupContent(12, "\r\n");
            __builder.OpenElement(13, "section");
            __builder.AddAttribute(14, "class", "pb-2");
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "class");
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class", "heading_top_section");
            // Outer wrapper for the whole booking area. Its display value comes straight from
            // displaySelectCar, so the base class can hide the search, cart and selected-vehicle
            // cards together.
            __builder.OpenElement(19, "nav");
            __builder.AddAttribute(20, "style", "--bs-breadcrumb-divider:'>';");
            __builder.AddAttribute(21, "aria-label", "breadcrumb");
            __builder.OpenElement(22, "ol");
            __builder.AddAttribute(23, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            __builder.OpenElement(24, "li");
            // Search card. Its display style is switched through displayOne, opposite the
            // selected-vehicle card further down, which uses displayTwo.
            __builder.AddAttribute(25, "class", "breadcrumb-item active");
            __builder.AddAttribute(26, "aria-current", "page");
            __builder.AddContent(27, localizer["bookaservice"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(28, "\r\n        ");
            __builder.OpenElement(29, "div");
            __builder.AddAttribute(30, "class", "row pt-2 align-items-center");
            __builder.OpenElement(31, "div");
            __builder.AddAttribute(32, "class", "col-12");
            __builder.OpenElement(33, "div");
            __builder.AddAttribute(34, "class", "heading");
            __builder.OpenElement(35, "h3");
            __builder.AddAttribute(36, "class", "fw-bold mb-0");
            __builder.AddMarkupContent(37, "<a href=\"/dashboard\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a> ");
            __builder.AddContent(38, localizer["bookaservice"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(39, "\r\n\r\n");
            __builder.OpenElement(40, "div");
            __builder.AddAttribute(41, "style", "display:" + displaySelectCar);
            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", "row mb-5 pb-5 mt-2");
            __builder.OpenElement(44, "div");
            __builder.AddAttribute(45, "class", "col-xl-8 col-lg-7 pb-4 pb-md-2 bkng-create");
            __builder.OpenElement(46, "div");
            __builder.AddAttribute(47, "class", "card");
            __builder.AddAttribute(48, "style", "display:" + displayOne);
            __builder.OpenElement(49, "div");
            __builder.AddAttribute(50, "class", "card-header d-sm-flex justify-content-between align-items-center");
            __builder.OpenElement(51, "h5");
            __builder.AddContent(52, localizer["selectvehicle"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(53, "\r\n                ");
            __builder.OpenElement(54, "div");
            __builder.AddAttribute(55, "class", "card-body relative min-height-card");
            __builder.OpenElement(56, "div");
            __builder.AddAttribute(57, "class", "row");
            // While Loader is true, the whole search form and table are replaced by a spinner.
            // Clearing Loader in the base class is what brings the form back.
            if (Loader)
            {
                __builder.OpenComponent<Fleet.Shared.SmallLoading>(58);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(59, "div");
                __builder.AddAttribute(60, "class", "col-xxl-4 col-xl-5 col-lg-12 col-md-6 col-sm-6 mb-3");
                __builder.OpenElement(61, "label");
                __builder.AddAttribute(62, "class", "f-w-500");
                __builder.AddContent(63, localizer["enterPostcode"]);
                __builder.AddContent(64, " ");
                __builder.AddMarkupContent(65, "<span class=\"form-label text-danger\"> * </span>");
                __builder.CloseElement();
                __builder.AddMarkupContent(66, "<br>\r\n                                ");
                __builder.OpenElement(67, "div");
                __builder.AddAttribute(68, "class", "row");
                __builder.OpenElement(69, "div");
                __builder.AddAttribute(70, "class", "col-xl-7 col-6 pr-0");
                // The key-press handler sits on a wrapping span, not on the textbox. Key events
                // from the inner input bubble up, so KeyHandlerPostcode still sees every key typed
                // into the postcode box.
                __builder.OpenElement(71, "span");
                __builder.AddAttribute(72, "onkeypress", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, KeyHandlerPostcode));
                __builder.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(73);
                __builder.AddAttribute(74, "Class", "form-control");
                __builder.AddAttribute(75, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(localizer["postcode"]));
                // Value shows postCode, but ValueChanged does not assign it. Typed text reaches
                // postCode only through clearPostcodeDetails, so that handler must store the new
                // value or the box will not keep edits.
                __builder.AddAttribute(76, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(postCode));
                __builder.AddAttribute(77, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => postCode));
                __builder.AddAttribute(78, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, clearPostcodeDetails)));
                // Caps the postcode input at 10 characters.
                __builder.AddAttribute(79, "MaxLength", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<System.Int32>>(10));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(80, "\r\n                                    ");
                __builder.OpenElement(81, "div");
                __builder.AddAttribute(82, "class", "col-xl-5 col-6 pl-0");
                __builder.OpenElement(83, "button");
                __builder.AddAttribute(84, "type", "button");
                // The Verify button runs GetPostCodeDetails on the current postCode.
                __builder.AddAttribute(85, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, GetPostCodeDetails));
                __builder.AddAttribute(86, "class", "verify-btn pr-0 pl-1");
                __builder.AddContent(87, locCommon["verify"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // The city line with a check icon appears only once defaultPostalCodeModel exists
                // and has a non-null City. With no model, or a null City, nothing is shown under
                // the postcode box.
                if (defaultPostalCodeModel != null && defaultPostalCodeModel.City != null)
                {
                    __builder.OpenElement(88, "span");
                    __builder.AddAttribute(89, "class", "d-flex align-content-center mt-3");
                    __builder.AddContent(90, defaultPostalCodeModel.City);
                    __builder.AddMarkupContent(91, "<i class=\'bx bxs-check-circle text-green bx-sm ml-2\'></i>");
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.AddMarkupContent(92, "\r\n                            ");
                __builder.OpenElement(93, "div");
                __builder.AddAttribute(94, "class", "col-xxl-6 col-xl-7 col-lg-12 col-md-6 col-sm-6 mb-3");
                __builder.OpenElement(95, "label");
                __builder.AddAttribute(96, "class", "f-w-500");
                __builder.AddContent(97, localizer["carnumber"]);
                __builder.AddContent(98, " ");
                __builder.AddMarkupContent(99, "<span class=\"form-label text-danger\"> * </span>");
                __builder.CloseElement();
                __builder.AddMarkupContent(100, "<br>\r\n                                ");
                __builder.OpenElement(101, "div");
                __builder.AddAttribute(102, "class", "row");
                __builder.OpenElement(103, "div");
                __builder.AddAttribute(104, "class", "col-xxl-5 col-xl-6 col-sm-6 col-6 pr-0");
                // Same bubbling arrangement as the postcode box: KeyHandlerTb receives key presses
                // from the plate-number textbox inside this span.
                __builder.OpenElement(105, "span");
                __builder.AddAttribute(106, "onkeypress", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.KeyboardEventArgs>(this, KeyHandlerTb));
                __builder.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(107);
                __builder.AddAttribute(108, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(localizer["carnumber"]));
                __builder.AddAttribute(109, "Class", "form-control");
                __builder.AddAttribute(110, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(CarPlateNumber));
                // Unlike the postcode box, this is a plain two-way binding. Each change is written
                // straight into CarPlateNumber, with no extra handler.
                __builder.AddAttribute(111, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => CarPlateNumber = __value, CarPlateNumber))));
                __builder.AddAttribute(112, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => CarPlateNumber));
                __builder.CloseComponent();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(113, "\r\n                                    ");
                __builder.OpenElement(114, "div");
                __builder.AddAttribute(115, "class", "col-xxl-5 col-xl-6 col-sm-6 col-6 pl-0");
                __builder.OpenElement(116, "button");
                __builder.AddAttribute(117, "type", "button");
                // The search button runs SearchCarDetails, which the base class uses to fill
                // companyVehicleModelLists for the table below.
                __builder.AddAttribute(118, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SearchCarDetails));
                __builder.AddAttribute(119, "class", "verify-btn pr-0 pl-1");
                __builder.AddContent(120, localizer["searchVehicle"]);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // The table renders only when the list is non-null and has at least one item.
                // Count() enumerates the sequence, so a null or empty result shows no table at
                // all, not even a header.
                if (companyVehicleModelLists != null && companyVehicleModelLists.Count() > 0)
                {
                    __builder.OpenElement(121, "div");
                    __builder.AddAttribute(122, "class", "col-xl-12 mt-5");
                    __builder.OpenElement(123, "div");
                    __builder.AddAttribute(124, "class", "table-bookservice");
                    __builder.OpenElement(125, "table");
                    __builder.AddAttribute(126, "class", "table table-custom-boooking-servie");
                    __builder.OpenElement(127, "thead");
                    // Keeps the header row pinned at the top of the scrolling table container.
                    __builder.AddAttribute(128, "style", "position: sticky;top:0;");
                    __builder.OpenElement(129, "tr");
                    __builder.OpenElement(130, "th");
                    __builder.AddAttribute(131, "width", "30%");
                    __builder.AddContent(132, localizer["carnumber"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(133, "\r\n                                                    ");
                    __builder.OpenElement(134, "th");
                    __builder.AddContent(135, localizer["make"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(136, "\r\n                                                    ");
                    __builder.OpenElement(137, "th");
                    __builder.AddContent(138, localizer["model"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(139, "\r\n                                                    ");
                    __builder.OpenElement(140, "th");
                    __builder.AddContent(141, localizer["action"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(142, "\r\n                                            ");
                    __builder.OpenElement(143, "tbody");
                    // Each iteration gets its own item variable, so the lambdas on that row's
                    // buttons capture that row's vehicle rather than the last one in the list.
                    foreach (var item in companyVehicleModelLists)
                    {
                        __builder.OpenElement(144, "tr");
                        __builder.OpenElement(145, "td");
                        __builder.AddContent(146, item.LicensePlateNumber);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(147, "\r\n                                                        ");
                        __builder.OpenElement(148, "td");
                        __builder.AddContent(149, item.Make);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(150, "\r\n                                                        ");
                        __builder.OpenElement(151, "td");
                        __builder.AddContent(152, item.Model);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(153, "\r\n                                                        ");
                        __builder.OpenElement(154, "td");
                        // Vehicles that can be booked again get a select button. That covers no
                        // BookingStatus, a status with a null StatusCode, or a code that
                        // lowercases to "bookingcancel", "booking completed" or "booking
                        // rejected". For example, "Booking Completed" becomes "booking completed"
                        // and matches. Because || short-circuits, the later clauses run only when
                        // BookingStatus is non-null, so they dereference it safely.
                        if (item.BookingStatus == null || item.BookingStatus != null && item.BookingStatus.StatusCode == null || item.BookingStatus.StatusCode != null && item.BookingStatus.StatusCode.ToLower()=="bookingcancel" || item.BookingStatus.StatusCode != null && item.BookingStatus.StatusCode.ToLower()=="booking completed" || item.BookingStatus.StatusCode != null && item.BookingStatus.StatusCode.ToLower()=="booking rejected")
                        {
                            __builder.OpenElement(155, "button");
                            __builder.AddAttribute(156, "type", "button");
                            // Starts a booking for this row's vehicle through bookServiceForCar.
                            __builder.AddAttribute(157, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => bookServiceForCar(item)));
                            __builder.AddAttribute(158, "class", "btn fill-icon fill-green-icon");
                            __builder.AddAttribute(159, "id", "hover-tooltip");
                            __builder.AddAttribute(160, "title", localizer["selectContinue"]);
                            __builder.AddMarkupContent(161, "<i class=\'bx bx-list-check bx-sm\'></i>");
                            __builder.CloseElement();
                        }
                        else if (item.BookingStatus != null && item.BookingStatus.StatusCode != null && item.BookingStatus.StatusCode.ToLower() == "incart")
                        {
                            __builder.OpenElement(162, "button");
                            __builder.AddAttribute(163, "type", "button");
                            // Sends the booking's id to DeleteBooking. Whether it is deleted
                            // depends on the answer returned through the delete dialog's
                            // UserResponse.
                            __builder.AddAttribute(164, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => DeleteBooking(item.BookingStatus.BookingId)));
                            __builder.AddAttribute(165, "class", "btn close-btn-red mr-2 fill-icon-cancel");
                            __builder.AddAttribute(166, "id", "hover-tooltip");
                            __builder.AddAttribute(167, "title", localizer["deleteBooking"]);
                            __builder.AddMarkupContent(168, "<i class=\'bx bx-trash bx-sm\'></i>");
                            __builder.CloseElement();
                            __builder.OpenElement(169, "button");
                            __builder.AddAttribute(170, "type", "button");
                            __builder.AddAttribute(171, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => bookServiceForCar(item)));
                            __builder.AddAttribute(172, "id", "hover-tooltip");
                            __builder.AddAttribute(173, "class", "btn fill-icon fill-green-icon");
                            __builder.AddAttribute(174, "title", localizer["continue"]);
                            __builder.AddMarkupContent(175, "<i class=\'bx bx-play bx-sm\'></i>");
                            __builder.CloseElement();
                        }
                        else
                        {
                            // Active bookings ("awaiting approval" or "booking confirmed", any
                            // case) get a cancel button plus a view link. Every other remaining
                            // status gets only the view link.
                            if (item.BookingStatus != null && item.BookingStatus.StatusCode != null && (item.BookingStatus.StatusCode.ToLower() == "awaiting approval" || item.BookingStatus.StatusCode.ToLower() == "booking confirmed"))
                            {
                                __builder.OpenElement(176, "button");
                                __builder.AddAttribute(177, "type", "button");
                                // Passes the booking id to CancelBooking. The user then answers in
                                // the cancel dialog, whose result goes to CancelBookingResponse.
                                __builder.AddAttribute(178, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => CancelBooking(item.BookingStatus.BookingId)));
                                __builder.AddAttribute(179, "id", "hover-tooltip");
                                __builder.AddAttribute(180, "class", "btn close-btn-red mr-2 fill-icon-cancel");
                                __builder.AddAttribute(181, "title", localizer["cancelBooking"]);
                                __builder.AddMarkupContent(182, "<i class=\'bx bx-x bx-sm\'></i>");
                                __builder.CloseElement();
                                // WithOutConcierge is nullable, so only an explicit true picks the
                                // without-concierge details route. Both null and false fall
                                // through to /booking-details/{id}. For example, BookingId 42 with
                                // WithOutConcierge true links to
                                // /booking-details-withoutconcierge/42.
                                if (item.WithOutConcierge != null && item.WithOutConcierge == true)
                                {
                                    __builder.OpenElement(183, "a");
                                    __builder.AddAttribute(184, "href", "/booking-details-withoutconcierge/" + item.BookingStatus.BookingId);
                                    __builder.AddAttribute(185, "class", "btn fill-icon fill-green-icon");
                                    __builder.AddAttribute(186, "id", "hover-tooltip");
                                    __builder.AddAttribute(187, "title", locCommon["view"]);
                                    __builder.AddMarkupContent(188, "<i class=\"bx bxs-show\"></i>");
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(189, "a");
                                    __builder.AddAttribute(190, "href", "/booking-details/" + item.BookingStatus.BookingId);
                                    __builder.AddAttribute(191, "class", "btn fill-icon fill-green-icon");
                                    __builder.AddAttribute(192, "id", "hover-tooltip");
                                    __builder.AddAttribute(193, "title", locCommon["view"]);
                                    __builder.AddMarkupContent(194, "<i class=\"bx bxs-show\"></i>");
                                    __builder.CloseElement();
                                }
                            }
                            else
                            {
                                // Same route choice as the active-booking case, but with no cancel
                                // button in front.
                                if (item.WithOutConcierge != null && item.WithOutConcierge == true)
                                {
                                    __builder.OpenElement(195, "a");
                                    __builder.AddAttribute(196, "href", "/booking-details-withoutconcierge/" + item.BookingStatus.BookingId);
                                    __builder.AddAttribute(197, "class", "btn fill-icon fill-green-icon");
                                    __builder.AddAttribute(198, "id", "hover-tooltip");
                                    __builder.AddAttribute(199, "title", locCommon["view"]);
                                    __builder.AddMarkupContent(200, "<i class=\"bx bxs-show\"></i>");
                                    __builder.CloseElement();
                                }
                                else
                                {
                                    __builder.OpenElement(201, "a");
                                    __builder.AddAttribute(202, "href", "/booking-details/" + item.BookingStatus.BookingId);
                                    __builder.AddAttribute(203, "class", "btn fill-icon fill-green-icon");
                                    __builder.AddAttribute(204, "id", "hover-tooltip");
                                    __builder.AddAttribute(205, "title", locCommon["view"]);
                                    __builder.AddMarkupContent(206, "<i class=\"bx bxs-show\"></i>");
                                    __builder.CloseElement();
                                }
                            }
                        }
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(207, "\r\n\r\n            \r\n            ");
            // Selected-vehicle card, shown through displayTwo. It echoes the chosen plate and
            // postcode as read-only text.
            __builder.OpenElement(208, "div");
            __builder.AddAttribute(209, "class", "card");
            __builder.AddAttribute(210, "style", "display:" + displayTwo);
            __builder.OpenElement(211, "div");
            __builder.AddAttribute(212, "class", "card-header d-sm-flex justify-content-between align-items-center");
            __builder.OpenElement(213, "h5");
            __builder.AddContent(214, localizer["selectvehicle"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(215, "\r\n                ");
            __builder.OpenElement(216, "div");
            __builder.AddAttribute(217, "class", "card-body relative min-height-card");
            __builder.OpenElement(218, "div");
            __builder.AddAttribute(219, "class", "row pb-4 mb-4 border-bottom");
            __builder.OpenElement(220, "div");
            __builder.AddAttribute(221, "class", "col-xl-5 col-md-6 col-sm-6 mb-3");
            __builder.OpenElement(222, "label");
            __builder.AddAttribute(223, "class", "f-w-500");
            __builder.AddContent(224, localizer["carnumber"]);
            __builder.AddMarkupContent(225, "<span class=\"form-label text-danger\">* </span>");
            __builder.CloseElement();
            __builder.AddMarkupContent(226, "<br>\r\n                            ");
            __builder.AddContent(227, CarPlateNumber);
            __builder.CloseElement();
            __builder.AddMarkupContent(228, "\r\n                        ");
            __builder.OpenElement(229, "div");
            __builder.AddAttribute(230, "class", "col-xxl-2 col-md-6 col-sm-6 mb-3");
            __builder.OpenElement(231, "label");
            __builder.AddAttribute(232, "class", "f-w-500");
            __builder.AddContent(233, localizer["postcode"]);
            __builder.AddContent(234, " ");
            __builder.AddMarkupContent(235, "<span class=\"form-label text-danger\"> * </span>");
            __builder.CloseElement();
            __builder.AddMarkupContent(236, "<br>\r\n                            ");
            __builder.AddContent(237, postCode);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(238, "\r\n                    ");
            __builder.OpenElement(239, "div");
            __builder.AddAttribute(240, "class", "row");
            __builder.OpenElement(241, "div");
            __builder.AddAttribute(242, "class", "col-xxl-4 col-md-6 col-sm-6 mb-3");
            __builder.OpenElement(243, "label");
            __builder.AddAttribute(244, "class", "f-w-500");
            __builder.AddContent(245, localizer["entermileage"]);
            __builder.AddContent(246, " ");
            __builder.AddMarkupContent(247, "<span class=\"form-label text-danger\"> * </span>");
            __builder.CloseElement();
            __builder.AddMarkupContent(248, "<br>\r\n                            ");
            __builder.OpenElement(249, "span");
            __builder.AddAttribute(250, "class", "d-flex");
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(251);
            __builder.AddAttribute(252, "Class", "form-control");
            // Mileage box. As with the postcode box, Value is one-way from RecordMileage, and
            // edits reach it only through RecordMileageChangeHandler.
            __builder.AddAttribute(253, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(RecordMileage));
            __builder.AddAttribute(254, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.String>>>(() => RecordMileage));
            __builder.AddAttribute(255, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.String>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, RecordMileageChangeHandler)));
            __builder.CloseComponent();
            __builder.AddContent(256, " ");
            __builder.AddMarkupContent(257, "<span class=\"ps-2\">km</span>");
            __builder.CloseElement();
            __builder.AddMarkupContent(258, "\r\n                            ");
            __builder.OpenElement(259, "span");
            __builder.AddAttribute(260, "class", "bg-light-blue p-2 ps-3 d-block font-12");
            __builder.AddContent(261, localizer["currentMileage"]);
            __builder.AddContent(262, ": ");
            __builder.OpenElement(263, "b");
            // Reads the single selected vehicle (companyVehicleModelList, singular), not the
            // search results list. Unlike the cart header, this line has no null check on the
            // vehicle.
            __builder.AddContent(264, companyVehicleModelList.CurrentMileage);
            __builder.AddContent(265, " km");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(266, "\r\n                        <div class=\"col-xxl-2 d-none d-none d-xxl-block mb-3\"></div>");
            // The service-type choice renders only when the postcode model exists and both
            // IswithConcierge and IswithoutConcierge are true. If only one mode is available, or
            // there is no model, no radio buttons appear.
            if (defaultPostalCodeModel != null)
            {
                if (defaultPostalCodeModel.IswithConcierge==true)
                {
                   if(defaultPostalCodeModel.IswithoutConcierge==true)
                   {
                        __builder.OpenElement(267, "div");
                        __builder.AddAttribute(268, "class", "col-xl-6 col-md-6 col-sm-6 mb-3");
                        __builder.OpenElement(269, "label");
                        __builder.AddAttribute(270, "class", "f-w-500");
                        __builder.AddContent(271, localizer["withConcierge"]);
                        __builder.AddMarkupContent(272, "<span class=\"form-label text-danger\">* </span>");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(273, "<br>\r\n                                ");
                        __builder.OpenElement(274, "div");
                        __builder.AddAttribute(275, "class", "form-check w-100");
                        __builder.OpenElement(276, "input");
                        __builder.AddAttribute(277, "class", "form-check-input");
                        __builder.AddAttribute(278, "type", "radio");
                        __builder.AddAttribute(279, "name", "flexRadioDefault");
                        // The first radio starts checked in the browser. That initial state is
                        // markup only: it does not read selectedServiceType, and nothing changes
                        // until a click calls selectServiceType.
                        __builder.AddAttribute(280, "checked");
                        // Clicking passes true to selectServiceType. selectedServiceType is what
                        // later decides between WithConciergeBooking (true) and
                        // WithoutConciergeBooking (false) at the end of the render.
                        __builder.AddAttribute(281, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => selectServiceType(true)));
                        __builder.CloseElement();
                        __builder.AddMarkupContent(282, "\r\n                                    ");
                        __builder.OpenElement(283, "label");
                        __builder.AddAttribute(284, "class", "form-check-label");
                        __builder.AddAttribute(285, "for", "flexRadioDefault1");
                        __builder.AddContent(286, localizer["withoutConcierge"]);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.AddMarkupContent(287, "\r\n                                ");
                        __builder.OpenElement(288, "div");
                        __builder.AddAttribute(289, "class", "form-check");
                        __builder.OpenElement(290, "input");
                        __builder.AddAttribute(291, "class", "form-check-input");
                        __builder.AddAttribute(292, "type", "radio");
                        // Shares the name attribute with the first radio, so the browser keeps the
                        // two mutually exclusive. Clicking passes false to selectServiceType.
                        __builder.AddAttribute(293, "name", "flexRadioDefault");
                        __builder.AddAttribute(294, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => selectServiceType(false)));
                        __builder.CloseElement();
                        __builder.AddMarkupContent(295, "\r\n                                    ");
                        __builder.OpenElement(296, "label");
                        __builder.AddAttribute(297, "class", "form-check-label");
                        __builder.AddAttribute(298, "for", "flexRadioDefault2");
                        __builder.AddContent(299, localizer["driverPickup"]);
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                   }
                }
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(300, "\r\n\r\n                ");
            __builder.OpenElement(301, "div");
            __builder.AddAttribute(302, "class", "card-footer pt-3 pb-3");
            __builder.OpenElement(303, "div");
            __builder.AddAttribute(304, "class", "row");
            __builder.OpenElement(305, "div");
            __builder.AddAttribute(306, "class", "col-xl-5 col-md-5");
            __builder.OpenElement(307, "button");
            __builder.AddAttribute(308, "type", "button");
            __builder.AddAttribute(309, "class", "btn btn-green button-border mb-2");
            // Goes back to picking another vehicle through ChangeNewVehicle in the base class.
            __builder.AddAttribute(310, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, ChangeNewVehicle));
            __builder.AddContent(311, localizer["changeVehicle"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(312, "\r\n                        ");
            __builder.OpenElement(313, "div");
            __builder.AddAttribute(314, "class", "col-xl-7 col-md-7 text-md-right");
            __builder.OpenElement(315, "button");
            __builder.AddAttribute(316, "type", "button");
            __builder.AddAttribute(317, "class", "btn send-booking mr-2 mb-2");
            __builder.AddAttribute(318, "tabindex", "103");
            // Runs SendbookingLink for the selected vehicle.
            __builder.AddAttribute(319, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SendbookingLink));
            __builder.AddMarkupContent(320, "<i class=\"bx bx-paper-plane pr-2\"></i> ");
            __builder.AddContent(321, localizer["sendBookingLink"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(322, "\r\n                            ");
            __builder.OpenElement(323, "button");
            __builder.AddAttribute(324, "type", "button");
            __builder.AddAttribute(325, "class", "btn btn-green mb-2");
            // Runs startBooking, the path that leads on to the booking components below.
            __builder.AddAttribute(326, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, startBooking));
            __builder.AddContent(327, localizer["useVehicle"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(328, "\r\n\r\n        \r\n        ");
            __builder.OpenElement(329, "div");
            __builder.AddAttribute(330, "class", "col-xl-4 col-lg-5 pb-4 pb-md-2");
            // Cart sidebar. The sticky-top class keeps it in view while the booking card scrolls.
            __builder.AddAttribute(331, "id", "sticky-sidebar");
            __builder.OpenElement(332, "div");
            __builder.AddAttribute(333, "class", "card shadow sticky-top");
            __builder.OpenElement(334, "div");
            __builder.AddAttribute(335, "class", "card-header");
            __builder.OpenElement(336, "h5");
            __builder.AddContent(337, localizer["yourcart"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(338, "\r\n                ");
            __builder.OpenElement(339, "div");
            __builder.AddAttribute(340, "class", "bg-light-blue");
            __builder.OpenElement(341, "div");
            __builder.AddAttribute(342, "class", "row align-items-center");
            __builder.OpenElement(343, "div");
            __builder.AddAttribute(344, "class", "col-sm-8 p-2 ps-4");
            __builder.OpenElement(345, "span");
            __builder.AddAttribute(346, "class", "ps-2");
            // Shows "Make, Model" for the selected vehicle, or a dash when there is no vehicle or
            // its Make is null. Model is printed as is, so a null Model leaves nothing after the
            // comma.
            if(companyVehicleModelList != null && companyVehicleModelList.Make != null)
            {
                __builder.OpenElement(347, "span");
                __builder.AddContent(348, companyVehicleModelList.Make);
                __builder.AddContent(349, ", ");
                __builder.AddContent(350, companyVehicleModelList.Model);
                __builder.CloseElement();
            }
            else
            {
                __builder.AddMarkupContent(351, "<p>-</p>");
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(352, "\r\n                        ");
            __builder.OpenElement(353, "div");
            __builder.AddAttribute(354, "class", "col-sm-4 cart-car-img d-none d-md-block text-end");
            __builder.OpenElement(355, "img");
            // The cart image URL is the environment's blob storage base URL joined to a fixed
            // path, so the image location changes with the injected IProductEnvironment.
            __builder.AddAttribute(356, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/cart-car.png");
            __builder.AddAttribute(357, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(358, "\r\n                ");
            __builder.OpenElement(359, "div");
            __builder.AddAttribute(360, "class", "card-body");
            __builder.OpenElement(361, "div");
            __builder.AddAttribute(362, "class", "row");
            __builder.OpenElement(363, "div");
            __builder.AddAttribute(364, "class", "col-lg-5 col-6");
            __builder.OpenElement(365, "p");
            __builder.AddContent(366, localizer["subtotal"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(367, "\r\n                        ");
            // Subtotal, VAT and total each show a fixed dash; no price value is bound anywhere in
            // this markup.
            __builder.AddMarkupContent(368, "<div class=\"col-lg-7 text-right col-6\"><p>-</p></div>");
            __builder.CloseElement();
            __builder.AddMarkupContent(369, "\r\n                    ");
            __builder.OpenElement(370, "div");
            __builder.AddAttribute(371, "class", "row");
            __builder.OpenElement(372, "div");
            __builder.AddAttribute(373, "class", "col-lg-5 col-6");
            __builder.OpenElement(374, "p");
            __builder.AddContent(375, localizer["VAT"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(376, "\r\n                        ");
            __builder.AddMarkupContent(377, "<div class=\"col-lg-7 text-right col-6\"><p>-</p></div>");
            __builder.CloseElement();
            __builder.AddMarkupContent(378, "\r\n                    ");
            __builder.OpenElement(379, "div");
            __builder.AddAttribute(380, "class", "row m-0 border border-2 pt-2 pb-2 align-items-center mt-2");
            __builder.OpenElement(381, "div");
            __builder.AddAttribute(382, "class", "col-lg-5 col-6");
            __builder.OpenElement(383, "label");
            __builder.AddAttribute(384, "class", "mb-0");
            __builder.OpenElement(385, "span");
            __builder.AddAttribute(386, "class", "font-16 fw-bold");
            __builder.AddContent(387, localizer["Serviceincludingvat"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(388, "\r\n                        ");
            __builder.AddMarkupContent(389, "<div class=\"col-lg-7 text-right col-6\"><p>-</p></div>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // Once bookingServiceForCar is true, a booking component is appended after the cart.
            // Both variants receive the selected vehicle and a ChangeVehicle callback, so either
            // can hand control back to the base class to choose another vehicle.
            if(bookingServiceForCar)
            {
                if(selectedServiceType)
                {
                    __builder.OpenComponent<WithConciergeBooking>(390);
                    // The parameter name "VehicleDeatail" must match the booking component's
                    // parameter exactly as spelled. Renaming it on one side only breaks the
                    // binding at runtime.
                    __builder.AddAttribute(391, "VehicleDeatail", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Application.Models.CompanyVehicleModelList>(companyVehicleModelList));
                    __builder.AddAttribute(392, "ChangeVehicle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, ChangeVehicle)));
                    __builder.CloseComponent();
                }
                else
                {
                    __builder.OpenComponent<WithoutConciergeBooking>(393);
                    __builder.AddAttribute(394, "VehicleDeatail", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Application.Models.CompanyVehicleModelList>(companyVehicleModelList));
                    __builder.AddAttribute(395, "ChangeVehicle", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, ChangeVehicle)));
                    __builder.CloseComponent();
                }
            }
        }

       [Inject] private IStringLocalizer<Fleet.Resources.Shared.ResourceNavMenu> locNav { get; set; }

       /// <summary>
       /// Shared strings used here for the Verify button and the view-link titles.
       /// </summary>
       [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }

       /// <summary>
       /// Booking-page strings: headings, labels, table headers and button titles are all looked up
       /// by key through this localizer.
       /// </summary>
       [Inject] private IStringLocalizer<Fleet.Resources.Bookings.ResourceMainBookings> localizer {get;set;}

       /// <summary>
       /// Supplies the storage base URL used for the cart image.
       /// </summary>
       [Inject] private IProductEnvironment ProductEnvironment { get; set; }
    }
}
