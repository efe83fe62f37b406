/*
 * Builds by hand, with RenderTreeBuilder calls, the confirmation page a signed-in user sees after
 * a booking is placed, addressed by a BookingId route value. While processingPage is true, only
 * the Loading component is emitted. Otherwise a single pass writes a thank-you banner, then a left
 * column of cards (vehicle, mileage, services, price, pickup and delivery contacts, date, garage,
 * ERP number, remarks) and a right column with a bookings link and a status checklist. Two static
 * helpers emit repeated fragments, and each uses a fixed block of sequence numbers, so callers
 * skip ahead by that block size. All displayed data is read from BookingModel, the pickup and
 * drop-off authorized-user fields and bookingStatusModels.
 */
using Application.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Bookings;
using Microsoft.JSInterop;
using Blazored.SessionStorage;
using Telerik.Blazor.Components;
using Fleet.Shared;
using Blazored.LocalStorage;
using Fleet.Environments;
using Fleet.Resources.Common;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// The page requires an authenticated user through the Authorize attribute, and the route
    /// template binds the last URL segment as BookingId, so a URL without that segment does not
    /// match this page.
    /// </summary>
    [Authorize]
    [Route("/order-booked-withoutconcierge/{BookingId}")]
    public class OrderBookedWithoutConcierge : OrderBookedWithoutConciergeBase
    {
        #region Dependency Injection
        /// <summary>
        /// Localizer for shared captions; only the selected-garage caption is read from it, and
        /// every other caption comes from loc.
        /// </summary>
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        /// <summary>
        /// Localizer for the booking-page captions; each lookup reads .Value, and with the standard
        /// resource-based localizer a missing key returns the key name instead of throwing.
        /// </summary>
        [Inject] IStringLocalizer<Resources.Bookings.ResourceMainBookings> loc { get; set; }
        /// <summary>
        /// Supplies the blob storage base URL that BlobUrl puts in front of every image path on the
        /// page.
        /// </summary>
        [Inject] IProductEnvironment ProductEnvironment { get; set; }

        #endregion

        /// <summary>
        /// Raw markup placed after a contact name: a line break, then a newline and indentation;
        /// the whitespace collapses in normal HTML layout and has no visible effect inside the
        /// paragraph.
        /// </summary>
        private const string ContactLineBreak = "<br>\r\n                                                                ";

        /// <summary>
        /// Joins the base URL and the path by plain concatenation with no separator added, which is
        /// why every path passed in starts with a slash, for example
        /// "/ifleet/service-provider-thanks.png" is appended directly to the base.
        /// </summary>
        private string BlobUrl(string path) => ProductEnvironment.AzureBlobStorageBaseUrl + path;

        /// <summary>
        /// Writes a four-line contact block into the currently open element: the name; a plus sign
        /// and the phone; the email; and a role caption, separated by line breaks. It uses eight
        /// sequence numbers, sequence through sequence + 7, which is why the three callers in each
        /// column start 8 apart (160, 168, 176 and 200, 208, 216) and the markup after them resumes
        /// at 184 and 224. Text values go through AddContent and are HTML-encoded, while the
        /// separators are raw markup.
        /// </summary>
        private static void RenderContact(RenderTreeBuilder builder, int sequence, string name, string phone, string email, string label)
        {
            builder.AddContent(sequence, name);
            builder.AddMarkupContent(sequence + 1, ContactLineBreak);
            // The plus sign is fixed markup placed directly before the phone value, so the phone
            // is expected without its own leading plus; a stored 49 123 is shown as +49 123.
            builder.AddMarkupContent(sequence + 2, "<span>+</span>");
            builder.AddContent(sequence + 3, phone);
            builder.AddMarkupContent(sequence + 4, "<br>");
            builder.AddContent(sequence + 5, email);
            builder.AddMarkupContent(sequence + 6, "<br>");
            builder.AddContent(sequence + 7, label);
        }

        /// <summary>
        /// Emits a span with the given class that wraps an img with class img-fluid, and closes
        /// both before returning, so the caller's stack of open elements is unchanged. It uses five
        /// sequence numbers, sequence through sequence + 4, so a call at 55 leaves 60 as the next
        /// free number, and the same gap of five follows every call (81 to 86, 104 to 109, 126 to
        /// 131, 149 to 154, 189 to 194).
        /// </summary>
        private static void OpenImageIcon(RenderTreeBuilder builder, int sequence, string spanClass, string src)
        {
            builder.OpenElement(sequence, "span");
            builder.AddAttribute(sequence + 1, "class", spanClass);
            builder.OpenElement(sequence + 2, "img");
            builder.AddAttribute(sequence + 3, "src", src);
            builder.AddAttribute(sequence + 4, "class", "img-fluid");
            // The img closes first and then the span; dropping either close would nest the
            // caller's next frames inside the icon.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each literal sequence number in this method identifies one source position to the Blazor
        /// diff, so numbers must stay fixed per call site and increase through the method. New
        /// content needs numbers that collide neither with an existing position nor with a block
        /// reserved by a helper.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // While processingPage is set, only the Loading component is rendered and the method
            // returns, so BookingModel and the other data are not read in that state.
            if (processingPage)
            {
                builder.OpenComponent<Loading>(0);
                builder.CloseComponent();
                return;
            }

            // Seven nested wrappers open here: the section plus six divs. They stay open for the
            // whole page and are the last seven elements closed at the end of the method.
            builder.OpenElement(1, "section");
            builder.AddAttribute(2, "class", "pb-5 mb-4");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container mt-5");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-xl-12");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "book-appointment mt-2");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "appointment-service d-flex mb-4");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "appointment-right w-100");

            // Thank-you banner
            builder.OpenElement(15, "div");
            // Banner content: a localized thank-you heading, the booking number followed by a
            // check icon, and an illustration taken from blob storage.
            builder.AddAttribute(16, "class", "thanks m-0 p-4 pt-5 pb-5");
            builder.OpenElement(17, "h3");
            builder.AddAttribute(18, "class", "text-white");
            builder.OpenElement(19, "span");
            builder.AddAttribute(20, "class", "fw-bold");
            builder.AddContent(21, loc["thankYou"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n                                    ");
            builder.OpenElement(23, "p");
            builder.AddAttribute(24, "class", "text-white m-0 d-sm-flex d-block mt-2 align-items-center");
            builder.OpenElement(25, "span");
            builder.AddContent(26, loc["booingnumber"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(27, "\r\n                                        ");
            builder.OpenElement(28, "span");
            builder.AddAttribute(29, "class", "pl-sm-1 fw-bold d-inline-flex");
            // BookingNo goes through AddContent and is encoded as text; the check icon after it is
            // raw markup.
            builder.AddContent(30, BookingModel.BookingNo);
            builder.AddMarkupContent(31, "  <i class=\"bx bxs-check-circle fs-4 text-white ml-2\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(32, "\r\n\r\n                                    ");
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "service-provider-tahnks");
            builder.OpenElement(35, "img");
            builder.AddAttribute(36, "src", BlobUrl("/ifleet/service-provider-thanks.png"));
            builder.AddAttribute(37, "class", "img-fluid");
            builder.CloseElement();
            builder.CloseElement();
            // This close ends the banner div opened at sequence 15, so the row that follows is a
            // sibling of the banner inside the appointment-right wrapper.
            builder.CloseElement();
            builder.AddMarkupContent(38, "\r\n                                ");

            builder.OpenElement(39, "div");
            // Row 39 holds two columns whose widths add up to 12 at each breakpoint: this
            // col-xl-8/col-lg-7/col-md-7 column and the col-xl-4/col-lg-5/col-md-5 tracking column
            // opened later, giving 8 + 4 on extra-large screens and 7 + 5 on large and medium
            // ones. The row stays open until the tracking column is closed.
            builder.AddAttribute(40, "class", "mb-2 row");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "col-xl-8 col-lg-7 col-md-7");

            // Car and mileage
            builder.OpenElement(43, "div");
            // Vehicle card: the placed-booking message, then a line with manufacturer, model, fuel
            // type and the licence plate, then a second row with the mileage.
            builder.AddAttribute(44, "class", "service-selected w-100 mb-3 p-4 pb-0");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "row");
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "col-lg-12 pb-3");
            builder.AddContent(49, loc["bookingPlacedMessage"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(50, "\r\n                                                ");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "col-lg-12 ");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "car-details");
            OpenImageIcon(builder, 55, "car-icon", BlobUrl("/ifleet/BookingPlaced/car-details.svg"));
            builder.AddMarkupContent(60, "\r\n                                                        ");
            builder.OpenElement(61, "p");
            builder.AddAttribute(62, "class", "car-name m-0");
            builder.OpenElement(63, "b");
            builder.AddContent(64, loc["carDetail"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(65, "\r\n                                                            <br>\r\n                                                            ");
            // The commas, the space and the parentheses are fixed, so the text reads like
            // Manufacturer, Model, Fuel (Plate), and an empty value still leaves its separators in
            // place.
            builder.AddContent(66, BookingModel.VehichleManufactureName);
            builder.AddMarkupContent(67, ",\r\n                                                            ");
            builder.AddContent(68, BookingModel.VehicleModelNnumber);
            builder.AddContent(69, ", ");
            builder.AddContent(70, BookingModel.VehicleFuelType);
            builder.AddMarkupContent(71, "\r\n                                                            (");
            builder.AddContent(72, BookingModel.LicensePlateNumber);
            builder.AddMarkupContent(73, ")\r\n                                                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(74, "\r\n                                            ");
            builder.OpenElement(75, "div");
            builder.AddAttribute(76, "class", "row");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "car-details");
            OpenImageIcon(builder, 81, "car-icon", BlobUrl("/ifleet/BookingPlaced/mileage.svg"));
            builder.AddMarkupContent(86, "\r\n                                                        ");
            builder.OpenElement(87, "p");
            builder.AddAttribute(88, "class", "car-name m-0");
            builder.OpenElement(89, "b");
            builder.AddContent(90, loc["mileage"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(91, "\r\n                                                            <br>\r\n                                                            ");
            // The mileage is followed by a space and the localized Kms unit; no number formatting
            // is applied here, so the value appears in its default string form.
            builder.AddContent(92, BookingModel.MileageSelectedForBooking);
            builder.AddContent(93, " ");
            builder.AddContent(94, loc["Kms"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The five closes end the mileage paragraph, its car-details and column divs, the
            // inner row, and the vehicle card itself.
            builder.CloseElement();
            builder.AddMarkupContent(95, "\r\n\r\n                                        ");

            // Services and total price
            builder.OpenElement(96, "div");
            // Services card: one list entry per booked service and, beside it, the total price.
            builder.AddAttribute(97, "class", " service-selected w-100 mb-3 p-4 pb-0");
            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", "row");
            builder.OpenElement(100, "div");
            builder.AddAttribute(101, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "car-details ");
            OpenImageIcon(builder, 104, " car-icon", BlobUrl("/ifleet/BookingPlaced/service-booked.svg"));
            builder.AddMarkupContent(109, "\r\n                                                        ");
            builder.OpenElement(110, "p");
            builder.AddAttribute(111, "class", "car-name m-0");
            builder.OpenElement(112, "b");
            builder.AddContent(113, loc["servicesbooked"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(114, "\r\n                                                            <br>");
            // The service count is stored in serviceTotalCount during rendering and serves as the
            // loop bound; with zero services the ul is still emitted, but empty.
            serviceTotalCount = BookingModel.ServicePriceMatrixDetails.Count;
            builder.OpenElement(115, "ul");
            builder.AddAttribute(116, "class", "pl-3 ml-1");
            // Sequence numbers 117 to 120 are reused on every iteration, the usual way loops are
            // written with RenderTreeBuilder; the items carry no key, so the diff matches them by
            // position.
            for (int index = 0; index < serviceTotalCount; index++)
            {
                builder.OpenElement(117, "li");
                builder.AddContent(118, BookingModel.ServicePriceMatrixDetails[index].ServiceName);
                builder.AddMarkupContent(119, "<br>");
                builder.CloseElement();
                // A separator span goes only between items: with three services it follows the
                // first and second but not the third, and a single service gets none.
                if (index + 1 != serviceTotalCount)
                {
                    builder.AddMarkupContent(120, "<span></span>");
                }
            }
            // Closes the ul, the paragraph, and the car-details and column divs of the services
            // half; the row stays open for the price column.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(121, "\r\n\r\n                                                ");
            builder.OpenElement(122, "div");
            builder.AddAttribute(123, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(124, "div");
            builder.AddAttribute(125, "class", "car-details");
            OpenImageIcon(builder, 126, "car-icon", BlobUrl("/ifleet/BookingPlaced/total-price.svg"));
            builder.AddMarkupContent(131, "\r\n                                                        ");
            builder.OpenElement(132, "p");
            builder.AddAttribute(133, "class", "car-name");
            builder.OpenElement(134, "b");
            builder.AddContent(135, loc["totalPrice"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(136, "\r\n                                                            <br>\r\n                                                            ");
            builder.OpenElement(137, "span");
            // The euro sign is fixed markup, and the amount is written in its default string form
            // with no currency formatting. The null-conditional chain yields null when
            // BookingModel or CompanyCalculationDetails is null, and null content renders as empty
            // text, which leaves only the euro sign.
            builder.AddMarkupContent(138, "€");
            builder.AddContent(139, BookingModel?.CompanyCalculationDetails?.TotalAmountIncludingTaxAndDiscount);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(140, "\r\n\r\n                                        ");

            // Pickup and delivery contacts
            builder.OpenElement(141, "div");
            // Contacts card: the person shown for vehicle pickup on the left and for delivery on
            // the right.
            builder.AddAttribute(142, "class", " service-selected w-100 mb-3 p-4 pb-0");
            builder.OpenElement(143, "div");
            builder.AddAttribute(144, "class", "row");
            builder.OpenElement(145, "div");
            builder.AddAttribute(146, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(147, "div");
            builder.AddAttribute(148, "class", "car-details ");
            OpenImageIcon(builder, 149, " car-icon", BlobUrl("/ifleet/BookingPlaced/collect-vehicle-from.svg"));
            builder.AddMarkupContent(154, "\r\n                                                        ");
            builder.OpenElement(155, "p");
            builder.AddAttribute(156, "class", "car-name m-0");
            builder.OpenElement(157, "b");
            builder.AddContent(158, loc["NCPickupvehiclefrom"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(159, "\r\n                                                            <br>");
            // The pickup contact is chosen in this order: the pickup authorized user when present
            // with a non-empty UserName (captioned assignedAuthUser), then the booking's employee
            // when EmployeeName is non-empty, otherwise the manager, both captioned
            // AssigneduserFormat. Each branch has its own sequence block, so the diff treats a
            // switch between branches as replaced content.
            if (pickupAuthorizedUser != null && !string.IsNullOrEmpty(pickupAuthorizedUser.UserName))
            {
                RenderContact(builder, 160, pickupAuthorizedUser.UserName, pickupAuthorizedUser.Mobile, pickupAuthorizedUser.Email, loc["assignedAuthUser"].Value);
            }
            else if (!string.IsNullOrEmpty(BookingModel.EmployeeName))
            {
                RenderContact(builder, 168, BookingModel.EmployeeName, BookingModel.EmployeePhone, BookingModel.EmployeeEmail, loc["AssigneduserFormat"].Value);
            }
            else
            {
                // The manager branch is taken without checking ManagerName, so the block's line
                // breaks and plus sign are written even when the manager fields are empty.
                RenderContact(builder, 176, BookingModel.ManagerName, BookingModel.ManagerPhone, BookingModel.ManagerEmail, loc["AssigneduserFormat"].Value);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(184, "\r\n\r\n                                                ");
            builder.OpenElement(185, "div");
            builder.AddAttribute(186, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(187, "div");
            builder.AddAttribute(188, "class", "car-details");
            OpenImageIcon(builder, 189, "car-icon", BlobUrl("/ifleet/BookingPlaced/deliver-vehicle-to.svg"));
            builder.AddMarkupContent(194, "\r\n                                                        ");
            builder.OpenElement(195, "p");
            builder.AddAttribute(196, "class", "car-name");
            builder.OpenElement(197, "b");
            builder.AddContent(198, loc["NCDelivervehicleto"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(199, "\r\n                                                            <br>");
            // Delivery uses the same three-way choice as pickup, with the drop-off authorized user
            // first. The employee and manager fallbacks are identical for both columns, so when
            // neither authorized user applies, both columns show the same person.
            if (dropoffAuthorizedUser != null && !string.IsNullOrEmpty(dropoffAuthorizedUser.UserName))
            {
                RenderContact(builder, 200, dropoffAuthorizedUser.UserName, dropoffAuthorizedUser.Mobile, dropoffAuthorizedUser.Email, loc["assignedAuthUser"].Value);
            }
            else if (!string.IsNullOrEmpty(BookingModel.EmployeeName))
            {
                RenderContact(builder, 208, BookingModel.EmployeeName, BookingModel.EmployeePhone, BookingModel.EmployeeEmail, loc["AssigneduserFormat"].Value);
            }
            else
            {
                RenderContact(builder, 216, BookingModel.ManagerName, BookingModel.ManagerPhone, BookingModel.ManagerEmail, loc["AssigneduserFormat"].Value);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(224, "\r\n\r\n                                        ");

            // Appointment date and garage
            builder.OpenElement(225, "div");
            // Date and garage card; its icons are inline box-icon markup rather than blob images,
            // so these cards use neither helper nor a reserved block.
            builder.AddAttribute(226, "class", "service-selected w-100 mb-sm-3 p-4 pb-0");
            builder.OpenElement(227, "div");
            builder.AddAttribute(228, "class", "row");
            builder.OpenElement(229, "div");
            builder.AddAttribute(230, "class", "col-xl-6 col-md-6 col-12");
            builder.OpenElement(231, "div");
            builder.AddAttribute(232, "class", "car-details");
            builder.AddMarkupContent(233, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>\r\n                                                        ");
            builder.OpenElement(234, "p");
            builder.AddAttribute(235, "class", "car-name");
            builder.OpenElement(236, "b");
            builder.AddContent(237, loc["appointmentDate"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(238, " <br>\r\n                                                            ");
            // PickupDate is passed through the shared date helper to get a long date string, and
            // it is shown under the appointmentDate caption.
            builder.AddContent(239, Helper.ConvertToDatetime.ConvertUtcToLocalDateInLongString(BookingModel.PickupDate));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(240, "\r\n                                                ");
            builder.OpenElement(241, "div");
            builder.AddAttribute(242, "class", "col-xl-6 col-md-6 col-12");
            builder.OpenElement(243, "div");
            builder.AddAttribute(244, "class", "car-details");
            builder.AddMarkupContent(245, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>\r\n                                                        ");
            builder.OpenElement(246, "p");
            builder.AddAttribute(247, "class", "car-name");
            builder.OpenElement(248, "b");
            builder.AddContent(249, locCommon["selectedGarage"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(250, " <br>\r\n                                                            ");
            // The garage is shown as its name on one line, then Pincode City, Street on the next,
            // built from fixed space and comma separators.
            builder.AddContent(251, BookingModel.GarageDetail.GarageName);
            builder.AddMarkupContent(252, " <br>\r\n                                                            ");
            builder.AddContent(253, BookingModel.GarageDetail.Pincode);
            builder.AddContent(254, " ");
            builder.AddContent(255, BookingModel.GarageDetail.City);
            builder.AddContent(256, ", ");
            builder.AddContent(257, BookingModel.GarageDetail.Street);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(258, "\r\n\r\n                                        ");

            // ERP order number and remarks
            builder.OpenElement(259, "div");
            // ERP number and remarks card, the last card in the left column.
            builder.AddAttribute(260, "class", "service-selected w-100 mb-sm-3 mb-md-0 p-4 pb-0");
            builder.OpenElement(261, "div");
            builder.AddAttribute(262, "class", "row");
            builder.OpenElement(263, "div");
            builder.AddAttribute(264, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(265, "div");
            builder.AddAttribute(266, "class", "car-details");
            builder.AddMarkupContent(267, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>\r\n                                                        ");
            builder.OpenElement(268, "p");
            builder.AddAttribute(269, "class", "car-name");
            builder.OpenElement(270, "b");
            builder.AddContent(271, loc["erpOrderNumber"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(272, " <br>");
            // When ERPOrderId is null or empty, a dash is shown in its place; Remarks has no such
            // fallback and shows nothing when empty.
            if (!string.IsNullOrEmpty(BookingModel.ERPOrderId))
            {
                builder.AddContent(273, BookingModel.ERPOrderId);
            }
            else
            {
                builder.AddMarkupContent(274, "<span>-</span>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(275, "\r\n                                                ");
            builder.OpenElement(276, "div");
            builder.AddAttribute(277, "class", "col-xl-6 col-lg-6 col-md-12 col-sm-6 col-12");
            builder.OpenElement(278, "div");
            builder.AddAttribute(279, "class", "car-details");
            builder.AddMarkupContent(280, "<span class=\"car-icon\"><i class=\"bx bx-message-square-detail font-18\"></i></span>\r\n                                                        ");
            builder.OpenElement(281, "p");
            builder.AddAttribute(282, "class", "car-name");
            builder.OpenElement(283, "b");
            builder.AddContent(284, loc["remark"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(285, " <br>\r\n                                                            ");
            builder.AddContent(286, BookingModel.Remarks);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // This sixth close ends the left column opened at sequence 41, so the tracking column
            // that follows sits beside it in row 39.
            builder.CloseElement();
            builder.AddMarkupContent(287, "\r\n\r\n                                    ");

            // Order tracking
            builder.OpenElement(288, "div");
            // Right column: a fixed link to the bookings list, followed by the order-tracking
            // checklist.
            builder.AddAttribute(289, "class", "col-xl-4 col-lg-5 col-md-5 mt-4 mt-sm-0");
            builder.OpenElement(290, "div");
            builder.AddAttribute(291, "class", "tracking-order p-3 pt-4 h-100 service-selected ");
            builder.OpenElement(292, "a");
            // A plain anchor with a fixed relative href; this component attaches no click handler
            // to it.
            builder.AddAttribute(293, "href", "/bookings");
            builder.AddAttribute(294, "class", "btn btn-default");
            builder.AddContent(295, loc["goToBookings"].Value);
            builder.AddContent(296, " ");
            builder.AddMarkupContent(297, "<span class=\"d-flex align-items-center\"><i class='bx bx-right-arrow-alt bx-sm'></i></span>");
            builder.CloseElement();
            builder.AddMarkupContent(298, "\r\n                                            ");
            builder.OpenElement(299, "div");
            builder.AddAttribute(300, "class", "mt-4");
            builder.OpenElement(301, "h5");
            builder.AddAttribute(302, "class", "border-bottom mb-3 pb-3");
            builder.AddContent(303, loc["trackYourOrder"].Value);
            builder.CloseElement();
            // One read-only row per status, in list order; each checkbox is disabled, so the list
            // only reports progress. IsSelected is nullable and GetValueOrDefault treats null as
            // false, which leaves the box unchecked. The two input variants use separate sequence
            // numbers, 309 and 310, so a status that changes between renders has its markup
            // replaced.
            foreach (BookingStatusModel status in bookingStatusModels)
            {
                builder.OpenElement(304, "div");
                builder.AddAttribute(305, "class", "form-check form-check-inline order-track");
                builder.OpenElement(306, "label");
                builder.AddAttribute(307, "class", "form-check-label align-content-center");
                builder.AddAttribute(308, "for", status.Id);
                if (status.IsSelected.GetValueOrDefault())
                {
                    builder.AddMarkupContent(309, "<input class=\"form-check-input mr-3\" type=\"checkbox\" disabled checked>");
                }
                else
                {
                    builder.AddMarkupContent(310, "<input class=\"form-check-input mr-3\" type=\"checkbox\" disabled>");
                }
                builder.AddContent(311, status.Status);
                builder.CloseElement();
                builder.CloseElement();
            }
            // Eleven closes end the remaining open elements from the inside out: the checklist
            // div, the tracking card, the right column, row 39, and the seven outer wrappers
            // opened at the start. The count must match exactly, or the render tree is unbalanced.
            builder.CloseElement();
            builder.CloseElement();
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
    }
}
