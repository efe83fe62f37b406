/*
 * Renders the booking review page: a breadcrumb and heading, then a full-page loader or a
 * two-column layout. The left column has cards for the vehicle, booked services, garage and
 * appointment, collection and delivery users, collection and delivery addresses (concierge
 * bookings only), the customer's internal order number, and a remark; the right column holds a
 * sticky cart with totals and the confirm button. Every flag, model and handler used here is
 * inherited from CALLALIODynamicBookingReviewBase. Button clicks call those handlers, which change
 * that state so the next render swaps read-only summaries for edit forms. Prices appear only to
 * users who are not client managers, or when a company setting allows it.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
using Fleet.Environments;
using Fleet.Resources.Shared;
using Fleet.Resources.Common;
using Fleet.Resources.Bookings;

namespace Fleet.Pages.CreateBooking
{
    #pragma warning disable 1591

    /// <summary>
    /// The route has no parameters, so everything this page shows comes from inherited members and
    /// injected services, not from URL segments.
    /// </summary>
    [Route("/booking-review")]
    public class CALLALIODynamicBookingReview : CALLALIODynamicBookingReviewBase
    {
        /// <summary>
        /// Navigation-menu strings; read only once, for the first breadcrumb entry.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceNavMenu>? locNav { get; set; }
        /// <summary>
        /// Shared strings: the Garages heading, the selected-garage label, the "oclock" suffix, the
        /// edit button titles that the tooltips show, and the confirm and change captions on the
        /// order-number card.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon>? locCommon { get; set; }

        /// <summary>
        /// Booking-specific strings; most headings, labels and button captions on the page come
        /// from here.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        /// <summary>
        /// Supplies AzureBlobStorageBaseUrl, which is joined by plain string concatenation to two
        /// image paths that start with "/". A base URL ending in a slash would therefore yield a
        /// double slash in the image src.
        /// </summary>
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Builds the whole page on each render from inherited state. The first integer in each
        /// builder call is a sequence number that Blazor's diffing uses to match nodes between
        /// renders. Each number is fixed to one position in this method, so every loop iteration
        /// reuses the same numbers and rows are matched by order, not by identity. New nodes should
        /// get unique numbers that follow source order. The nesting must stay balanced: every
        /// OpenElement or OpenComponent needs exactly one matching Close call on every branch, or
        /// the tree is built wrong.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Three Telerik tooltips are registered up front, each attached by CSS id selector.
            // "#hover" serves the edit buttons on employee and manager rows, "#hover-tooltip"
            // those on authorized-user rows, and "#hover-tooltip-edit" those on address rows. Each
            // shows on hover, to the right, using the target button's title attribute, which is
            // set to the localized "edit" text. Renaming an id on a button without changing the
            // selector here loses that tooltip.
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTooltip>(0);
            __builder.AddAttribute(1, "TargetSelector", "#hover");
            __builder.AddAttribute(2, "ShowOn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipShowEvent>(Telerik.Blazor.TooltipShowEvent.Hover));
            __builder.AddAttribute(3, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipPosition>(Telerik.Blazor.TooltipPosition.Right));
            __builder.CloseComponent();
            __builder.AddMarkupContent(4, "\n");
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTooltip>(5);
            __builder.AddAttribute(6, "TargetSelector", "#hover-tooltip");
            __builder.AddAttribute(7, "ShowOn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipShowEvent>(Telerik.Blazor.TooltipShowEvent.Hover));
            __builder.AddAttribute(8, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipPosition>(Telerik.Blazor.TooltipPosition.Right));
            __builder.CloseComponent();
            __builder.AddMarkupContent(9, "\n");
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTooltip>(10);
            __builder.AddAttribute(11, "TargetSelector", "#hover-tooltip-edit");
            __builder.AddAttribute(12, "ShowOn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipShowEvent>(Telerik.Blazor.TooltipShowEvent.Hover));
            __builder.AddAttribute(13, "Position", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Telerik.Blazor.TooltipPosition>(Telerik.Blazor.TooltipPosition.Right));
            __builder.CloseComponent();
            __builder.AddMarkupContent(14, "\n\n");
            // The header section renders before the Loader check, so the breadcrumb and title stay
            // visible while data loads.
            __builder.OpenElement(15, "section");
            __builder.AddAttribute(16, "class", "pb-2");
            __builder.OpenElement(17, "div");
            __builder.AddAttribute(18, "class");
            __builder.OpenElement(19, "div");
            __builder.AddAttribute(20, "class", "heading_top_section");
            __builder.OpenElement(21, "nav");
            // Sets Bootstrap's breadcrumb divider custom property inline, so entries are separated
            // by ">" instead of the theme's default divider.
            __builder.AddAttribute(22, "style", "--bs-breadcrumb-divider:'>';");
            __builder.AddAttribute(23, "aria-label", "breadcrumb");
            __builder.OpenElement(24, "ol");
            __builder.AddAttribute(25, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            __builder.OpenElement(26, "li");
            __builder.AddAttribute(27, "class", "breadcrumb-item");
            // The first breadcrumb entry is plain text, not a link; only the current page entry is
            // marked with aria-current.
            __builder.AddContent(28, locNav["fleetOperations"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(29, "\n                    ");
            __builder.OpenElement(30, "li");
            __builder.AddAttribute(31, "class", "breadcrumb-item active");
            __builder.AddAttribute(32, "aria-current", "page");
            __builder.AddContent(33, localizer["bookaservice"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(34, "\n        ");
            __builder.OpenElement(35, "div");
            __builder.AddAttribute(36, "class", "row pt-2 align-items-center");
            __builder.OpenElement(37, "div");
            __builder.AddAttribute(38, "class", "col-12");
            __builder.OpenElement(39, "div");
            __builder.AddAttribute(40, "class", "heading");
            __builder.OpenElement(41, "h3");
            __builder.AddAttribute(42, "class", "fw-bold mb-0");
            // The back arrow is fixed markup linking to /garage-selection. It carries no localized
            // text and passes no booking state in the URL.
            __builder.AddMarkupContent(43, "<a href=\"/garage-selection\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a> ");
            __builder.AddContent(44, localizer["bookaservice"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // While Loader is true, only the loading component renders below the header. The else
            // branch dereferences bookingReviewModel and its CompanyVehicleDetail without null
            // checks, so those must be populated before Loader turns false.
            if (Loader)
            {
            __builder.OpenComponent<Fleet.Shared.Loading>(45);
            __builder.CloseComponent();
            }
            else
            {
            // Opens the main row. The left column (col-xl-8) holds all the cards up to the remark
            // card, and the right column (col-xl-4) holds the sticky cart. Both sit in the same
            // Bootstrap row, so on narrow screens the cart wraps below the cards.
            __builder.OpenElement(46, "section");
            __builder.AddAttribute(47, "class", "pb-5 mb-4");
            __builder.OpenElement(48, "div");
            __builder.AddAttribute(49, "class", "mb-2 row mt-3");
            __builder.OpenElement(50, "div");
            __builder.AddAttribute(51, "class", "col-xl-8 col-lg-7");
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "card shadow mb-4 bg-white p-4");
            __builder.OpenElement(54, "div");
            __builder.AddAttribute(55, "class", "row align-items-center");
            __builder.OpenElement(56, "div");
            __builder.AddAttribute(57, "class", "col-xl-2 col-sm-3 d-none d-sm-block text-left pb-4 pb-sm-0");
            __builder.OpenElement(58, "img");
            // The vehicle image is a fixed blob path, not one chosen per vehicle. Its column is
            // hidden on extra-small screens by d-none d-sm-block.
            __builder.AddAttribute(59, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/talbetix-booking-car.png");
            __builder.AddAttribute(60, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(61, "\n                        ");
            __builder.OpenElement(62, "div");
            __builder.AddAttribute(63, "class", "col-xl-10 col-sm-9 col-12");
            __builder.OpenElement(64, "h5");
            __builder.AddAttribute(65, "class", "font-16 fw-bold");
            __builder.OpenElement(66, "span");
            // Vehicle summary from CompanyVehicleDetail: manufacturer, model, fuel type and
            // licence plate, each behind an icon. Property names are used as they stand in the
            // model.
            __builder.AddContent(67, bookingReviewModel.CompanyVehicleDetail.VehichleManufactureName);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(68, "\n                            ");
            __builder.OpenElement(69, "small");
            __builder.AddAttribute(70, "class", "booking-icon");
            __builder.AddMarkupContent(71, "<i class=\"bx bx-briefcase text-green mr-2\"></i> ");
            __builder.AddContent(72, bookingReviewModel.CompanyVehicleDetail.VehicleModelNnumber);
            __builder.CloseElement();
            __builder.AddMarkupContent(73, "\n                            ");
            __builder.OpenElement(74, "small");
            __builder.AddAttribute(75, "class", "booking-icon");
            __builder.AddMarkupContent(76, "<i class=\"bx bxs-ev-station text-green mr-2\"></i> ");
            __builder.AddContent(77, bookingReviewModel.CompanyVehicleDetail.VehicleFuelType);
            __builder.CloseElement();
            __builder.AddMarkupContent(78, "\n                            ");
            __builder.OpenElement(79, "small");
            __builder.AddAttribute(80, "class", "booking-icon");
            __builder.AddMarkupContent(81, "<i class=\"bx bxs-barcode text-green mr-2\"></i>  ");
            __builder.AddContent(82, bookingReviewModel.CompanyVehicleDetail.LicensePlateNumber);
            __builder.CloseElement();
            __builder.AddMarkupContent(83, "\n                            ");
            __builder.OpenElement(84, "small");
            __builder.AddAttribute(85, "class", "booking-icon");
            __builder.AddMarkupContent(86, "<i class=\"ri-dashboard-2-fill text-green mr-2\"></i> ");
            // The mileage value is followed by a fixed " km" suffix that is not localized.
            __builder.AddContent(87, bookingReviewModel.MileageSelectedForBooking);
            __builder.AddContent(88, " km");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(89, "\n\n                \n                ");
            __builder.OpenElement(90, "div");
            __builder.AddAttribute(91, "class", "card shadow mb-4");
            __builder.OpenElement(92, "div");
            __builder.AddAttribute(93, "class", "card-header");
            __builder.OpenElement(94, "h5");
            __builder.AddAttribute(95, "class", "font-15 fw-bold");
            __builder.AddContent(96, localizer["servicesbooked"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(97, "\n                    ");
            __builder.OpenElement(98, "div");
            __builder.AddAttribute(99, "class", "card-body");
            __builder.OpenElement(100, "div");
            __builder.AddAttribute(101, "class", "pb-4");
            __builder.OpenElement(102, "table");
            __builder.AddAttribute(103, "class", "table table-borderless");
            __builder.OpenElement(104, "tbody");
            // One table row per service, in list order. An empty list leaves an empty tbody under
            // the heading. The index loop reads ServicePriceMatrixDetails[i] repeatedly, so the
            // list must not change while rendering.
            for (int i = 0; i < bookingReviewModel.ServicePriceMatrixDetails.Count; i++)
            {
            __builder.OpenElement(105, "tr");
            __builder.OpenElement(106, "td");
            __builder.AddAttribute(107, "class", "pl-0");
            __builder.AddContent(108, bookingReviewModel.ServicePriceMatrixDetails[i].ServiceName);
            // The liquid hint appears only when GarageLiquid exists and its Price is above zero,
            // so a price of 0 or null hides it. The visibility check below must also pass. For
            // example, a price of 12.5 shows "… plus €12.50". ToString("0.00") uses the current
            // culture, so the separator is a comma where that culture uses one.
            if (bookingReviewModel.ServicePriceMatrixDetails[i].GarageLiquid is not null && bookingReviewModel.ServicePriceMatrixDetails[i].GarageLiquid.Price is not null && bookingReviewModel.ServicePriceMatrixDetails[i].GarageLiquid.Price > 0)
            {
            // Shared price-visibility rule. Prices show when the user is not a client manager, or
            // when CompanySettingResponse.IfShowPricesToClientManager is true. Because the check
            // is "== true", a null CompanySettingResponse or a null flag hides prices from client
            // managers. The same test guards the price cell and the cart's bill details, so all
            // three must be changed together to stay consistent.
            if (!IsClientManager || CompanySettingResponse?.IfShowPricesToClientManager == true)
            {
            __builder.AddMarkupContent(109, "<br>");
            __builder.OpenElement(110, "span");
            __builder.AddAttribute(111, "class", "font-12");
            __builder.AddMarkupContent(112, "<i class=\"bx bx-bulb text-green pr-1\"></i>");
            __builder.AddContent(113, localizer["proPrize"]);
            __builder.AddContent(114, " ");
            __builder.AddContent(115, bookingReviewModel.ServicePriceMatrixDetails[i].GarageLiquid.LiquidName);
            __builder.AddContent(116, " ");
            __builder.AddContent(117, localizer["plus"]);
            __builder.AddMarkupContent(118, " €");
            __builder.AddContent(119, bookingReviewModel.ServicePriceMatrixDetails[i].GarageLiquid.Price?.ToString("0.00"));
            __builder.CloseElement();
            }

            }
            __builder.CloseElement();
            __builder.AddMarkupContent(120, "\n                                            ");
            __builder.OpenElement(121, "td");
            __builder.AddAttribute(122, "class", "fw-bold text-right");
            // The price cell itself always renders, which keeps the two-column row layout; only
            // its contents depend on visibility. If Price is null, the null-conditional yields
            // null and the cell shows a bare "€".
            if (!IsClientManager || CompanySettingResponse?.IfShowPricesToClientManager == true)
            {
            __builder.OpenElement(123, "span");
            __builder.AddMarkupContent(124, "€");
            __builder.AddContent(125, bookingReviewModel.ServicePriceMatrixDetails[i].Price?.ToString("0.00"));
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // For a diagnostic service, the service text view component is inserted with no
            // parameters, between the services card and the garage card.
            if (isDiagnosticService)
            {
            __builder.OpenComponent<Fleet.Pages.CreateBooking.CALLALIODynamicBookingServiceTextView>(126);
            __builder.CloseComponent();
            }

            // The garage card lists the selected garage on the left (name, street, then pincode
            // and city) and the appointment on the right.
            __builder.OpenElement(127, "div");
            __builder.AddAttribute(128, "class", "card shadow mb-4");
            __builder.OpenElement(129, "div");
            __builder.AddAttribute(130, "class", "card-header");
            __builder.OpenElement(131, "h5");
            __builder.AddAttribute(132, "class", "font-15 fw-bold");
            __builder.AddContent(133, locCommon["Garages"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(134, "\n                    ");
            __builder.OpenElement(135, "div");
            __builder.AddAttribute(136, "class", "card-body");
            __builder.OpenElement(137, "div");
            __builder.AddAttribute(138, "class", "row");
            __builder.OpenElement(139, "div");
            __builder.AddAttribute(140, "class", "col-xl-6 col-md-6 col-12");
            __builder.OpenElement(141, "div");
            __builder.AddAttribute(142, "class", "car-details");
            __builder.AddMarkupContent(143, "<span class=\"car-icon\"><i class='bx bx-map-pin font-18'></i></span>\n                                    ");
            __builder.OpenElement(144, "p");
            __builder.AddAttribute(145, "class", "car-name");
            __builder.OpenElement(146, "span");
            __builder.AddAttribute(147, "class", "fw-500");
            __builder.AddContent(148, locCommon["selectedGarage"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(149, " <br>\n                                        ");
            __builder.AddContent(150, bookingReviewModel.GarageDetail.GarageName);
            __builder.AddMarkupContent(151, "<br>\n                                        ");
            __builder.AddContent(152, bookingReviewModel.GarageDetail.Street);
            __builder.AddMarkupContent(153, "<br>\n                                        ");
            __builder.AddContent(154, bookingReviewModel.GarageDetail.Pincode);
            __builder.AddContent(155, " ");
            __builder.AddContent(156, bookingReviewModel.GarageDetail.City);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(157, "\n                            ");
            __builder.OpenElement(158, "div");
            __builder.AddAttribute(159, "class", "col-xl-6 col-md-6 col-12");
            __builder.OpenElement(160, "div");
            __builder.AddAttribute(161, "class", "car-details");
            __builder.AddMarkupContent(162, "<span class=\"car-icon\"><i class='bx bx-calendar font-18'></i></span>\n                                    ");
            __builder.OpenElement(163, "p");
            __builder.AddAttribute(164, "class", "car-name");
            __builder.OpenElement(165, "span");
            __builder.AddAttribute(166, "class", "fw-500");
            __builder.AddContent(167, localizer["appointmentDate"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(168, " <br>\n                                        ");
            __builder.OpenElement(169, "span");
            __builder.AddAttribute(170, "style", "white-space: nowrap;");
            // The pickup date is formatted by the ConvertToDatetime helper, then PickupTime is
            // appended after a comma. A non-breaking space joins the time to the localized
            // "oclock" word. The surrounding nowrap style keeps date, time and suffix on one line.
            __builder.AddContent(171, Fleet.Helper.ConvertToDatetime.ConvertUtcToLocalDateInLongString(bookingReviewModel.PickupDate));
            __builder.AddContent(172, ", ");
            __builder.AddContent(173, bookingReviewModel.PickupTime);
            __builder.AddContent(174, "\u00A0");
            __builder.AddContent(175, locCommon["oclock"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(176, "\n\n                \n                ");
            // The collection and delivery card has a body for choosing users and a footer
            // summarizing them. Each is shown or hidden by appending an inherited string to
            // "display:", so those strings must be CSS display values such as none or block. An
            // empty string produces an invalid declaration that the browser ignores, leaving the
            // element visible. Hiding by CSS keeps everything inside rendered, including the edit
            // component.
            __builder.OpenElement(177, "div");
            __builder.AddAttribute(178, "class", "card shadow mb-4");
            __builder.OpenElement(179, "div");
            __builder.AddAttribute(180, "class", "card-header");
            __builder.OpenElement(181, "h5");
            __builder.AddAttribute(182, "class", "font-15 fw-bold");
            __builder.AddContent(183, localizer["NCuserCollectionDelivery"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(184, "\n                    ");
            __builder.OpenElement(185, "div");
            __builder.AddAttribute(186, "class", "card-body relative min-height-card");
            __builder.AddAttribute(187, "style", "display:"+ displayChangeAuthUser);
            // Three exclusive states: a small loader while LoaderForAuthUser is true, the list of
            // users with edit buttons when DisplayAllUser is true, and otherwise the assignment
            // component for editing one user.
            if (LoaderForAuthUser)
            {
            __builder.OpenComponent<Fleet.Shared.SmallLoading>(188);
            __builder.CloseComponent();
            }
            else if (DisplayAllUser)
            {
            // First pass over bookingAuthorizedUserModels, keeping only entries whose UserType is
            // exactly "EMPLOYEE" or "MANAGER". The comparison is case-sensitive, so a differently
            // cased value matches neither this pass nor the authorized-user pass below. Such an
            // entry would still appear in the footer, which filters only on pickup and delivery.
            foreach (var item in bookingAuthorizedUserModels)
            {
            // Each matching employee or manager gets its own "assignedUser" label, so two such
            // entries produce two labelled cards.
            if (item.UserType == "EMPLOYEE" || item.UserType == "MANAGER")
            {
            __builder.OpenElement(189, "label");
            __builder.AddContent(190, localizer["assignedUser"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(191, "\n                                        ");
            __builder.OpenElement(192, "div");
            __builder.AddAttribute(193, "class", "p-3 shadow mb-3");
            __builder.OpenElement(194, "div");
            __builder.AddAttribute(195, "class", "row");
            __builder.OpenElement(196, "div");
            __builder.AddAttribute(197, "class", "col-xxl-10 col-xl-10 col-sm-9  d-flex justify-content-center flex-column");
            __builder.OpenElement(198, "div");
            __builder.AddAttribute(199, "class", "row");
            __builder.OpenElement(200, "div");
            __builder.AddAttribute(201, "class", "col-xxl-8");
            __builder.OpenElement(202, "span");
            // Name, email and mobile pass through NullOrEmptyReturnDash and are joined by " | ".
            // The "+" before the mobile number is fixed text, so the stored value follows it as
            // is.
            __builder.AddContent(203, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.UserName));
            __builder.CloseElement();
            __builder.AddContent(204, " | ");
            __builder.OpenElement(205, "span");
            __builder.AddContent(206, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Email));
            __builder.CloseElement();
            __builder.AddContent(207, " | ");
            __builder.OpenElement(208, "span");
            __builder.AddContent(209, "+");
            __builder.AddContent(210, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Mobile));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(211, "\n                                                        ");
            __builder.OpenElement(212, "div");
            __builder.AddAttribute(213, "class", "col-xxl-4 pr-0");
            // PickUp and Delivery are nullable. GetValueOrDefault treats null as false, so a
            // missing value shows the red close icon. Both states show the same localized label;
            // only the icon and its colour differ.
            if (item.PickUp.GetValueOrDefault())
            {
            __builder.OpenElement(214, "span");
            __builder.AddAttribute(215, "class", " d-inline-flex");
            __builder.AddMarkupContent(216, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> ");
            __builder.AddContent(217, localizer["pickup"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(218, "span");
            __builder.AddAttribute(219, "class", " d-inline-flex");
            __builder.AddMarkupContent(220, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i> ");
            __builder.AddContent(221, localizer["pickup"]);
            __builder.CloseElement();
            }

            if (item.Delivery.GetValueOrDefault())
            {
            __builder.OpenElement(222, "span");
            __builder.AddAttribute(223, "class", "pl-3 d-inline-flex");
            __builder.AddMarkupContent(224, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> ");
            __builder.AddContent(225, localizer["delivery"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(226, "span");
            __builder.AddAttribute(227, "class", "pl-3 d-inline-flex");
            __builder.AddMarkupContent(228, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i> ");
            __builder.AddContent(229, localizer["delivery"]);
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(230, "\n                                                ");
            __builder.OpenElement(231, "div");
            __builder.AddAttribute(232, "class", "col-xxl-2 col-xl-2 col-sm-3 text-right");
            __builder.OpenElement(233, "button");
            // The lambda captures the foreach variable. Since C# 5 each iteration has its own
            // copy, so every edit button passes its own row to UpdateAuthorizedUser.
            __builder.AddAttribute(234, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => UpdateAuthorizedUser(item)));
            __builder.AddAttribute(235, "class", "btn fill-icon fill-green-icon");
            // Every employee or manager edit button gets id "hover", matching the first tooltip's
            // selector. The same id repeats once per such row.
            __builder.AddAttribute(236, "id", "hover");
            __builder.AddAttribute(237, "title", locCommon["edit"]);
            __builder.AddMarkupContent(238, "<i class=\"bx bxs-pencil\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }
            }

            // The heading and the "someoneDetails" link appear only when at least one
            // AUTHORIZEDUSER or GUESTAUTHORIZEDUSER entry exists. The empty-state block further
            // down uses the opposite test (a count of zero), so exactly one of the two add-user
            // entry points renders.
            if (bookingAuthorizedUserModels.Where(a => a.UserType == "AUTHORIZEDUSER" || a.UserType == "GUESTAUTHORIZEDUSER").Count() > 0)
            {
            __builder.OpenElement(239, "div");
            __builder.AddAttribute(240, "class", "row");
            __builder.OpenElement(241, "div");
            __builder.AddAttribute(242, "class", "col-sm-5");
            __builder.OpenElement(243, "h6");
            __builder.AddAttribute(244, "class", "mb-3");
            __builder.AddContent(245, localizer["Authorizeduser"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(246, "\n                                        ");
            __builder.OpenElement(247, "div");
            __builder.AddAttribute(248, "class", "col-sm-7 text-sm-right");
            __builder.OpenElement(249, "a");
            // The link has no href and acts only through its click handler, which calls
            // AddAuthorizedUser with no arguments.
            __builder.AddAttribute(250, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddAuthorizedUser));
            __builder.AddAttribute(251, "class", "blue-color border-0 bg-white cursor-pointer");
            __builder.OpenElement(252, "span");
            __builder.AddAttribute(253, "class", "blue-color");
            __builder.AddContent(254, localizer["someoneDetails"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }

            // Second pass over the same list, for AUTHORIZEDUSER and GUESTAUTHORIZEDUSER entries.
            // These cards use the same layout as employee rows, but with no per-card label,
            // slightly different column widths, and the "#hover-tooltip" id for their edit button.
            foreach (var item in bookingAuthorizedUserModels)
            {
            if (item.UserType == "AUTHORIZEDUSER" || item.UserType == "GUESTAUTHORIZEDUSER")
            {
            __builder.OpenElement(255, "div");
            __builder.AddAttribute(256, "class", "p-3 shadow mb-3");
            __builder.OpenElement(257, "div");
            __builder.AddAttribute(258, "class", "row");
            __builder.OpenElement(259, "div");
            __builder.AddAttribute(260, "class", "col-xxl-10 col-xl-9 col-sm-9 d-flex justify-content-center flex-column");
            __builder.OpenElement(261, "div");
            __builder.AddAttribute(262, "class", "row");
            __builder.OpenElement(263, "div");
            __builder.AddAttribute(264, "class", "col-xxl-8");
            __builder.OpenElement(265, "span");
            __builder.AddContent(266, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.UserName));
            __builder.CloseElement();
            __builder.AddContent(267, " | ");
            __builder.OpenElement(268, "span");
            __builder.AddContent(269, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Email));
            __builder.CloseElement();
            __builder.AddContent(270, " | ");
            __builder.OpenElement(271, "span");
            __builder.AddContent(272, "+");
            __builder.AddContent(273, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Mobile));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(274, "\n                                                        ");
            __builder.OpenElement(275, "div");
            __builder.AddAttribute(276, "class", "col-xxl-4 pr-0");
            if (item.PickUp.GetValueOrDefault())
            {
            __builder.OpenElement(277, "span");
            __builder.AddAttribute(278, "class", "d-inline-flex");
            __builder.AddMarkupContent(279, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> ");
            __builder.AddContent(280, localizer["pickup"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(281, "span");
            __builder.AddAttribute(282, "class", "d-inline-flex");
            __builder.AddMarkupContent(283, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i> ");
            __builder.AddContent(284, localizer["pickup"]);
            __builder.CloseElement();
            }

            if (item.Delivery.GetValueOrDefault())
            {
            __builder.OpenElement(285, "span");
            __builder.AddAttribute(286, "class", "pl-3 d-inline-flex");
            __builder.AddMarkupContent(287, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> ");
            __builder.AddContent(288, localizer["delivery"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(289, "span");
            __builder.AddAttribute(290, "class", "pl-3 d-inline-flex");
            __builder.AddMarkupContent(291, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i> ");
            __builder.AddContent(292, localizer["delivery"]);
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(293, "\n                                                ");
            __builder.OpenElement(294, "div");
            __builder.AddAttribute(295, "class", "col-xxl-2 col-xl-3 col-sm-3 text-right mt-3 mt-sm-0");
            __builder.OpenElement(296, "button");
            // As in the employee pass, each button captures its own item, so UpdateAuthorizedUser
            // receives the row that was clicked.
            __builder.AddAttribute(297, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => UpdateAuthorizedUser(item)));
            __builder.AddAttribute(298, "class", "btn fill-icon fill-green-icon");
            __builder.AddAttribute(299, "id", "hover-tooltip");
            __builder.AddAttribute(300, "title", locCommon["edit"]);
            __builder.AddMarkupContent(301, "<i class=\"bx bxs-pencil\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }
            }

            __builder.OpenElement(302, "div");
            __builder.AddAttribute(303, "class", "row mt-3");
            __builder.OpenElement(304, "div");
            __builder.AddAttribute(305, "class", "col-12");
            // The empty state appears only when no authorized or guest authorized user exists. It
            // offers the same AddAuthorizedUser action as a large icon button.
            if (bookingAuthorizedUserModels.Where(b => b.UserType == "AUTHORIZEDUSER" || b.UserType == "GUESTAUTHORIZEDUSER").Count() == 0)
            {
            __builder.OpenElement(306, "label");
            __builder.AddAttribute(307, "class", "mb-2");
            __builder.AddContent(308, localizer["Authorizeduser"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(309, "\n                                            ");
            __builder.OpenElement(310, "div");
            __builder.AddAttribute(311, "class", "add-authorized-user");
            __builder.OpenElement(312, "a");
            __builder.AddAttribute(313, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, AddAuthorizedUser));
            __builder.AddAttribute(314, "class", "border-0 bg-white cursor-pointer");
            __builder.AddMarkupContent(315, "<i class='bx bx-user-plus bx-md'></i> ");
            __builder.OpenElement(316, "span");
            __builder.AddAttribute(317, "class", "d-block");
            __builder.AddContent(318, localizer["addAuthUser"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(319, "\n                                    ");
            __builder.OpenElement(320, "div");
            __builder.AddAttribute(321, "class", "col-12 text-right");
            __builder.OpenElement(322, "button");
            __builder.AddAttribute(323, "type", "button");
            __builder.AddAttribute(324, "class", "btn btn-default");
            // type="button" keeps this from acting as a submit button. A click only calls
            // SetPickupDeliveryUser, which is expected to apply the current user choices.
            __builder.AddAttribute(325, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SetPickupDeliveryUser));
            __builder.AddContent(326, localizer["confirmUser"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }
            else
            {
            // Edit mode hands off to AssingCollectionDeliveryUsers. It receives the single
            // bookingAuthorizedUserModel (not the list above), the replacement-service flag, the
            // booking id as a string, CancelUpdate as its close callback, and the employee and
            // manager user ids. Those values are read through null-conditionals, so a missing
            // detail passes null instead of throwing.
            __builder.OpenComponent<Fleet.Pages.FleetBookings.AssingCollectionDeliveryUsers>(327);
            __builder.AddAttribute(328, "IsReplacementMobilityServiceSelected", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(isReplacementService));
            __builder.AddAttribute(329, "User", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Application.Models.BookingAuthorizedUserModel>(bookingAuthorizedUserModel));
            __builder.AddAttribute(330, "IsManagerOwnedCar", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(bookingReviewModel?.CompanyVehicleDetail?.IsManagerOwnedCar));
            __builder.AddAttribute(331, "BookingId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(BookingId.ToString()));
            __builder.AddAttribute(332, "CloseAuthorizedUser", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, CancelUpdate)));
            __builder.AddAttribute(333, "EmployeeAspnetUserId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(bookingReviewModel?.EmployeeDetail?.AspnetUserId));
            __builder.AddAttribute(334, "ManagerAspnetUserId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(bookingReviewModel?.ManagerDetail?.AspnetUserId));
            // IsNWC is always passed as true from this page.
            __builder.AddAttribute(335, "IsNWC", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
            __builder.CloseComponent();
            } 
            __builder.CloseElement();
            __builder.AddMarkupContent(336, "\n                    ");
            __builder.OpenElement(337, "div");
            __builder.AddAttribute(338, "class", "card-footer");
            // The footer is the read-only summary of who hands over and who receives the vehicle.
            // Its visibility is controlled independently of the body by displayAuthUser.
            __builder.AddAttribute(339, "style", "display:"+ displayAuthUser);
            __builder.OpenElement(340, "div");
            __builder.AddAttribute(341, "class", "row");

            // The pickup column lists every user with PickUp true, in list order and of any type,
            // so several pickup users each get a block. Example: an employee with pickup and
            // delivery plus an authorized user with delivery only gives one pickup block (the
            // employee) and, in the next pass, two delivery blocks.
            foreach (var item in bookingAuthorizedUserModels)
            {
            if (item.PickUp.GetValueOrDefault())
            {
            __builder.OpenElement(342, "div");
            __builder.AddAttribute(343, "class", "col-xl-5 col-lg-4 col-md-5 col-6 mb-3");
            __builder.OpenElement(344, "label");
            __builder.AddContent(345, localizer["NCPickupvehiclefrom"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(346, "\n                                        ");
            __builder.OpenElement(347, "p");
            __builder.OpenElement(348, "span");
            __builder.AddAttribute(349, "class", "d-flex align-items-center");
            __builder.AddMarkupContent(350, "<i class='bx bxs-user pr-1 text-green'></i>");
            __builder.AddContent(351, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.UserName));
            __builder.CloseElement();
            __builder.AddMarkupContent(352, "\n                                            ");
            __builder.OpenElement(353, "span");
            __builder.AddAttribute(354, "class", "d-flex align-items-baseline text-break");
            __builder.AddMarkupContent(355, "<i class='bx bxs-envelope pr-1 text-green'></i>");
            __builder.AddContent(356, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Email));
            __builder.CloseElement();
            __builder.AddMarkupContent(357, "\n                                            ");
            __builder.OpenElement(358, "span");
            __builder.AddAttribute(359, "class", "d-flex align-items-center");
            __builder.AddMarkupContent(360, "<i class='bx bxs-phone pr-1 text-green'></i>+");
            __builder.AddContent(361, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Mobile));
            __builder.CloseElement();
            // Employees and managers are tagged with "Assigneduserondelivery" even in the pickup
            // column. Every other type, including any unrecognized one, is tagged
            // "(Authorizeduser)".
            if (item.UserType == "EMPLOYEE" || item.UserType == "MANAGER")
            {
            __builder.OpenElement(362, "span");
            __builder.AddContent(363, localizer["Assigneduserondelivery"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(364, "span");
            __builder.AddContent(365, "(");
            __builder.AddContent(366, localizer["Authorizeduser"]);
            __builder.AddContent(367, ")");
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            }
            }

            // Delivery pass, identical in layout to the pickup pass but filtered on Delivery. A
            // user flagged for both appears once in each column.
            foreach (var item in bookingAuthorizedUserModels)
            {
            if (item.Delivery.GetValueOrDefault())
            {
            __builder.OpenElement(368, "div");
            __builder.AddAttribute(369, "class", "col-xl-5 col-lg-4 col-md-5 col-6 mb-3");
            __builder.OpenElement(370, "label");
            __builder.AddContent(371, localizer["NCDelivervehicleto"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(372, "\n                                        ");
            __builder.OpenElement(373, "p");
            __builder.OpenElement(374, "span");
            __builder.AddAttribute(375, "class", "d-flex align-items-center");
            __builder.AddMarkupContent(376, "<i class='bx bxs-user pr-1 text-green'></i>");
            __builder.AddContent(377, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.UserName));
            __builder.CloseElement();
            __builder.AddMarkupContent(378, "\n                                            ");
            __builder.OpenElement(379, "span");
            __builder.AddAttribute(380, "class", "d-flex align-items-baseline text-break");
            __builder.AddMarkupContent(381, "<i class='bx bxs-envelope pr-1 text-green'></i>");
            __builder.AddContent(382, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Email));
            __builder.CloseElement();
            __builder.AddMarkupContent(383, "\n                                            ");
            __builder.OpenElement(384, "span");
            __builder.AddAttribute(385, "class", "d-flex align-items-center");
            __builder.AddMarkupContent(386, "<i class='bx bxs-phone pr-1 text-green'></i>+");
            __builder.AddContent(387, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(item.Mobile));
            __builder.CloseElement();
            if (item.UserType == "EMPLOYEE" || item.UserType == "MANAGER")
            {
            __builder.OpenElement(388, "span");
            __builder.AddContent(389, localizer["Assigneduserondelivery"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(390, "span");
            __builder.AddContent(391, "(");
            __builder.AddContent(392, localizer["Authorizeduser"]);
            __builder.AddContent(393, ")");
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            }
            }

            // A single change button follows all summary blocks. It calls changeUser, which is
            // expected to switch the body and footer display strings back to edit mode.
            __builder.OpenElement(394, "div");
            __builder.AddAttribute(395, "class", "col-xl-2 col-lg-4 col-md-2 col-12 text-right");
            __builder.OpenElement(396, "button");
            __builder.AddAttribute(397, "type", "button");
            __builder.AddAttribute(398, "class", "btn btn-change");
            __builder.AddAttribute(399, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, changeUser));
            __builder.AddContent(400, localizer["change"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // The address card renders only if some service's SubComponentName, lowercased, equals
            // "concierge". So "Concierge" matches, but " concierge" with a space does not. ToLower
            // uses the current culture. The null checks make this test safe when the model or list
            // is missing, but the card body dereferences the selected address models directly.
            if (bookingReviewModel is not null && bookingReviewModel.ServicePriceMatrixDetails is not null && bookingReviewModel.ServicePriceMatrixDetails.Where(x => x.SubComponentName != null && x.SubComponentName.ToLower() == "concierge").Count() > 0)
            {
            __builder.OpenElement(401, "div");
            __builder.AddAttribute(402, "class", "card shadow mb-4");
            __builder.OpenElement(403, "div");
            __builder.AddAttribute(404, "class", "card-header");
            __builder.OpenElement(405, "h5");
            __builder.AddAttribute(406, "class", "font-15 fw-bold");
            __builder.AddContent(407, localizer["Collectionanddeliveryaddress"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(408, "\n                        ");
            __builder.OpenElement(409, "div");
            __builder.AddAttribute(410, "class", "card-body relative min-height-card");
            // As with the user card, the body and footer are toggled by display strings
            // (displayAddresses and changeAddress), so both stay in the render tree while hidden.
            __builder.AddAttribute(411, "style", "display:" + displayAddresses);
            // While LoaderAddrss is true, a small loader replaces the address list or form; the
            // footer below still renders.
            if (LoaderAddrss)
            {
            __builder.OpenComponent<Fleet.Shared.SmallLoading>(412);
            __builder.CloseComponent();
            }
            else
            {
            __builder.OpenElement(413, "div");
            __builder.AddAttribute(414, "class", "fixed-height");
            // DisplayAddress selects the list of saved addresses with edit buttons and a confirm
            // button. Otherwise the create or edit address form renders.
            if (DisplayAddress)
            {
            __builder.OpenElement(415, "div");
            __builder.AddAttribute(416, "class", "row");
            __builder.OpenElement(417, "div");
            __builder.AddAttribute(418, "class", "col-lg-12 mb-4 mb-3 d-flex justify-content-start justify-content-sm-end");
            __builder.OpenElement(419, "a");
            __builder.AddAttribute(420, "class", "add-address cursor-pointer");
            // The add-new-address tile calls CallAddAddress, which is expected to clear
            // DisplayAddress so the form renders instead.
            __builder.AddAttribute(421, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, CallAddAddress));
            __builder.OpenElement(422, "div");
            __builder.AddAttribute(423, "class", "w-100 add-new-address h-100");
            __builder.AddMarkupContent(424, "<i class=\"bx bx-plus\"></i>");
            __builder.AddContent(425, localizer["addnewaddress"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // The cards iterate addressesSortListModel, while the form's TotalAddress count comes
            // from addressesListModel. The two lists are separate members, and this markup never
            // compares their contents.
            foreach (var Address in addressesSortListModel)
            {
            __builder.OpenElement(426, "div");
            __builder.AddAttribute(427, "class", "col-12");
            __builder.OpenElement(428, "div");
            __builder.AddAttribute(429, "class", "p-3 mb-4 shadow");
            __builder.OpenElement(430, "div");
            __builder.AddAttribute(431, "class", "row");
            __builder.OpenElement(432, "div");
            __builder.AddAttribute(433, "class", "col-xxl-10 col-xl-9 col-sm-10 d-flex justify-content-center flex-column");
            __builder.OpenElement(434, "label");
            __builder.AddAttribute(435, "class", "row");
            __builder.OpenElement(436, "span");
            __builder.AddAttribute(437, "class", "col-xxl-8");
            // Address line format is "Street, House, PostCode - City, State, Country". Each part
            // passes through NullOrEmptyReturnDash individually.
            __builder.AddContent(438, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.Street));
            __builder.AddContent(439, ", ");
            __builder.AddContent(440, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.House));
            __builder.AddContent(441, ", ");
            __builder.AddContent(442, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.PostCode));
            __builder.AddContent(443, " - ");
            __builder.AddContent(444, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.City));
            __builder.AddContent(445, ", ");
            __builder.AddContent(446, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.State));
            __builder.AddContent(447, ", ");
            __builder.AddContent(448, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.Country));
            // A directions line is added only when AdditionalDirections is non-empty, so its value
            // never hits the empty case of the dash helper here.
            if (!String.IsNullOrEmpty(Address.AdditionalDirections))
            {
            __builder.AddMarkupContent(449, "<br>\n                                                                            ");
            __builder.OpenElement(450, "b");
            __builder.AddContent(451, localizer["direction"]);
            __builder.AddContent(452, ": ");
            __builder.CloseElement();
            __builder.AddContent(453, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(Address.AdditionalDirections));
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(454, "\n                                                                    ");
            __builder.OpenElement(455, "span");
            __builder.AddAttribute(456, "class", "col-xxl-4 pr-0");
            // IsPickUpDefault and IsDeliveryDefault are nullable and read with GetValueOrDefault.
            // Null shows the red icon, just like false.
            if (Address.IsPickUpDefault.GetValueOrDefault())
            {
            __builder.OpenElement(457, "span");
            __builder.AddAttribute(458, "class", " d-inline-flex");
            __builder.AddMarkupContent(459, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i>  ");
            __builder.AddContent(460, localizer["pickup"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(461, "span");
            __builder.AddAttribute(462, "class", " d-inline-flex");
            __builder.AddMarkupContent(463, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i>  ");
            __builder.AddContent(464, localizer["pickup"]);
            __builder.CloseElement();
            }

            if (Address.IsDeliveryDefault.GetValueOrDefault())
            {
            __builder.OpenElement(465, "span");
            __builder.AddAttribute(466, "class", "pl-3 d-inline-flex");
            __builder.AddMarkupContent(467, "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> ");
            __builder.AddContent(468, localizer["delivery"]);
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(469, "span");
            __builder.AddAttribute(470, "class", "pl-3 d-inline-flex");
            __builder.AddMarkupContent(471, "<i class=\"ri-close-circle-fill text-danger pr-1\"></i>  ");
            __builder.AddContent(472, localizer["delivery"]);
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(473, "\n                                                            ");
            __builder.OpenElement(474, "div");
            __builder.AddAttribute(475, "class", "col-xxl-2 col-xl-3 col-sm-2 text-right");
            __builder.OpenElement(476, "ul");
            __builder.AddAttribute(477, "class", "list-inline list-unstyled edit-list");
            __builder.OpenElement(478, "li");
            __builder.OpenElement(479, "button");
            // Each edit button captures its own Address and passes its Id to Edit. All address
            // edit buttons share the "hover-tooltip-edit" id used by the third tooltip.
            __builder.AddAttribute(480, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Edit(Address.Id)));
            __builder.AddAttribute(481, "class", "btn fill-icon fill-green-icon");
            __builder.AddAttribute(482, "id", "hover-tooltip-edit");
            __builder.AddAttribute(483, "title", locCommon["edit"]);
            __builder.AddMarkupContent(484, "<i class=\"bx bxs-pencil\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(485, "\n                                        ");
            __builder.OpenElement(486, "div");
            __builder.AddAttribute(487, "class", "row");
            __builder.OpenElement(488, "div");
            __builder.AddAttribute(489, "class", "col-lg-12 text-right");
            __builder.OpenElement(490, "button");
            __builder.AddAttribute(491, "type", "button");
            __builder.AddAttribute(492, "class", "btn btn-default");
            // Confirming calls SetPickupDropOffAddress, which is expected to apply the chosen
            // pickup and delivery addresses.
            __builder.AddAttribute(493, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SetPickupDropOffAddress));
            __builder.AddContent(494, localizer["confirmaddress"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }
            else
            {
            // The form gets the owner's user id (NewAddressAspNetUserId), BookingBy, an integer
            // AddressId, the booking id as a string, Close as the callback to return to the list,
            // and the current address count.
            __builder.OpenComponent<Fleet.Pages.FleetBookings.CreateBookingAddress>(495);
            __builder.AddAttribute(496, "AspNetUserId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(NewAddressAspNetUserId));
            __builder.AddAttribute(497, "BookingBy", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(BookingBy));
            __builder.AddAttribute(498, "AddressId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(AddressId));
            __builder.AddAttribute(499, "BookingId", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(BookingId.ToString()));
            __builder.AddAttribute(500, "Close", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, Close)));
            // Count() is the LINQ extension, so addressesListModel must be non-null whenever the
            // form renders.
            __builder.AddAttribute(501, "TotalAddress", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(addressesListModel.Count()));
            __builder.CloseComponent();
            }

            __builder.CloseElement();
            } 
            __builder.CloseElement();
            __builder.AddMarkupContent(502, "\n                        ");
            __builder.OpenElement(503, "div");
            __builder.AddAttribute(504, "class", "card-footer");
            // The footer summarizes the selected pickup and delivery addresses. Hiding it with CSS
            // still renders it, so selectedPickupModel and selectedDropoffModel must be non-null
            // whenever the concierge card exists at all.
            __builder.AddAttribute(505, "style", "display:"+ changeAddress);
            __builder.OpenElement(506, "div");
            __builder.AddAttribute(507, "class", "row");
            __builder.OpenElement(508, "div");
            __builder.AddAttribute(509, "class", "col-xl-5 col-lg-4 col-md-5 col-6 mb-3");
            __builder.OpenElement(510, "label");
            __builder.AddAttribute(511, "class", "d-block");
            __builder.AddContent(512, localizer["pickupaddress"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(513, "\n                                    ");
            // The summary uses a shorter format than the list: "Street House", a line break, then
            // "PostCode City". Values are shown raw, without the dash helper, so empty parts leave
            // gaps.
            __builder.AddContent(514, selectedPickupModel.Street);
            __builder.AddContent(515, " ");
            __builder.AddContent(516, selectedPickupModel.House);
            __builder.AddMarkupContent(517, "<br>\n                                    ");
            __builder.AddContent(518, selectedPickupModel.PostCode);
            __builder.AddContent(519, " ");
            __builder.AddContent(520, selectedPickupModel.City);
            if (!String.IsNullOrEmpty(selectedPickupModel.AdditionalDirections))
            {
            __builder.AddMarkupContent(521, "<br>\n                                        ");
            __builder.OpenElement(522, "b");
            __builder.AddContent(523, localizer["direction"]);
            __builder.AddContent(524, ": ");
            __builder.CloseElement();
            __builder.AddContent(525, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(selectedPickupModel.AdditionalDirections));
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(526, "\n                                ");
            __builder.OpenElement(527, "div");
            __builder.AddAttribute(528, "class", "col-xl-5 col-lg-4 col-md-5 col-6 mb-3");
            __builder.OpenElement(529, "label");
            __builder.AddAttribute(530, "class", "d-block");
            __builder.AddContent(531, localizer["deliveryaddress"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(532, "\n                                    ");
            __builder.AddContent(533, selectedDropoffModel.Street);
            __builder.AddContent(534, " ");
            __builder.AddContent(535, selectedDropoffModel.House);
            __builder.AddMarkupContent(536, "<br>\n                                    ");
            __builder.AddContent(537, selectedDropoffModel.PostCode);
            __builder.AddContent(538, " ");
            __builder.AddContent(539, selectedDropoffModel.City);
            if (!String.IsNullOrEmpty(selectedDropoffModel.AdditionalDirections))
            {
            __builder.AddMarkupContent(540, "<br>\n                                        ");
            __builder.OpenElement(541, "b");
            __builder.AddContent(542, localizer["direction"]);
            __builder.AddContent(543, ": ");
            __builder.CloseElement();
            __builder.AddContent(544, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(selectedDropoffModel.AdditionalDirections));
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(545, "\n                                ");
            __builder.OpenElement(546, "div");
            __builder.AddAttribute(547, "class", "col-xl-2 col-lg-4 col-md-2 col-12 text-right");
            __builder.OpenElement(548, "button");
            __builder.AddAttribute(549, "type", "button");
            __builder.AddAttribute(550, "class", "btn btn-change");
            // A single change button calls changePikupDropAddress to switch back from the summary
            // to the address list.
            __builder.AddAttribute(551, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, changePikupDropAddress));
            __builder.AddContent(552, localizer["change"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }

            // The internal order number card always renders. Its edit body and read-only footer
            // are toggled by displayOrderNumber and changeDisplayOrderNumber.
            __builder.OpenElement(553, "div");
            __builder.AddAttribute(554, "class", "card shadow mb-4 mt-2");
            __builder.OpenElement(555, "div");
            __builder.AddAttribute(556, "class", "card-header");
            __builder.OpenElement(557, "h5");
            __builder.AddAttribute(558, "class", "font-15 fw-bold");
            __builder.AddContent(559, localizer["Internal-order-number-of-the-customer"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(560, "\n                    ");
            __builder.OpenElement(561, "div");
            __builder.AddAttribute(562, "class", "card-body");
            __builder.AddAttribute(563, "style", "display:"+ displayOrderNumber);
            __builder.OpenElement(564, "div");
            __builder.AddAttribute(565, "class", "row");
            __builder.OpenElement(566, "div");
            __builder.AddAttribute(567, "class", "col-sm-6 mb-3");
            __builder.OpenElement(568, "label");
            __builder.AddAttribute(569, "class", "d-block");
            __builder.AddContent(570, localizer["erpOrderNumber"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(571, "\n                                ");
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(572);
            __builder.AddAttribute(573, "Class", "form-control");
            // Two-way binding: Value reads createBookingModel.ERPOrderId, ValueChanged writes each
            // new value straight back, and ValueExpression names the bound field. The model
            // therefore changes as the textbox reports edits, whether or not confirm is pressed.
            __builder.AddAttribute(574, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(createBookingModel.ERPOrderId));
            __builder.AddAttribute(575, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => createBookingModel.ERPOrderId = __value, createBookingModel.ERPOrderId))));
            __builder.AddAttribute(576, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => createBookingModel.ERPOrderId));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(577, "\n                            ");
            __builder.OpenElement(578, "div");
            __builder.AddAttribute(579, "class", "col-xl-3 col-sm-3 text-left mt-4 pt-2");
            __builder.OpenElement(580, "button");
            __builder.AddAttribute(581, "type", "button");
            __builder.AddAttribute(582, "class", "btn btn-default");
            // Confirm only calls SetERPOrder; the value it works with is whatever the binding has
            // already written to createBookingModel.ERPOrderId.
            __builder.AddAttribute(583, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SetERPOrder));
            __builder.AddContent(584, locCommon["confirm"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(585, "\n                    ");
            __builder.OpenElement(586, "div");
            __builder.AddAttribute(587, "class", "card-footer pt-4");
            __builder.AddAttribute(588, "style", "display:" + changeDisplayOrderNumber);
            __builder.OpenElement(589, "div");
            __builder.AddAttribute(590, "class", "row");
            __builder.OpenElement(591, "div");
            __builder.AddAttribute(592, "class", "col-xl-10 col-lg-4 col-md-4 col-6 mb-3");
            __builder.OpenElement(593, "p");
            __builder.AddAttribute(594, "class", "d-block mt-2 mb-2");
            __builder.OpenElement(595, "label");
            __builder.AddAttribute(596, "class", "d-block");
            __builder.AddContent(597, localizer["erpOrderNumber"]);
            __builder.CloseElement();
            // A null or empty order id shows a single "-"; otherwise the stored id is shown as
            // entered.
            if (string.IsNullOrEmpty(createBookingModel.ERPOrderId))
            {
            __builder.AddMarkupContent(598, "<span>-</span>");
            }
            else
            {
            __builder.AddContent(599, createBookingModel.ERPOrderId);
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(600, "\n                            ");
            __builder.OpenElement(601, "div");
            __builder.AddAttribute(602, "class", "col-xl-2 col-lg-4 col-md-4 col-12 text-right");
            __builder.OpenElement(603, "button");
            __builder.AddAttribute(604, "type", "button");
            __builder.AddAttribute(605, "class", "btn btn-change");
            __builder.AddAttribute(606, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, changeERPOrder));
            __builder.AddContent(607, locCommon["change"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(608, "\n\n                \n                ");
            __builder.OpenElement(609, "div");
            __builder.AddAttribute(610, "class", "card shadow mb-4");
            __builder.OpenElement(611, "div");
            __builder.AddAttribute(612, "class", "card-header");
            __builder.OpenElement(613, "h5");
            __builder.AddAttribute(614, "class", "font-15 fw-bold");
            __builder.AddContent(615, localizer["remark"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(616, "\n                    ");
            __builder.OpenElement(617, "div");
            __builder.AddAttribute(618, "class", "card-body");
            __builder.OpenElement(619, "div");
            __builder.AddAttribute(620, "class", "row");
            // RemarkLoader adds a small loader alongside the remark field, not instead of it, so
            // the field and its button still render while it is true.
            if (RemarkLoader)
            {
            __builder.OpenComponent<Fleet.Shared.SmallLoading>(621);
            __builder.CloseComponent();
            }

            __builder.OpenElement(622, "div");
            __builder.AddAttribute(623, "class", "col-xl-8 col-sm-8 col-12");
            // EnableRemark switches between an editable textbox bound directly to
            // bookingReviewModel.Remarks and a read-only span. The same flag chooses the save or
            // change button in the next column, so the two always match.
            if (EnableRemark)
            {
            __builder.OpenComponent<Telerik.Blazor.Components.TelerikTextBox>(624);
            __builder.AddAttribute(625, "Placeholder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(localizer["remark"]));
            __builder.AddAttribute(626, "Class", "form-control mb-3");
            __builder.AddAttribute(627, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(bookingReviewModel.Remarks));
            __builder.AddAttribute(628, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => bookingReviewModel.Remarks = __value, bookingReviewModel.Remarks))));
            __builder.AddAttribute(629, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => bookingReviewModel.Remarks));
            __builder.CloseComponent();
            }
            else
            {
            __builder.OpenElement(630, "span");
            __builder.AddContent(631, CoreLibrary.Extensions.StringExtention.NullOrEmptyReturnDash(bookingReviewModel.Remarks));
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.AddMarkupContent(632, "\n                            ");
            __builder.OpenElement(633, "div");
            __builder.AddAttribute(634, "class", "col-xl-4 col-sm-4 pl-sm-0");
            if (EnableRemark)
            {
            __builder.OpenElement(635, "button");
            __builder.AddAttribute(636, "class", "btn btn-default mb-3");
            __builder.AddAttribute(637, "id", "addAdditionalInfo");
            // Save calls SaveRemark. The element ids addAdditionalInfo and editAdditionalInfo
            // identify the two buttons in the page.
            __builder.AddAttribute(638, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SaveRemark));
            __builder.OpenElement(639, "span");
            __builder.AddContent(640, localizer["save"]);
            __builder.CloseElement();
            __builder.CloseElement();
            }
            else
            {
            __builder.OpenElement(641, "div");
            __builder.AddAttribute(642, "class", "text-end");
            __builder.OpenElement(643, "button");
            __builder.AddAttribute(644, "class", "btn btn-change");
            __builder.AddAttribute(645, "id", "editAdditionalInfo");
            __builder.AddAttribute(646, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, EditRemark));
            __builder.OpenElement(647, "span");
            __builder.AddContent(648, localizer["change"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }

            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(649, "\n\n            \n            ");
            // The cart column has id "sticky-sidebar", and its card uses sticky-top so it stays in
            // view while the left column scrolls.
            __builder.OpenElement(650, "div");
            __builder.AddAttribute(651, "class", "col-xl-4 col-lg-5 pb-4 pb-md-2");
            __builder.AddAttribute(652, "id", "sticky-sidebar");
            __builder.OpenElement(653, "div");
            __builder.AddAttribute(654, "class", "card shadow sticky-top");
            __builder.OpenElement(655, "div");
            __builder.AddAttribute(656, "class", "card-header");
            __builder.OpenElement(657, "h5");
            __builder.AddContent(658, localizer["yourcart"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(659, "\n                    ");
            __builder.OpenElement(660, "div");
            __builder.AddAttribute(661, "class", "bg-light-blue");
            __builder.OpenElement(662, "div");
            __builder.AddAttribute(663, "class", "row align-items-center");
            __builder.OpenElement(664, "div");
            __builder.AddAttribute(665, "class", "col-md-8 p-2 ps-4");
            __builder.OpenElement(666, "p");
            __builder.AddAttribute(667, "class", "ps-2 pe-2 mb-0");
            __builder.OpenElement(668, "span");
            // The cart repeats the vehicle's manufacturer, model and plate, separated by commas.
            __builder.AddContent(669, bookingReviewModel.CompanyVehicleDetail.VehichleManufactureName);
            __builder.AddContent(670, ",");
            __builder.CloseElement();
            __builder.AddMarkupContent(671, "\n                                    ");
            __builder.OpenElement(672, "span");
            __builder.AddContent(673, bookingReviewModel.CompanyVehicleDetail.VehicleModelNnumber);
            __builder.AddContent(674, ",");
            __builder.CloseElement();
            __builder.AddMarkupContent(675, "\n                                    ");
            __builder.OpenElement(676, "span");
            __builder.AddContent(677, bookingReviewModel.CompanyVehicleDetail.LicensePlateNumber);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(678, "\n                            ");
            __builder.OpenElement(679, "div");
            __builder.AddAttribute(680, "class", "col-sm-4 cart-car-img d-none d-md-block");
            __builder.OpenElement(681, "img");
            __builder.AddAttribute(682, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/cart-car.png");
            __builder.AddAttribute(683, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // Bill details sit behind the same price-visibility rule as the service prices. Item
            // total, VAT amount and grand total are read from precomputed model fields; this page
            // does no arithmetic and does not check that they add up. Each uses "0.00" in the
            // current culture, so 100 becomes "€100.00" and null leaves a bare "€".
            if (!IsClientManager || CompanySettingResponse?.IfShowPricesToClientManager == true)
            {
            __builder.OpenElement(684, "div");
            __builder.AddAttribute(685, "class", "card-body");
            __builder.OpenElement(686, "div");
            __builder.AddAttribute(687, "class", "row");
            __builder.OpenElement(688, "div");
            __builder.AddAttribute(689, "class", "col-lg-12");
            __builder.OpenElement(690, "p");
            __builder.AddAttribute(691, "class", "fw-500");
            __builder.AddContent(692, localizer["billdetails"]);
            __builder.CloseElement();
            __builder.AddMarkupContent(693, "\n                                    ");
            __builder.OpenElement(694, "div");
            __builder.AddAttribute(695, "class", "row");
            __builder.OpenElement(696, "div");
            __builder.AddAttribute(697, "class", "col-6");
            __builder.OpenElement(698, "p");
            __builder.AddContent(699, localizer["Item-total"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(700, "\n                                        ");
            __builder.OpenElement(701, "div");
            __builder.AddAttribute(702, "class", "col-6 text-end fw-bold");
            __builder.AddMarkupContent(703, "€");
            __builder.AddContent(704, bookingReviewModel.TotalPrice?.ToString("0.00"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(705, "\n                                    ");
            __builder.OpenElement(706, "div");
            __builder.AddAttribute(707, "class", "row mb-4");
            __builder.OpenElement(708, "div");
            __builder.AddAttribute(709, "class", "col-6");
            __builder.OpenElement(710, "p");
            __builder.AddContent(711, localizer["Plusvat"]);
            __builder.AddContent(712, " (");
            // TaxPercentage is rendered with its default formatting between " (" and "%) ", so 19
            // shows as "(19%)".
            __builder.AddContent(713, bookingReviewModel.TaxPercentage);
            __builder.AddContent(714, "%) ");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(715, "\n                                        ");
            __builder.OpenElement(716, "div");
            __builder.AddAttribute(717, "class", "col-6 fw-bold text-end");
            __builder.AddMarkupContent(718, "€");
            __builder.AddContent(719, bookingReviewModel.TaxPercentagePrice?.ToString("0.00"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(720, "\n\n                                    ");
            __builder.OpenElement(721, "div");
            __builder.AddAttribute(722, "class", "row m-0 border border-2 pt-2 pb-2 align-items-center mt-2");
            __builder.OpenElement(723, "div");
            __builder.AddAttribute(724, "class", "col-lg-5 col-6");
            __builder.OpenElement(725, "h5");
            __builder.AddAttribute(726, "class", "font-15 mb-0");
            __builder.AddContent(727, localizer["you-pay"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(728, "\n                                        ");
            __builder.OpenElement(729, "div");
            __builder.AddAttribute(730, "class", "col-lg-7 text-right col-6");
            __builder.OpenElement(731, "h5");
            __builder.AddAttribute(732, "class", "font-15 mb-0");
            __builder.AddMarkupContent(733, "€");
            __builder.AddContent(734, bookingReviewModel.TotalPriceWithTax?.ToString("0.00"));
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }

            // The confirm button sits outside the price block, so client managers who cannot see
            // prices can still confirm. A click calls SubmitCart through its onclick handler.
            __builder.OpenElement(735, "button");
            __builder.AddAttribute(736, "type", "submit");
            __builder.AddAttribute(737, "id", "btnconfirmBooking");
            __builder.AddAttribute(738, "class", "btn btn-green border-radius-0");
            __builder.AddAttribute(739, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, SubmitCart));
            __builder.OpenElement(740, "span");
            __builder.AddContent(741, localizer["confirmbooking"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            }
            }
    }
    #pragma warning restore 1591
}
