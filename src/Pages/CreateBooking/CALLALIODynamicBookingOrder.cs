/*
 * Renders the confirmation page shown after a service booking is placed, for signed-in users at
 * /service-order-booked. All the data comes from state held by the base class: BookingModel,
 * garageListModel, the pickup and drop-off users, bookingStatusModels and the flags
 * processingPage, isAdhocService and isDiagnosticService. This class only reads that state, except
 * that it writes serviceTotalCount while rendering. BuildRenderTree shows a loading component
 * until processingPage is false, then lays out booking details on the left and an order-tracking
 * checklist on the right. CanShowPrices hides prices from client managers, and HasConciergeService
 * switches the service list, total and address parts to their concierge forms.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Application.Models;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Pages.Component;
using Fleet.Shared;
using System.Linq;

namespace Fleet.Pages.CreateBooking
{
    /// <summary>
    /// Only authenticated users may open this page. The route attribute makes the class a routable
    /// component, so Blazor calls BuildRenderTree below directly and no separate markup file is
    /// involved.
    /// </summary>
    [Authorize]
    [Route("/service-order-booked")]
    public class CALLALIODynamicBookingOrder : CALLALIODynamicBookingOrderBase
    {

        /// <summary>
        /// Localizer for keys shared across the application, such as mileage-only, oclock,
        /// selectedGarage and the ad hoc submission message. A missing key does not throw: the
        /// localizer returns the key name itself as the value, so a typo in a key shows up on the
        /// page as raw text.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        /// <summary>
        /// Localizer for booking-specific keys. Every label on this page is read through this
        /// localizer or locCommon, so the text changes with the current UI culture and nothing is
        /// hard-coded apart from the km unit, the euro sign and the plus prefix before phone
        /// numbers.
        /// </summary>
        [Inject]
        private IStringLocalizer<Resources.Bookings.ResourceMainBookings> loc { get; set; }
        /// <summary>
        /// Supplies the blob storage base URL. Every image path on the page is built by appending a
        /// relative path to that URL.
        /// </summary>
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Non-client-managers always see prices. A client manager sees them only when the company
        /// setting IfShowPricesToClientManager is exactly true. If CompanySettingResponse is null,
        /// the comparison yields false and prices stay hidden for client managers. This one flag
        /// gates both the per-service liquid price hints and the whole total-price column.
        /// </summary>
        private bool CanShowPrices =>
            !IsClientManager || CompanySettingResponse?.IfShowPricesToClientManager == true;

        /// <summary>
        /// True when at least one booked service is a concierge service. A null BookingModel, a
        /// null service list or an empty list all give false. The checks run in order and stop
        /// early, so Any is never called on null.
        /// </summary>
        private bool HasConciergeService =>
            BookingModel != null
            && BookingModel.ServicePriceMatrixDetails != null
            && BookingModel.ServicePriceMatrixDetails.Any(IsConcierge);

        /// <summary>
        /// Lower-cases the name before comparing, so Concierge and CONCIERGE both match. A null
        /// SubComponentName counts as not concierge instead of throwing.
        /// </summary>
        private static bool IsConcierge(ServiceMatixModel service) =>
            service.SubComponentName != null && service.SubComponentName.ToLower() == "concierge";

        /// <summary>
        /// The integer passed first to every builder call is a sequence number that Blazor's
        /// diffing uses to match output between renders. Each call site keeps its own fixed number.
        /// Gaps are harmless, and a number inside a loop is reused on every pass. When adding
        /// elements, give them new unique constants; never compute these numbers at run time.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Until the base class finishes loading, only the spinner is rendered. The early
            // return also keeps the code below from reading BookingModel before it is set.
            if (processingPage)
            {
                __builder.OpenComponent<Loading>(0);
                __builder.CloseComponent();
                return;
            }

            // Read once per render and prefixed to each relative asset path below, for example
            // base plus /ifleet/BookingPlaced/mileage.svg.
            string blobBaseUrl = ProductEnvironment.AzureBlobStorageBaseUrl;

            // From here on BookingModel is dereferenced without a null check, for example
            // BookingNo and ServicePriceMatrixDetails.Count. It must therefore be non-null, with a
            // non-null service list, once processingPage is false. Each OpenElement is paired with
            // a later CloseElement, and the seven calls at the end close the wrappers opened here.
            __builder.OpenElement(1, "section");
            __builder.AddAttribute(2, "class", "pb-xl-5 mb-xl-4 mt-sm-5");
            __builder.OpenElement(3, "div");
            __builder.AddAttribute(4, "class", "row");
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "col-xl-12");
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "book-appointment mt-2");
            __builder.OpenElement(9, "div");
            __builder.AddAttribute(10, "class", "appointment-service d-flex mb-4");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "appointment-right w-100");

            // Thank-you banner
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "thanks m-0 p-4 pt-5 pb-5");
            __builder.OpenElement(15, "h3");
            __builder.AddAttribute(16, "class", "text-white");
            __builder.OpenElement(17, "span");
            __builder.AddAttribute(18, "class", "fw-bold");
            // Ad hoc requests get a submission message from the common resources. All other
            // bookings get the booking thank-you text.
            __builder.AddContent(19, isAdhocService
                ? locCommon["Your_Adhoc_service_request_has_been_submitted"].Value
                : loc["thankYou"].Value);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(24, "p");
            __builder.AddAttribute(25, "class", "text-white m-0 d-sm-flex d-block mt-2 align-items-center");
            __builder.OpenElement(26, "span");
            __builder.AddContent(27, loc["booingnumber"].Value);
            __builder.CloseElement();
            // AddMarkupContent writes raw HTML, whereas AddContent HTML-encodes its value. This is
            // why booking data always goes through AddContent and only fixed icons and spacing go
            // through markup.
            __builder.AddMarkupContent(28, " ");
            __builder.OpenElement(29, "span");
            __builder.AddAttribute(30, "class", "pl-sm-1 fw-bold d-inline-flex");
            __builder.AddContent(31, BookingModel.BookingNo);
            // The check-circle icon sits inside the same bold span as the booking number, so the
            // two stay together on one line.
            __builder.AddMarkupContent(32, "  <i class=\"bx bxs-check-circle fs-4 text-white ml-2\"></i>");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(34, "div");
            __builder.AddAttribute(35, "class", "service-provider-tahnks");
            __builder.OpenElement(36, "img");
            // The img is self-contained, so it is closed straight away, and then its wrapper div
            // is closed. The following CloseElement ends the whole thanks banner.
            __builder.AddAttribute(37, "src", blobBaseUrl + "/ifleet/service-provider-thanks.png");
            __builder.AddAttribute(38, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // The left column, col-xl-8, holds every detail card. It stays open until the remarks
            // card has been rendered, and the order-tracking column is its sibling in the same
            // row.
            __builder.OpenElement(40, "div");
            __builder.AddAttribute(41, "class", "mb-2 row");
            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", "col-xl-8 col-lg-7 col-md-12");

            // Vehicle and mileage
            __builder.OpenElement(44, "div");
            __builder.AddAttribute(45, "class", "service-selected w-100 mb-3 p-4 pb-0");
            __builder.OpenElement(46, "div");
            __builder.AddAttribute(47, "class", "row");
            __builder.OpenElement(48, "div");
            __builder.AddAttribute(49, "class", "col-lg-12 pb-3");
            __builder.AddContent(50, loc["bookingPlacedMessage"].Value);
            __builder.CloseElement();
            __builder.OpenElement(52, "div");
            __builder.AddAttribute(53, "class", "col-lg-12 ");
            __builder.OpenElement(54, "div");
            __builder.AddAttribute(55, "class", "car-details");
            __builder.OpenElement(56, "span");
            __builder.AddAttribute(57, "class", "car-icon");
            __builder.OpenElement(58, "img");
            __builder.AddAttribute(59, "src", blobBaseUrl + "/ifleet/BookingPlaced/car-details.svg");
            __builder.AddAttribute(60, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(62, "p");
            __builder.AddAttribute(63, "class", "car-name m-0");
            __builder.OpenElement(64, "b");
            __builder.AddContent(65, loc["carDetail"].Value);
            __builder.CloseElement();
            __builder.AddMarkupContent(66, "<br>");
            // The vehicle line is built from separate text frames as manufacturer, model, fuel
            // type (plate). A null part renders as empty text, but the commas and parentheses
            // still appear.
            __builder.AddContent(67, BookingModel.VehichleManufactureName);
            __builder.AddContent(68, ", ");
            __builder.AddContent(69, BookingModel.VehicleModelNnumber);
            __builder.AddContent(70, ", ");
            __builder.AddContent(71, BookingModel.VehicleFuelType);
            __builder.AddContent(72, " (");
            __builder.AddContent(73, BookingModel.LicensePlateNumber);
            __builder.AddContent(74, ")");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(76, "div");
            __builder.AddAttribute(77, "class", "row");
            __builder.OpenElement(78, "div");
            __builder.AddAttribute(79, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            __builder.OpenElement(80, "div");
            __builder.AddAttribute(81, "class", "car-details");
            __builder.OpenElement(82, "span");
            __builder.AddAttribute(83, "class", "car-icon");
            __builder.OpenElement(84, "img");
            __builder.AddAttribute(85, "src", blobBaseUrl + "/ifleet/BookingPlaced/mileage.svg");
            __builder.AddAttribute(86, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(88, "p");
            __builder.AddAttribute(89, "class", "car-name m-0");
            __builder.OpenElement(90, "b");
            __builder.AddContent(91, locCommon["mileage-only"].Value);
            __builder.CloseElement();
            __builder.AddMarkupContent(92, "<br>");
            // The mileage is printed as stored, with a literal km suffix and no formatting or unit
            // conversion.
            __builder.AddContent(93, BookingModel.MileageSelectedForBooking);
            __builder.AddMarkupContent(94, " km");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // Booked services and total price
            __builder.OpenElement(96, "div");
            __builder.AddAttribute(97, "class", " service-selected w-100 mb-3 p-4 pb-0");
            __builder.OpenElement(98, "div");
            __builder.AddAttribute(99, "class", "row");
            __builder.OpenElement(100, "div");
            __builder.AddAttribute(101, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            __builder.OpenElement(102, "div");
            __builder.AddAttribute(103, "class", "car-details ");
            __builder.OpenElement(104, "span");
            __builder.AddAttribute(105, "class", " car-icon");
            __builder.OpenElement(106, "img");
            __builder.AddAttribute(107, "src", blobBaseUrl + "/ifleet/BookingPlaced/service-booked.svg");
            __builder.AddAttribute(108, "class", "img-fluid");
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(110, "p");
            __builder.AddAttribute(111, "class", "car-name m-0");
            __builder.OpenElement(112, "b");
            __builder.AddContent(113, loc["servicesbooked"].Value);
            __builder.CloseElement();
            __builder.AddMarkupContent(114, "<br>");
            // Stores the service count in a shared field that the loop below uses both as its
            // bound and to detect the last item. Because it is assigned during every render, the
            // value always matches the current list.
            serviceTotalCount = BookingModel.ServicePriceMatrixDetails.Count;
            // Concierge bookings that are not ad hoc list the garage's services from
            // garageListModel, not the booked price matrix. Ad hoc or non-concierge bookings take
            // the else branch and list the matrix entries.
            if (!isAdhocService && HasConciergeService)
            {
                __builder.OpenElement(131, "ul");
                __builder.AddAttribute(132, "class", "pl-3 ml-1");
                // If garageListModel or its service list is null or empty, an empty ul is still
                // rendered, so the card shows only its heading.
                if (garageListModel != null && garageListModel.GarageServices != null && garageListModel.GarageServices.Any())
                {
                    foreach (GetCompanyServiceAndPriceModel garageService in garageListModel.GarageServices)
                    {
                        __builder.OpenElement(133, "li");
                        __builder.AddContent(134, garageService.ServiceName);
                        // The comparison on the nullable price is false when GarageLiquid or Price
                        // is null, so the liquid hint appears only for a positive price that the
                        // viewer may see. The price is formatted with two decimals in the current
                        // culture, for example 12.5 becomes 12.50, or 12,50 in a culture that uses
                        // a comma.
                        if (garageService.GarageLiquid?.Price > 0 && CanShowPrices)
                        {
                            __builder.AddMarkupContent(135, "<br>");
                            __builder.OpenElement(136, "span");
                            __builder.AddAttribute(137, "class", "font-12");
                            __builder.AddMarkupContent(138, "&nbsp;&nbsp;<i class=\"bx bx-bulb text-green pr-1\"></i>");
                            __builder.AddContent(139, loc["proPrize"].Value);
                            __builder.AddContent(140, " ");
                            __builder.AddContent(141, garageService.GarageLiquid.LiquidName);
                            __builder.AddContent(142, " ");
                            __builder.AddContent(143, loc["plus"].Value);
                            __builder.AddMarkupContent(144, " €");
                            __builder.AddContent(145, garageService.GarageLiquid.Price?.ToString("0.00"));
                            __builder.CloseElement();
                        }
                        __builder.CloseElement();
                    }
                }
                __builder.CloseElement();
            }
            else
            {
                __builder.OpenElement(115, "ul");
                __builder.AddAttribute(116, "class", "pl-3 ml-1");
                // An index loop instead of foreach, because the index is needed to tell the last
                // item apart at the separator check below.
                for (int index = 0; index < serviceTotalCount; index++)
                {
                    var service = BookingModel.ServicePriceMatrixDetails[index];
                    __builder.OpenElement(117, "li");
                    __builder.AddContent(118, service.ServiceName);
                    if (service.GarageLiquid?.Price > 0 && CanShowPrices)
                    {
                        __builder.AddMarkupContent(119, "<br>");
                        __builder.OpenElement(120, "span");
                        __builder.AddAttribute(121, "class", "font-12");
                        __builder.AddMarkupContent(122, "&nbsp;&nbsp;<i class=\"bx bx-bulb text-green pr-1\"></i>");
                        __builder.AddContent(123, loc["proPrize"].Value);
                        __builder.AddContent(124, " ");
                        __builder.AddContent(125, service.GarageLiquid.LiquidName);
                        __builder.AddContent(126, " ");
                        __builder.AddContent(127, loc["plus"].Value);
                        __builder.AddMarkupContent(128, " €");
                        __builder.AddContent(129, service.GarageLiquid.Price?.ToString("0.00"));
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                    // An empty span is added between items but not after the last one. With three
                    // services, it follows items 0 and 1 only.
                    if (index + 1 != serviceTotalCount)
                    {
                        __builder.AddMarkupContent(130, "<span></span>");
                    }
                }
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // When prices are hidden, the row holds only the services column and the total-price
            // column is left out entirely.
            if (CanShowPrices)
            {
                __builder.OpenElement(162, "div");
                __builder.AddAttribute(163, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
                __builder.OpenElement(164, "div");
                __builder.AddAttribute(165, "class", "car-details");
                __builder.OpenElement(166, "span");
                __builder.AddAttribute(167, "class", "car-icon");
                __builder.OpenElement(168, "img");
                __builder.AddAttribute(169, "src", blobBaseUrl + "/ifleet/BookingPlaced/total-price.svg");
                __builder.AddAttribute(170, "class", "img-fluid");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(172, "p");
                __builder.AddAttribute(173, "class", "car-name");
                __builder.OpenElement(174, "b");
                __builder.AddContent(175, loc["totalPrice"].Value);
                __builder.CloseElement();
                __builder.AddMarkupContent(176, "<br>");
                // For concierge bookings the gross total is derived here from the garage net
                // total. For example, a net of 100.00 at 19 percent tax gives tax 19.00 and a
                // gross of 119.00. All of these values are nullable, so a null net total,
                // calculation detail or tax percentage makes the result null, and ToString on null
                // renders nothing.
                if (HasConciergeService)
                {
                    decimal? netPrice = garageListModel?.TotalPrice;
                    decimal? tax = netPrice * BookingModel?.CompanyCalculationDetails?.TaxPercentage / 100;
                    decimal? grossPrice = tax + netPrice;
                    __builder.OpenElement(177, "span");
                    __builder.AddContent(178, grossPrice?.ToString("0.00"));
                    __builder.CloseElement();
                }
                else
                {
                    // For other bookings the total is the amount stored on the booking's
                    // calculation details, already including tax and discount, and is shown behind
                    // a euro sign.
                    __builder.OpenElement(179, "span");
                    __builder.AddMarkupContent(180, "€");
                    __builder.AddContent(181, BookingModel?.CompanyCalculationDetails?.TotalAmountIncludingTaxAndDiscount?.ToString("0.00"));
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();

            // Diagnostic and ad hoc bookings get an extra text view. The flag tells the component
            // which of the two it is rendering for.
            if (isDiagnosticService || isAdhocService)
            {
                __builder.OpenComponent<CALLALIODynamicBookingServiceTextView>(182);
                __builder.AddAttribute(183, "isAdhocServiceSelected", isAdhocService);
                __builder.CloseComponent();
            }

            // Appointment and garage
            if (!isAdhocService)
            {
                __builder.OpenElement(184, "div");
                __builder.AddAttribute(185, "class", "service-selected w-100 mb-3 p-4 pb-0");
                __builder.OpenElement(186, "div");
                __builder.AddAttribute(187, "class", "row");
                __builder.OpenElement(188, "div");
                __builder.AddAttribute(189, "class", "col-xl-6 col-md-6 col-12");
                __builder.OpenElement(190, "div");
                __builder.AddAttribute(191, "class", "car-details");
                __builder.AddMarkupContent(192, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>");
                __builder.OpenElement(193, "p");
                __builder.AddAttribute(194, "class", "car-name");
                __builder.OpenElement(195, "b");
                __builder.AddContent(196, loc["appointmentDate"].Value);
                __builder.CloseElement();
                __builder.AddMarkupContent(197, " <br>");
                __builder.OpenElement(198, "span");
                // nowrap together with the non-breaking space before the oclock label keeps the
                // date, the time and the label on one line.
                __builder.AddAttribute(199, "style", "white-space: nowrap;");
                // The pickup date is converted and formatted by the ConvertToDatetime helper. The
                // pickup time is printed as stored.
                __builder.AddContent(200, ConvertToDatetime.ConvertUtcToLocalDateInLongString(BookingModel?.PickupDate));
                __builder.AddContent(201, ", ");
                __builder.AddContent(202, BookingModel?.PickupTime);
                __builder.AddContent(203, "\u00A0");
                __builder.AddContent(204, locCommon["oclock"].Value);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                // The selected garage is shown only for non-concierge bookings. Concierge bookings
                // show their addresses in BookedAddressView further down instead.
                if (BookingModel != null && BookingModel.ServicePriceMatrixDetails != null && !HasConciergeService)
                {
                    __builder.OpenElement(205, "div");
                    __builder.AddAttribute(206, "class", "col-xl-6 col-md-6 col-12");
                    __builder.OpenElement(207, "div");
                    __builder.AddAttribute(208, "class", "car-details");
                    __builder.AddMarkupContent(209, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>");
                    __builder.OpenElement(210, "p");
                    __builder.AddAttribute(211, "class", "car-name");
                    __builder.OpenElement(212, "b");
                    __builder.AddContent(213, locCommon["selectedGarage"].Value);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(214, " <br>");
                    __builder.AddContent(215, BookingModel?.GarageDetail?.GarageName);
                    __builder.AddMarkupContent(216, " <br>");
                    __builder.AddContent(217, BookingModel?.GarageDetail?.Street);
                    __builder.AddMarkupContent(218, " <br>");
                    __builder.AddContent(219, BookingModel?.GarageDetail?.Pincode);
                    __builder.AddContent(220, " ");
                    // A space and a non-breaking space separate the postcode from the city, so
                    // they stay apart even where HTML collapses whitespace.
                    __builder.AddMarkupContent(221, "<span>&nbsp;</span> ");
                    __builder.AddContent(222, BookingModel?.GarageDetail?.City);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Pickup and delivery contacts
            if (!isAdhocService)
            {
                __builder.OpenElement(223, "div");
                __builder.AddAttribute(224, "class", "service-selected w-100 mb-3 p-4 pb-0");
                __builder.OpenElement(225, "div");
                __builder.AddAttribute(226, "class", "row");
                __builder.OpenElement(227, "div");
                __builder.AddAttribute(228, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
                __builder.OpenElement(229, "div");
                __builder.AddAttribute(230, "class", "car-details ");
                __builder.OpenElement(231, "span");
                __builder.AddAttribute(232, "class", " car-icon");
                __builder.OpenElement(233, "img");
                __builder.AddAttribute(234, "src", blobBaseUrl + "/ifleet/BookingPlaced/collect-vehicle-from.svg");
                __builder.AddAttribute(235, "class", "img-fluid");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(237, "p");
                __builder.AddAttribute(238, "class", "car-name m-0");
                __builder.OpenElement(239, "b");
                __builder.AddContent(240, loc["NCPickupvehiclefrom"].Value);
                __builder.CloseElement();
                __builder.AddMarkupContent(241, "<br>");
                // Pickup contact priority: first an authorized pickup user with a non-empty name,
                // otherwise the booking's employee if that name is non-empty, otherwise the
                // manager. Only the first case uses the assignedAuthUser label. The other two
                // share AssigneduserFormat. The plus sign is fixed markup placed before each phone
                // number.
                if (pickupAuthorizedUser != null && !string.IsNullOrEmpty(pickupAuthorizedUser.UserName))
                {
                    __builder.AddContent(242, pickupAuthorizedUser.UserName);
                    __builder.AddMarkupContent(243, "<br>");
                    __builder.AddMarkupContent(244, "<span>+</span>");
                    __builder.AddContent(245, pickupAuthorizedUser.Mobile);
                    __builder.AddMarkupContent(246, "<br>");
                    __builder.AddContent(247, pickupAuthorizedUser.Email);
                    __builder.AddMarkupContent(248, "<br>");
                    __builder.AddContent(249, loc["assignedAuthUser"].Value);
                }
                else if (!string.IsNullOrEmpty(BookingModel?.EmployeeName))
                {
                    // BookingModel is dereferenced without null propagation here, which is sound
                    // because the condition above only passes when BookingModel is non-null with a
                    // non-empty EmployeeName.
                    __builder.AddContent(250, BookingModel.EmployeeName);
                    __builder.AddMarkupContent(251, "<br>");
                    __builder.AddMarkupContent(252, "<span>+</span>");
                    __builder.AddContent(253, BookingModel.EmployeePhone);
                    __builder.AddMarkupContent(254, "<br>");
                    __builder.AddContent(255, BookingModel.EmployeeEmail);
                    __builder.AddMarkupContent(256, "<br>");
                    __builder.AddContent(257, loc["AssigneduserFormat"].Value);
                }
                else
                {
                    // Manager fields use null propagation, so missing values render as empty lines
                    // and the card layout is unchanged.
                    __builder.AddContent(258, BookingModel?.ManagerName);
                    __builder.AddMarkupContent(259, "<br>");
                    __builder.AddMarkupContent(260, "<span>+</span>");
                    __builder.AddContent(261, BookingModel?.ManagerPhone);
                    __builder.AddMarkupContent(262, "<br>");
                    __builder.AddContent(263, BookingModel?.ManagerEmail);
                    __builder.AddMarkupContent(264, "<br>");
                    __builder.AddContent(265, loc["AssigneduserFormat"].Value);
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.OpenElement(267, "div");
                __builder.AddAttribute(268, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
                __builder.OpenElement(269, "div");
                __builder.AddAttribute(270, "class", "car-details");
                __builder.OpenElement(271, "span");
                __builder.AddAttribute(272, "class", "car-icon");
                __builder.OpenElement(273, "img");
                __builder.AddAttribute(274, "src", blobBaseUrl + "/ifleet/BookingPlaced/deliver-vehicle-to.svg");
                __builder.AddAttribute(275, "class", "img-fluid");
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.OpenElement(277, "p");
                __builder.AddAttribute(278, "class", "car-name");
                __builder.OpenElement(279, "b");
                __builder.AddContent(280, loc["NCDelivervehicleto"].Value);
                __builder.CloseElement();
                __builder.AddMarkupContent(281, "<br>");
                // The drop-off contact follows the same priority as pickup, but it is judged
                // separately. A booking can therefore show an authorized user for pickup and the
                // employee or manager for drop-off.
                if (!string.IsNullOrEmpty(dropoffAuthorizedUser?.UserName))
                {
                    __builder.AddContent(282, dropoffAuthorizedUser.UserName);
                    __builder.AddMarkupContent(283, "<br>");
                    __builder.AddMarkupContent(284, "<span>+</span>");
                    __builder.AddContent(285, dropoffAuthorizedUser.Mobile);
                    __builder.AddMarkupContent(286, "<br>");
                    __builder.AddContent(287, dropoffAuthorizedUser.Email);
                    __builder.AddMarkupContent(288, "<br>");
                    __builder.AddContent(289, loc["assignedAuthUser"].Value);
                }
                else if (!string.IsNullOrEmpty(BookingModel?.EmployeeName))
                {
                    __builder.AddContent(290, BookingModel.EmployeeName);
                    __builder.AddMarkupContent(291, "<br>");
                    __builder.AddMarkupContent(292, "<span>+</span>");
                    __builder.AddContent(293, BookingModel.EmployeePhone);
                    __builder.AddMarkupContent(294, "<br>");
                    __builder.AddContent(295, BookingModel.EmployeeEmail);
                    __builder.AddMarkupContent(296, "<br>");
                    __builder.AddContent(297, loc["AssigneduserFormat"].Value);
                }
                else
                {
                    __builder.AddContent(298, BookingModel?.ManagerName);
                    __builder.AddMarkupContent(299, "<br>");
                    __builder.AddMarkupContent(300, "<span>+</span>");
                    __builder.AddContent(301, BookingModel?.ManagerPhone);
                    __builder.AddMarkupContent(302, "<br>");
                    __builder.AddContent(303, BookingModel?.ManagerEmail);
                    __builder.AddMarkupContent(304, "<br>");
                    __builder.AddContent(305, loc["AssigneduserFormat"].Value);
                }
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }

            // Concierge bookings that are not ad hoc show their addresses through
            // BookedAddressView, which receives the whole booking model.
            if (!isAdhocService && HasConciergeService)
            {
                __builder.OpenComponent<BookedAddressView>(306);
                __builder.AddAttribute(307, "bookingModel", BookingModel);
                __builder.CloseComponent();
            }

            // Remarks
            if (!isAdhocService)
            {
                __builder.OpenElement(308, "div");
                __builder.AddAttribute(309, "class", "service-selected w-100 mb-sm-3 mb-md-0 p-4 pb-0");
                __builder.OpenElement(310, "div");
                __builder.AddAttribute(311, "class", "row");
                __builder.OpenElement(312, "div");
                __builder.AddAttribute(313, "class", "col-xl-6 col-lg-12 col-md-12 col-sm-12 col-12");
                __builder.OpenElement(314, "div");
                __builder.AddAttribute(315, "class", "car-details");
                __builder.AddMarkupContent(316, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>");
                __builder.OpenElement(317, "p");
                __builder.AddAttribute(318, "class", "car-name");
                __builder.OpenElement(319, "b");
                __builder.AddContent(320, loc["remark"].Value);
                __builder.CloseElement();
                __builder.AddMarkupContent(321, " <br>");
                // Remarks are encoded as plain text, so any HTML or line breaks in them are not
                // interpreted. An empty remark leaves the card with only its heading.
                __builder.AddContent(322, BookingModel.Remarks);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.CloseElement();
            }
            // Closes the left column opened at the start of the details row. The tracking column
            // below becomes its sibling.
            __builder.CloseElement();

            // Order tracking
            __builder.OpenElement(324, "div");
            __builder.AddAttribute(325, "class", "col-xl-4 col-lg-5 col-md-12 mt-3 mt-lg-0");
            __builder.OpenElement(326, "div");
            __builder.AddAttribute(327, "class", "tracking-order p-3 pt-4 h-100 service-selected ");
            __builder.OpenElement(328, "a");
            // A plain anchor, so following it is handled by Blazor's router like any internal link
            // and needs no click handler.
            __builder.AddAttribute(329, "href", "/bookings");
            __builder.AddAttribute(330, "class", "btn btn-default");
            __builder.AddContent(331, loc["goToBookings"].Value);
            __builder.AddContent(332, " ");
            __builder.AddMarkupContent(333, "<span class=\"d-flex align-items-center\"><i class='bx bx-right-arrow-alt bx-sm'></i></span>");
            __builder.CloseElement();
            __builder.OpenElement(335, "div");
            __builder.AddAttribute(336, "class", "mt-4");
            __builder.OpenElement(337, "h5");
            __builder.AddAttribute(338, "class", "border-bottom mb-3 pb-3");
            __builder.AddContent(339, loc["trackYourOrder"].Value);
            __builder.CloseElement();
            // bookingStatusModels must be non-null when rendering reaches this point, because
            // foreach over null throws. Each status becomes a disabled checkbox row in list order,
            // so the sequence of steps shown is the order of that list.
            foreach (BookingStatusModel status in bookingStatusModels)
            {
                __builder.OpenElement(340, "div");
                __builder.AddAttribute(341, "class", "form-check form-check-inline order-track");
                __builder.OpenElement(342, "label");
                __builder.AddAttribute(343, "class", "form-check-label align-content-center");
                // The cast to object selects the general AddAttribute overload for the Id value,
                // which is written as the label's for attribute.
                __builder.AddAttribute(344, "for", (object)status.Id);
                // Only an IsSelected of true checks the box. Any other value leaves it unchecked.
                // The inputs are disabled, so the list only displays progress and cannot change
                // it.
                if (status.IsSelected == true)
                {
                    __builder.AddMarkupContent(345, "<input class=\"form-check-input mr-3\" type=\"checkbox\" disabled checked>");
                }
                else
                {
                    __builder.AddMarkupContent(346, "<input class=\"form-check-input mr-3\" type=\"checkbox\" disabled>");
                }
                __builder.AddContent(347, status.Status);
                __builder.CloseElement();
                __builder.CloseElement();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();

            // These seven closes end, from the inside out, the details row, appointment-right,
            // appointment-service, book-appointment, col-xl-12, the outer row and the section.
            // Their count must match the opens at the top of the method.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
