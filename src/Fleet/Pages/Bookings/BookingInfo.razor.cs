/*
 * Renders a booking's details as a Bootstrap-style card for a page routed with an optional booking
 * id and company id, reading every shown value from state held in BookingInfoBase. The render tree
 * is built by hand: a header with a localized title, then a body that shows a small loading
 * component while WCfirstCardLoading is true and a grid of labelled fields otherwise. The
 * overviewEdit flag decides, for mileage, ERP order number and remarks, whether the stored booking
 * values are printed as text or Telerik inputs are rendered that write into the base class's
 * CurrentMileage, ERPOrderNumber and Remarks.
 */
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using CoreLibrary;
using Telerik.Blazor.Components;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Components.Forms;
using System.IO;
using System.Linq.Expressions;
using Fleet.Environments;
using Fleet.Pages.FleetBookings;

namespace Fleet.Pages.Bookings
{
    /// <summary>
    /// Both segments carry the int? constraint, so the page matches with zero, one or two trailing
    /// integer segments, while a non-integer segment does not match this route.
    /// </summary>
    [Route("/Booking/BookingInfo/{BookingId:int?}/{CompanyId:int?}")]
    public class BookingInfo : BookingInfoBase
    {
        /// <summary>
        /// Labels come from three resource sets, this one, locCommon and localizer, so each key
        /// must exist in the set it is looked up in; the injected properties are filled in before
        /// the first render.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainAccount> locMainAccount { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<Fleet.Resources.Bookings.ResourceMainBookings> localizer { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// The integer passed to each builder call is a sequence number that Blazor's diffing uses
        /// to match frames between renders. Each must stay unique and fixed to its source position,
        /// and gaps such as 10, 23 and 33 are allowed. Every Open call needs a matching Close in
        /// the same order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow");

            // The header title sits in a full-width column, followed by an empty right-aligned
            // column added as raw markup. That markup is not encoded, unlike the localized strings
            // passed to AddContent.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header pb-3");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row align-items-center");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-sm-12");
            builder.AddContent(8, (string)localizer["bookingdetails"]);
            builder.CloseElement();
            builder.AddMarkupContent(9, "<div class=\"col-sm-6 text-right\"></div>");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card-body");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "row mb-3");

            // GetBookingByIdResponse is dereferenced only in the else branch, so it must be
            // non-null whenever WCfirstCardLoading is false. The spinner is rendered inside the
            // same row that would otherwise hold the fields.
            if (WCfirstCardLoading)
            {
                builder.OpenComponent<Fleet.Shared.SmallLoading>(15);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(18, "label");
                builder.AddContent(19, (string)locCommon["bookingno"]);
                builder.CloseElement();
                builder.AddMarkupContent(20, "<br>");
                builder.OpenElement(21, "p");
                builder.AddContent(22, GetBookingByIdResponse.BookingNo);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "col-xl-4 col-sm-6 mb-3");
                // The comparison is exact and case-sensitive; any other value, including null,
                // selects the ClientName label. Only the label changes, and CompanyName is shown
                // under either one.
                if (GetBookingByIdResponse.PricingModel == "Fixed")
                {
                    builder.OpenElement(26, "label");
                    builder.AddContent(27, (string)locCommon["customerName"]);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(28, "label");
                    builder.AddContent(29, (string)locMainAccount["ClientName"]);
                    builder.CloseElement();
                }
                builder.AddMarkupContent(30, "<br>");
                builder.OpenElement(31, "p");
                builder.AddContent(32, GetBookingByIdResponse.CompanyName);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(36, "label");
                builder.AddContent(37, (string)localizer["carDetail"]);
                builder.CloseElement();
                builder.AddMarkupContent(38, "<br>");
                // The separators are written whatever the parts contain. For example manufacturer
                // "A", model "B1" and fuel "Diesel" render as "A, B1 Diesel", while empty parts
                // still leave ", " and " " in place.
                builder.OpenElement(39, "p");
                builder.AddContent(40, GetBookingByIdResponse.VehichleManufactureName);
                builder.AddContent(41, ", ");
                builder.AddContent(42, GetBookingByIdResponse.VehicleModelNnumber);
                builder.AddContent(43, " ");
                builder.AddContent(44, GetBookingByIdResponse.VehicleFuelType);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(46, "div");
                builder.AddAttribute(47, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(48, "label");
                builder.AddContent(49, (string)locMainAccount["Manager"]);
                builder.CloseElement();
                builder.AddMarkupContent(50, "<br>");
                builder.OpenElement(51, "p");
                builder.AddContent(52, GetBookingByIdResponse.ManagerName);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(55, "label");
                builder.AddContent(56, (string)locMainAccount["employeename"]);
                builder.CloseElement();
                builder.AddMarkupContent(57, "<br>");
                builder.OpenElement(58, "p");
                builder.AddContent(59, GetBookingByIdResponse.EmployeeName);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(60, "div");
                builder.AddAttribute(61, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(62, "label");
                builder.AddContent(63, (string)localizer["carnumber"]);
                builder.CloseElement();
                builder.AddMarkupContent(64, "<br>");
                builder.OpenElement(65, "p");
                builder.AddContent(66, GetBookingByIdResponse.LicensePlateNumber);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(67, "div");
                builder.AddAttribute(68, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(69, "label");
                builder.AddContent(70, (string)localizer["mileage"]);
                builder.AddContent(71, " / ");
                builder.AddContent(72, (string)localizer["vehicleage"]);
                builder.CloseElement();
                builder.AddMarkupContent(73, "<br>");
                // With overviewEdit true, mileage and age are printed as concatenated text rather
                // than a computed number. For example mileage 42000, year part 3 and month part 5
                // give "42000 / 3.5", and month part 11 gives "3.11", not a decimal fraction of a
                // year.
                if (overviewEdit)
                {
                    builder.OpenElement(74, "p");
                    builder.AddContent(75, GetBookingByIdResponse.MileageSelectedForBooking);
                    builder.AddContent(76, " / ");
                    builder.AddContent(77, GetBookingByIdResponse.VehicleAgeYearPartWhileBooking);
                    builder.AddContent(78, ".");
                    builder.AddContent(79, GetBookingByIdResponse.VehicleAgeMonthPartWhileBooking);
                    builder.CloseElement();
                }
                else
                {
                    // In the input branch only the mileage is editable and the vehicle age is not
                    // shown. The ValueChanged callback is bound to this component, so after
                    // RecordMileageChangeHandler runs the component re-renders with the new
                    // CurrentMileage.
                    builder.OpenComponent<TelerikTextBox>(80);
                    builder.AddAttribute(81, "Value", CurrentMileage);
                    // ValueExpression hands the component an expression naming the bound member,
                    // the same information two-way binding supplies, alongside the Value and
                    // ValueChanged pair.
                    builder.AddAttribute(82, "ValueExpression", (Expression<Func<string>>)(() => CurrentMileage));
                    builder.AddAttribute(83, "ValueChanged", EventCallback.Factory.Create<string>(this, new Action<string>(RecordMileageChangeHandler)));
                    builder.CloseComponent();
                }
                builder.CloseElement();

                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "class", "col-xl-4 col-lg-6 col-sm-6 mb-3");
                builder.OpenElement(87, "label");
                builder.AddContent(88, (string)localizer["erpOrderNumber"]);
                builder.CloseElement();
                builder.AddMarkupContent(89, "<br>");
                builder.OpenElement(90, "p");
                // In both branches the content goes inside the paragraph element, so the text box
                // is nested in the <p> rather than replacing it.
                if (overviewEdit)
                {
                    builder.AddContent(91, GetBookingByIdResponse.ERPOrderId);
                }
                else
                {
                    builder.OpenComponent<TelerikTextBox>(92);
                    builder.AddAttribute(93, "Placeholder", (string)localizer["erpOrderNumber"]);
                    builder.AddAttribute(94, "Value", ERPOrderNumber);
                    // Unlike mileage, the new value is assigned directly to ERPOrderNumber with no
                    // handler. The placeholder reuses the same localized key as the label above.
                    builder.AddAttribute(95, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ERPOrderNumber = value; }));
                    builder.AddAttribute(96, "ValueExpression", (Expression<Func<string>>)(() => ERPOrderNumber));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(98, "div");
                builder.AddAttribute(99, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(100, "label");
                builder.AddContent(101, (string)localizer["modifiedByName"]);
                builder.CloseElement();
                builder.AddMarkupContent(102, "<br>");
                builder.OpenElement(103, "p");
                builder.AddContent(104, GetBookingByIdResponse.ModifiedByName);
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(106, "div");
                builder.AddAttribute(107, "class", "col-xl-4 col-sm-6 mb-3");
                builder.OpenElement(108, "label");
                builder.AddContent(109, (string)localizer["ModifiedOn"]);
                builder.CloseElement();
                builder.AddMarkupContent(110, "<br>");
                builder.OpenElement(111, "p");
                // Unlike the neighbouring fields, the modified date is read from the base class's
                // ModifiedDate rather than from GetBookingByIdResponse, and it is shown as
                // supplied.
                builder.AddContent(112, ModifiedDate);
                builder.CloseElement();
                builder.CloseElement();

                // The remarks take a full-width column at every breakpoint, so they always start a
                // new line below the grid of third- and half-width fields.
                builder.OpenElement(114, "div");
                builder.AddAttribute(115, "class", "col-xl-12 col-lg-12");
                builder.OpenElement(116, "label");
                builder.AddContent(117, (string)localizer["additionalInformation"]);
                builder.CloseElement();
                builder.AddMarkupContent(118, "<br>");
                builder.OpenElement(119, "p");
                if (overviewEdit)
                {
                    builder.AddContent(120, GetBookingByIdResponse.Remarks);
                }
                else
                {
                    // Remarks uses a multi-line text area, assigning each change straight to
                    // Remarks. As with the other inputs, the edited value stays in the base
                    // class's field and is not copied into GetBookingByIdResponse here.
                    builder.OpenComponent<TelerikTextArea>(121);
                    builder.AddAttribute(122, "Placeholder", (string)localizer["additionalInformation"]);
                    builder.AddAttribute(123, "Value", Remarks);
                    builder.AddAttribute(124, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { Remarks = value; }));
                    builder.AddAttribute(125, "ValueExpression", (Expression<Func<string>>)(() => Remarks));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.CloseElement();
            }

            // These three closes end, in order, the "row mb-3" div, the card-body div and the
            // outer card div. They run in both the loading and the loaded case, so each branch
            // above must leave exactly these three elements open.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
