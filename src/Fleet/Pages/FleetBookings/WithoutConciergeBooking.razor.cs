/*
 * Renders a booking-creation page in hand-written render-tree code. All of its state and event
 * handlers live in the base class: loader flags, the vehicle and booking responses, the booking
 * model being filled in, and the per-step display strings. The page stacks six step cards
 * (vehicle, services, remarks, users, garage, order number) in a left column and puts a cart
 * summary beside them. Each step card has an editing body and a summary footer whose CSS display
 * values come from base fields, so the base handlers wired to the confirm and change buttons
 * decide which half is visible. Every helper opens its own region, so its inner sequence numbers
 * start again at zero.
 */
#pragma warning disable 1591

namespace Fleet.Pages.FleetBookings
{
    using System;
    using System.Linq.Expressions;
    using Application.Models;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.WebUtilities;
    using Microsoft.Extensions.Localization;
    using Microsoft.JSInterop;
    using CoreLibrary.Extensions;
    using Shared;
    using Fleet.Environments;
    using Fleet.Helper;
    using Fleet.Resources.Bookings;
    using Fleet.Resources.Common;
    using System.Linq;
    using Telerik.Blazor;
    using Telerik.Blazor.Components;

    /// <summary>
    /// Requires an authenticated user before the page at this route is rendered.
    /// </summary>
    [Authorize]
    [Route("/without-concierge-booking")]
    public class WithoutConciergeBooking : WithoutConciergeBookingBase
    {
        /// <summary>
        /// Supplies the shared strings such as the edit tooltip, the selected-garage label and the
        /// discount note, while localizer supplies the booking-specific texts.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceCommon> localCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        /// <summary>
        /// Provides the blob storage base URL, which is joined with fixed paths to build the
        /// vehicle image, the cart image and the fallback garage image addresses.
        /// </summary>
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Builds the whole page on each render. The tooltip is emitted before the loader check, so
        /// it exists in both branches. It attaches to every element with the id hover-tooltip,
        /// which is the id the edit buttons in the user cards use.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            // While the base sets Loader, only the full-page spinner is shown and the method
            // returns early, so none of the cards or the cart read VehicleDeatail or the other
            // models during that time.
            if (Loader)
            {
                builder.OpenComponent<Loading>(4);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row mb-5 pb-5 mt-2");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-xl-8 col-lg-7 pb-4 pb-md-2 bkng-create");
            // Cards are rendered in this fixed order, each in its own region keyed by the sequence
            // passed here. Changing or reusing one of these numbers would make the diff treat
            // cards as different content between renders.
            RenderVehicleCard(builder, 9);
            RenderServicesCard(builder, 10);
            RenderRemarksCard(builder, 11);
            RenderUsersCard(builder, 12);
            RenderGarageCard(builder, 13);
            RenderOrderNumberCard(builder, 14);
            builder.CloseElement();
            // The cart is placed after the left column closes but still inside the outer row, so
            // it sits beside the cards as the second column.
            RenderCart(builder, 15);
            builder.CloseElement();
        }

        /// <summary>
        /// Shows the chosen vehicle from VehicleDeatail, with a button that hands control to the
        /// base's changeVehicle handler. Null-conditional access here means a missing vehicle
        /// renders empty text instead of throwing.
        /// </summary>
        private void RenderVehicleCard(RenderTreeBuilder builder, int sequence)
        {
            // The region makes this card's inner sequences, 0 to 36, independent of the numbers
            // used in BuildRenderTree.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card");
            RenderCardHeader(builder, 2, "card-header d-sm-flex justify-content-between align-items-center", localizer["selectvehicle"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-footer");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-lg-9 col-md-8 col-sm-9 col-12");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-sm-3 col-4 text-center pb-4 pb-sm-0");
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "text-green pt-3 pb-3");
            builder.OpenElement(15, "img");
            builder.AddAttribute(16, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/talbetix-booking-car.png");
            builder.AddAttribute(17, "class", "img-fluid");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-sm-9 col-8");
            builder.OpenElement(20, "h5");
            builder.AddAttribute(21, "class", "d-flex");
            // Make and model are always followed by their commas, even when either value is empty.
            builder.AddContent(22, VehicleDeatail?.Make);
            builder.AddContent(23, ", ");
            builder.AddContent(24, VehicleDeatail?.Model);
            builder.AddContent(25, ",");
            // The variant is appended only when it has non-whitespace content. For a variant of "
            // " the heading ends with the bare comma after the model, as in "Make, Model,".
            if (!string.IsNullOrEmpty(VehicleDeatail?.VariantName?.Trim()))
            {
                builder.AddContent(26, VehicleDeatail?.VariantName);
            }
            builder.CloseElement();
            RenderIconText(builder, 27, "bx bxs-ev-station", VehicleDeatail?.FuelType);
            RenderIconText(builder, 28, "bx bxs-barcode", VehicleDeatail?.LicensePlateNumber);
            // The " km" suffix is added even when EnteredMileage is null, so a missing value shows
            // just the icon and "km".
            RenderIconText(builder, 29, "ri-dashboard-2-fill", VehicleDeatail?.EnteredMileage, " km");
            builder.OpenElement(30, "span");
            builder.AddAttribute(31, "class", "booking-icon");
            builder.AddMarkupContent(32, "<i class=\"ri-admin-fill text-green mr-2\"></i> ");
            builder.AddContent(33, VehicleDeatail?.ManagerName);
            builder.AddContent(34, " - ");
            builder.AddContent(35, VehicleDeatail?.ManagerEmail);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // The change button calls changeVehicle through an EventCallback bound to this
            // component, so the component re-renders after the handler finishes.
            RenderButton(builder, 36, "col-lg-3 col-md-4 col-sm-3 col-12 text-right mt-2 mt-sm-0", "btn btn-change",
                EventCallback.Factory.Create<MouseEventArgs>(this, changeVehicle), localizer["change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the services step. The body lists the company's services with checkboxes, and
        /// the footer summarizes the services already on the booking as returned in
        /// GetBookingByIdResponse. Because the two halves read different sources, the footer
        /// reflects new selections only after the base has reloaded that response.
        /// </summary>
        private void RenderServicesCard(RenderTreeBuilder builder, int sequence)
        {
            // Prices are hidden for demo companies, and a null IsDemoCompany counts as false, so
            // prices are shown. VehicleDeatail must be set here because it is read without a
            // null-conditional.
            bool showPrices = !VehicleDeatail.IsDemoCompany.GetValueOrDefault();

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mt-2");
            RenderCardHeader(builder, 2, "card-header", localizer["selectservices"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body relative min-height-card");
            // displayTwo holds a CSS display value, so the body is shown or hidden without being
            // removed from the render tree. The matching footer below uses changeTwo.
            builder.AddAttribute(5, "style", "display:" + displayTwo);
            // LoaderSecond replaces the whole list with a small spinner while the base loads
            // services, and this also hides the confirm button.
            if (LoaderSecond)
            {
                builder.OpenComponent<SmallLoading>(6);
                builder.CloseComponent();
            }
            else
            {
                // The body heading uses two half-width columns, while the footer heading below
                // uses nine and three columns. Both hide the price heading for demo companies.
                RenderServicesHeading(builder, 7, "col-6 mb-3", "col-6 mb-3 text-right", showPrices);
                builder.OpenElement(8, "div");
                builder.AddAttribute(9, "class", "row fixed-height pr-sm-2");
                // Each item in getCompanyServiceAndPriceModels gets one row, and every row reuses
                // sequences 10 to 18. Inside a loop the diff matches repeated frames by position,
                // so reordering the list re-renders rows rather than moving them.
                foreach (var item in getCompanyServiceAndPriceModels)
                {
                    builder.OpenElement(10, "div");
                    builder.AddAttribute(11, "class", "col-xl-8 col-lg-9 col-9 mb-3");
                    RenderServiceCheckBox(builder, 12, item);
                    builder.CloseElement();
                    builder.OpenElement(13, "div");
                    builder.AddAttribute(14, "class", "col-xl-4 col-lg-3 col-3 mb-3 text-right");
                    if (showPrices)
                    {
                        builder.OpenElement(15, "label");
                        builder.AddAttribute(16, "class", "fw-normal");
                        builder.AddMarkupContent(17, " €");
                        // A null price is shown as 0, so an item without a price reads " €0"
                        // instead of being left blank.
                        builder.AddContent(18, item.Price.GetValueOrDefault());
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                // Confirm calls SetService(true); what the argument selects is decided in the base
                // handler.
                RenderButton(builder, 19, "col-lg-12 text-right", "btn btn-green",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => SetService(true)), localizer["confirmservice"]);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "card-footer");
            builder.AddAttribute(22, "style", "display:" + changeTwo);
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "row ");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "col-lg-10 col-md-10 col-sm-10 mb-3");
            RenderServicesHeading(builder, 27, "col-9 mb-3", "col-3 mb-3", showPrices);
            // The footer list is skipped entirely when the response or its price matrix is null,
            // which leaves only the heading.
            if (GetBookingByIdResponse?.ServicePriceMatrixDetails != null)
            {
                foreach (var service in GetBookingByIdResponse.ServicePriceMatrixDetails)
                {
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "row mb-2");
                    builder.OpenElement(30, "div");
                    builder.AddAttribute(31, "class", "col-9");
                    builder.AddContent(32, service.ServiceName);
                    builder.CloseElement();
                    if (showPrices)
                    {
                        builder.OpenElement(33, "div");
                        builder.AddAttribute(34, "class", "col-3");
                        builder.AddMarkupContent(35, "€");
                        // Formats the price with two decimals in the current culture, so a price
                        // of 49.5 shows as €49.50. A null price leaves only the euro sign.
                        builder.AddContent(36, service.Price?.ToString("0.00"));
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
            }
            // The UVV notice appears only when the flag is exactly true; null or false hides it.
            if (GetBookingByIdResponse?.IsUvvAddedAutomatically == true)
            {
                builder.OpenElement(37, "div");
                builder.AddAttribute(38, "class", "bg-light-blue");
                builder.OpenElement(39, "div");
                builder.AddAttribute(40, "class", "row align-items-center");
                builder.OpenElement(41, "div");
                builder.AddAttribute(42, "class", "col-sm-12 p-2 ps-4 d-flex");
                builder.AddMarkupContent(43, "<i class='bx bxs-badge-check text-green bx-sm'></i>");
                builder.OpenElement(44, "span");
                builder.AddAttribute(45, "class", "ps-2");
                builder.AddContent(46, localizer["UVVDiscountMessage"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            // The change button lets the base reopen the services body through changeServices.
            RenderButton(builder, 47, "col-lg-2 col-md-2 col-sm-2 text-right", "btn btn-change",
                EventCallback.Factory.Create<MouseEventArgs>(this, changeServices), localizer["change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Remarks step: a text area bound two-way to createBookingModel.Remarks, a confirm button
        /// that calls SetRemark, and a footer summary toggled by changeThree with a change button.
        /// </summary>
        private void RenderRemarksCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mt-2");
            RenderCardHeader(builder, 2, "card-header", localizer["additionalInformation"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body");
            builder.AddAttribute(5, "style", "display:" + displayThree);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xl-9 col-sm-8");
            builder.OpenElement(10, "label");
            builder.AddAttribute(11, "class", "d-block mt-2");
            builder.AddContent(12, localizer["workshopAdditionalInformation"]);
            builder.CloseElement();
            builder.OpenComponent<TelerikTextArea>(13);
            builder.AddAttribute(14, "Value", createBookingModel.Remarks);
            // ValueChanged writes straight into the model, so typed text stays in
            // createBookingModel even if the user never presses confirm. ValueExpression gives the
            // component the bound field for validation.
            builder.AddAttribute(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createBookingModel.Remarks = value));
            builder.AddAttribute(16, "ValueExpression", (Expression<Func<string>>)(() => createBookingModel.Remarks));
            builder.CloseComponent();
            builder.CloseElement();
            RenderButton(builder, 17, "col-xl-3 col-sm-4 text-right mt-sm-4 pt-3", "btn btn-green",
                EventCallback.Factory.Create<MouseEventArgs>(this, SetRemark), localizer["confirm"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "card-footer");
            builder.AddAttribute(20, "style", "display:" + changeThree);
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row");
            // An empty or null remark appears as a dash in the summary, via RenderSummaryValue.
            RenderSummaryValue(builder, 23, "col-xl-10 col-md-10 col-12 mb-3", localizer["workshopAdditionalInformation"], createBookingModel.Remarks);
            RenderButton(builder, 24, "col-xl-2 col-md-2 col-12 text-right", "btn btn-change",
                EventCallback.Factory.Create<MouseEventArgs>(this, changeRemarks), localizer["change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Users step. The body picks one of three states, checked in this order: a spinner while
        /// LoaderForth is set, the list of all users when DisplayAllUser is set, and otherwise the
        /// AssingCollectionDeliveryUsers editor for a single user.
        /// </summary>
        private void RenderUsersCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mt-2");
            RenderCardHeader(builder, 2, "card-header", localizer["NCuserCollectionDelivery"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body relative min-height-card");
            builder.AddAttribute(5, "style", "display:" + displayFour);
            if (LoaderForth)
            {
                builder.OpenComponent<SmallLoading>(6);
                builder.CloseComponent();
            }
            else if (DisplayAllUser)
            {
                RenderAllUsers(builder, 7);
            }
            else
            {
                // The editor receives the user being edited in bookingAuthorizedUserModel, the
                // booking id converted with ToString, and the employee and manager user ids from
                // the booking response. IsNWC is always passed as true on this page, and closing
                // the editor calls CancelUpdate in the base.
                builder.OpenComponent<AssingCollectionDeliveryUsers>(8);
                builder.AddAttribute(9, "IsReplacementMobilityServiceSelected", IsReplacementMobilityServiceSelected);
                builder.AddAttribute(10, "User", bookingAuthorizedUserModel);
                builder.AddAttribute(11, "IsManagerOwnedCar", GetBookingByIdResponse?.IsManagerOwnedCar);
                builder.AddAttribute(12, "BookingId", BookingId.ToString());
                builder.AddAttribute(13, "CloseAuthorizedUser", EventCallback.Factory.Create(this, CancelUpdate));
                builder.AddAttribute(14, "EmployeeAspnetUserId", GetBookingByIdResponse?.AspnetUserId);
                builder.AddAttribute(15, "ManagerAspnetUserId", GetBookingByIdResponse?.ManagerAspnetUserId);
                builder.AddAttribute(16, "IsNWC", true);
                builder.CloseComponent();
            }
            builder.CloseElement();

            builder.OpenElement(17, "div");
            builder.AddAttribute(18, "class", "card-footer");
            builder.AddAttribute(19, "style", "display:" + changeFour);
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "row");
            // The footer lists pickup users first, then delivery users. A user flagged for both
            // appears once in each list, and a user with neither flag is not shown. Null flags
            // count as false.
            foreach (var user in bookingAuthorizedUserModels.Where(u => u.PickUp.GetValueOrDefault()))
            {
                // Every user in these loops shares one sequence number, 22 for pickup and 23 for
                // delivery. The region opened by RenderCollectionDeliveryUser keeps each user's
                // inner numbers local.
                RenderCollectionDeliveryUser(builder, 22, user, "col-xl-5 col-lg-4 col-md-4 col-6 mb-3", localizer["NCPickupvehiclefrom"]);
            }
            foreach (var user in bookingAuthorizedUserModels.Where(u => u.Delivery.GetValueOrDefault()))
            {
                RenderCollectionDeliveryUser(builder, 23, user, "col-xl-5 col-lg-5 col-md-5 col-6 mb-3", localizer["NCDelivervehicleto"]);
            }
            RenderButton(builder, 24, "col-xl-2 col-lg-2 col-md-2 col-12 text-right", "btn btn-change",
                EventCallback.Factory.Create<MouseEventArgs>(this, changeUser), localizer["change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Lists the users in bookingAuthorizedUserModels grouped by role. Assigned users (employee
        /// or manager type) come first, each with its own label, followed by authorized and guest
        /// authorized users under one heading. Users whose type matches neither check are not
        /// listed here. The confirm button at the end calls SetPickupDeliveryUser.
        /// </summary>
        private void RenderAllUsers(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            foreach (var user in bookingAuthorizedUserModels.Where(IsAssignedUser))
            {
                builder.OpenElement(0, "label");
                builder.AddContent(1, localizer["assignedUser"]);
                builder.CloseElement();
                RenderUserCard(builder, 2, user, " p-3 shadow mb-3",
                    "col-xxl-10 col-xl-10 col-sm-9  d-flex justify-content-center flex-column",
                    " d-inline-flex", "col-xxl-2 col-xl-2 col-sm-3 text-right");
            }

            // Computed once and used twice. When authorized users exist, their heading comes with
            // a small add link at the top. When none exist, a larger add prompt is drawn near the
            // bottom instead. Both links call AddAuthorizedUser, and exactly one of them is shown.
            bool hasAuthorizedUsers = bookingAuthorizedUserModels.Any(IsAuthorizedUser);
            if (hasAuthorizedUsers)
            {
                builder.OpenElement(3, "div");
                builder.AddAttribute(4, "class", "row");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "col-sm-5");
                builder.OpenElement(7, "h5");
                builder.AddAttribute(8, "class", "mb-3");
                builder.AddContent(9, localizer["Authorizeduser"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(10, "div");
                builder.AddAttribute(11, "class", "col-sm-7 text-sm-right");
                builder.OpenElement(12, "a");
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAuthorizedUser));
                builder.AddAttribute(14, "class", "blue-color border-0 bg-white cursor-pointer");
                builder.OpenElement(15, "span");
                builder.AddAttribute(16, "class", "blue-color");
                builder.AddContent(17, localizer["someoneDetails"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }

            // Authorized and guest authorized users are drawn after the heading block, and all of
            // them share sequence 18 across iterations.
            foreach (var user in bookingAuthorizedUserModels.Where(IsAuthorizedUser))
            {
                RenderUserCard(builder, 18, user, "p-3 shadow mb-3",
                    "col-xxl-10 col-xl-9 col-sm-9 d-flex justify-content-center flex-column",
                    "d-inline-flex", "col-xxl-2 col-xl-3 col-sm-3 text-right mt-3 mt-sm-0");
            }

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "row mt-3");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "col-12");
            if (!hasAuthorizedUsers)
            {
                builder.OpenElement(23, "h5");
                builder.AddAttribute(24, "class", "mb-3");
                builder.AddContent(25, localizer["Authorizeduser"]);
                builder.CloseElement();
                builder.OpenElement(26, "div");
                builder.AddAttribute(27, "class", "add-authorized-user");
                builder.OpenElement(28, "a");
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddAuthorizedUser));
                builder.AddAttribute(30, "class", "border-0 bg-white cursor-pointer");
                builder.AddMarkupContent(31, "<i class='bx bx-user-plus bx-md'></i> ");
                builder.OpenElement(32, "span");
                builder.AddAttribute(33, "class", "d-block");
                builder.AddContent(34, localizer["addAuthUser"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            // The confirm button sits outside the column div but inside the row, and it is shown
            // whether or not any authorized users exist.
            RenderButton(builder, 35, "col-12 text-right", "btn btn-green",
                EventCallback.Factory.Create<MouseEventArgs>(this, SetPickupDeliveryUser), localizer["confirmUser"]);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Draws one user as a card: name, email and mobile separated by bars, then pickup and
        /// delivery flags, then an edit button that passes this user to UpdateAuthorizedUser. The
        /// class arguments let the assigned list and the authorized list use slightly different
        /// column widths.
        /// </summary>
        private void RenderUserCard(RenderTreeBuilder builder, int sequence, BookingAuthorizedUserModel user,
            string cardClass, string detailsClass, string pickupClass, string actionsClass)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cardClass);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", detailsClass);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xxl-8");
            builder.OpenElement(10, "span");
            // Each text value passes through StringExtention.NullOrEmptyReturnDash before it is
            // displayed.
            builder.AddContent(11, StringExtention.NullOrEmptyReturnDash(user.UserName));
            builder.CloseElement();
            builder.AddContent(12, " | ");
            builder.OpenElement(13, "span");
            builder.AddContent(14, StringExtention.NullOrEmptyReturnDash(user.Email));
            builder.CloseElement();
            builder.AddContent(15, " | ");
            builder.OpenElement(16, "span");
            // A "+" is always written before the mobile value, including when the helper returns
            // its placeholder instead.
            builder.AddContent(17, "+");
            builder.AddContent(18, StringExtention.NullOrEmptyReturnDash(user.Mobile));
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "col-xxl-4 pr-0");
            // The pickup flag uses the class from the caller, while the delivery flag always uses
            // a fixed left-padded inline class.
            RenderServiceFlag(builder, 21, pickupClass, user.PickUp.GetValueOrDefault(), localizer["pickup"]);
            RenderServiceFlag(builder, 22, "pl-3 d-inline-flex", user.Delivery.GetValueOrDefault(), localizer["delivery"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", actionsClass);
            builder.OpenElement(25, "button");
            // The lambda captures this call's user parameter, so each button edits its own entry.
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateAuthorizedUser(user)));
            builder.AddAttribute(27, "class", "btn fill-icon fill-green-icon");
            // Every edit button uses this id, so the tooltip set up in BuildRenderTree shows the
            // localized title on hover.
            builder.AddAttribute(28, "id", "hover-tooltip");
            // The localized value is cast to string because the title attribute needs plain text
            // rather than the LocalizedString object.
            builder.AddAttribute(29, "title", (string)localCommon["edit"]);
            builder.AddMarkupContent(30, "<i class=\"bx bxs-pencil\"></i>");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one contact column in the users summary footer, showing name, email and mobile,
        /// followed by a role note.
        /// </summary>
        private void RenderCollectionDeliveryUser(RenderTreeBuilder builder, int sequence, BookingAuthorizedUserModel user, string columnClass, string title)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenElement(2, "label");
            builder.AddContent(3, title);
            builder.CloseElement();
            builder.OpenElement(4, "p");
            builder.OpenElement(5, "span");
            builder.AddAttribute(6, "class", "d-flex align-items-center");
            builder.AddMarkupContent(7, "<i class='bx bxs-user pr-1 text-green'></i>");
            builder.AddContent(8, StringExtention.NullOrEmptyReturnDash(user.UserName));
            builder.CloseElement();
            builder.OpenElement(9, "span");
            builder.AddAttribute(10, "class", "d-flex align-items-baseline text-break");
            builder.AddMarkupContent(11, "<i class='bx bxs-envelope pr-1 text-green'></i>");
            builder.AddContent(12, StringExtention.NullOrEmptyReturnDash(user.Email));
            builder.CloseElement();
            builder.OpenElement(13, "span");
            builder.AddAttribute(14, "class", "d-flex align-items-center");
            builder.AddMarkupContent(15, "<i class='bx bxs-phone pr-1 text-green'></i>+");
            builder.AddContent(16, StringExtention.NullOrEmptyReturnDash(user.Mobile));
            builder.CloseElement();
            // Any type other than employee or manager falls into the else branch and gets the
            // authorized-user note, including types that neither role check recognizes.
            if (IsAssignedUser(user))
            {
                builder.OpenElement(17, "span");
                builder.AddContent(18, localizer["Assigneduserondelivery"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(19, "span");
                builder.AddContent(20, "(");
                builder.AddContent(21, localizer["Authorizeduser"]);
                builder.AddContent(22, ")");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Garage step. The user picks an appointment date, asks for available garages with the
        /// check button, chooses one from the list and confirms with setGarage. The footer then
        /// shows the date and the garage held in garageListModel.
        /// </summary>
        private void RenderGarageCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mt-2");
            RenderCardHeader(builder, 2, "card-header", localizer["selectGarage"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body relative min-height-card");
            builder.AddAttribute(5, "style", "display:" + displayFive);
            if (LoaderFifth)
            {
                builder.OpenComponent<SmallLoading>(6);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", "row");
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "col-xl-8 col-sm-9");
                builder.OpenElement(11, "label");
                builder.AddAttribute(12, "class", "d-block mt-2");
                builder.AddContent(13, localizer["bringYourCar"]);
                builder.CloseElement();
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "row");
                builder.OpenElement(16, "div");
                builder.AddAttribute(17, "class", "col-6");
                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "input-group mb-3");
                // The date picker is not bound by direct assignment. Its ValueChanged forwards the
                // picked date to GetAppointmentDate, so the base decides how AppointmentDate
                // changes. Max and DisabledDates also come from the base.
                builder.OpenComponent<TelerikDatePicker<DateTime?>>(20);
                builder.AddAttribute(21, "Class", "form-control");
                builder.AddAttribute(22, "Format", "dd-MM-yyyy");
                builder.AddAttribute(23, "Value", AppointmentDate);
                builder.AddAttribute(24, "ValueExpression", (Expression<Func<DateTime?>>)(() => AppointmentDate));
                builder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, selectedDate => GetAppointmentDate(selectedDate)));
                // Min is recomputed from the local clock on every render as one day before now.
                builder.AddAttribute(26, "Min", DateTime.Now.AddDays(-1));
                builder.AddAttribute(27, "DisabledDates", DisabledDates);
                builder.AddAttribute(28, "Max", maxDate);
                builder.CloseComponent();
                builder.CloseElement();
                builder.CloseElement();
                // GetAllGarage is not run when the date changes; the list is refreshed only when
                // this button is pressed.
                RenderButton(builder, 29, "col-6 pl-0 pl-sm-2", "btn border-btn-default pl-2 pr-2",
                    EventCallback.Factory.Create<MouseEventArgs>(this, GetAllGarage), localizer["checkGarage"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "mt-2");
                builder.OpenElement(32, "h5");
                builder.AddContent(33, localizer["availableGarage"]);
                builder.AddContent(34, " (");
                // TotalGarage is written as is inside the brackets, so a count of 4 shows as
                // "(4)".
                builder.AddContent(35, TotalGarage);
                builder.AddContent(36, ")");
                builder.CloseElement();
                builder.CloseElement();

                // When garageIsAvailable is false, the noRecords text replaces both the list and
                // the confirm button, so no garage can be confirmed.
                if (garageIsAvailable)
                {
                    builder.OpenElement(37, "div");
                    builder.AddAttribute(38, "class", "table-bookservice");
                    // The list container is emitted even when the list is null, so a true
                    // garageIsAvailable with no models shows an empty list plus the confirm
                    // button.
                    if (garageListModels != null)
                    {
                        foreach (var garage in garageListModels)
                        {
                            RenderGarage(builder, 39, garage);
                        }
                    }
                    builder.CloseElement();
                    builder.OpenElement(40, "div");
                    builder.AddAttribute(41, "class", "card-footer pt-3 pb-3 border-0");
                    builder.OpenElement(42, "div");
                    builder.AddAttribute(43, "class", "row");
                    RenderButton(builder, 44, "col-xl-12 col-md-12 text-right", "btn btn-green",
                        EventCallback.Factory.Create<MouseEventArgs>(this, setGarage), localizer["confirm"]);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(45, "span");
                    builder.AddContent(46, noRecords);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();

            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "card-footer");
            builder.AddAttribute(49, "style", "display:" + changeFive);
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "row");
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-xl-10 col-lg-4 col-md-4 col-6 mb-3");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "row");
            builder.OpenElement(56, "p");
            builder.AddAttribute(57, "class", "col-lg-4 d-block mt-2 mb-2");
            builder.OpenElement(58, "label");
            builder.AddAttribute(59, "class", "d-block");
            builder.AddContent(60, localizer["appointmentDate"]);
            builder.CloseElement();
            // The appointment date is shown through
            // ConvertToDatetime.ConvertUtcToLocalDateInLongString. This call runs on every render
            // because the footer stays in the tree even while hidden.
            builder.AddContent(61, ConvertToDatetime.ConvertUtcToLocalDateInLongString(AppointmentDate));
            builder.CloseElement();
            builder.OpenElement(62, "p");
            builder.AddAttribute(63, "class", "col-lg-8  d-block mt-2 mb-2");
            builder.OpenElement(64, "label");
            builder.AddAttribute(65, "class", "d-block");
            builder.AddContent(66, localCommon["selectedGarage"]);
            builder.CloseElement();
            // The footer is always rendered and only hidden through changeFive, so garageListModel
            // must be non-null whenever the page renders past the loader.
            builder.AddContent(67, garageListModel.CompanyName);
            builder.AddMarkupContent(68, " <br>");
            builder.AddContent(69, garageListModel.PostalCode);
            builder.AddContent(70, " ");
            builder.AddContent(71, garageListModel.Address);
            builder.AddContent(72, ", ");
            builder.AddContent(73, garageListModel.City);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            RenderButton(builder, 74, "col-xl-2 col-lg-4 col-md-4 col-12 text-right", "btn btn-change",
                EventCallback.Factory.Create<MouseEventArgs>(this, changeGarage), localizer["change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one garage entry with its logo, name, address, city and distance, then a select
        /// button.
        /// </summary>
        private void RenderGarage(RenderTreeBuilder builder, int sequence, GarageListModel garage)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "border p-3 mt-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row ");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "col-xl-9 col-lg-8 col-md-8 col-sm-9 col-12");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm-3 col-4 text-center pb-4 pb-sm-0");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "shadow text-green pt-3 pb-3");
            builder.OpenElement(12, "img");
            builder.AddAttribute(13, "class", "img-fluid");
            // Falls back to a stock image from blob storage when the garage has no logo URL (null
            // or empty).
            builder.AddAttribute(14, "src", string.IsNullOrEmpty(garage.LogoUrl)
                ? ProductEnvironment.AzureBlobStorageBaseUrl + "/iemployee/Accidental-damage/no-image.svg"
                : garage.LogoUrl);
            builder.AddAttribute(15, "alt", "car image");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "col-sm-9 col-8");
            builder.OpenElement(18, "h5");
            builder.AddAttribute(19, "class", "font-16");
            builder.OpenElement(20, "span");
            builder.AddContent(21, garage.CompanyName);
            builder.CloseElement();
            builder.CloseElement();
            RenderIconText(builder, 22, "bx bxs-barcode", garage.Address);
            RenderIconText(builder, 23, "bx bx-briefcase", garage.City);
            // Distance is shown with two decimals followed by " km", so 3.456 becomes "3.46 km". A
            // null distance still shows the suffix.
            RenderIconText(builder, 24, "bx bxs-barcode", garage.Distance?.ToString("0.00"), " km");
            builder.CloseElement();
            builder.CloseElement();

            // A garage's own services and their prices are listed only for demo companies. This is
            // the opposite of the services card, which hides prices for demo companies. Here
            // prices are always shown, because showPrice is passed as true.
            if (VehicleDeatail.IsDemoCompany.GetValueOrDefault())
            {
                RenderServicesHeading(builder, 25, "col-9 mb-3", "col-3 mb-3", true);
                if (garage.GarageServices != null)
                {
                    foreach (var service in garage.GarageServices)
                    {
                        builder.OpenElement(26, "div");
                        builder.AddAttribute(27, "class", "row mb-2");
                        builder.OpenElement(28, "div");
                        builder.AddAttribute(29, "class", "col-9");
                        // These checkboxes go through the same ChangeSelection path as the company
                        // services list, using the garage's own service models.
                        RenderServiceCheckBox(builder, 30, service);
                        builder.CloseElement();
                        builder.OpenElement(31, "div");
                        builder.AddAttribute(32, "class", "col-3");
                        builder.AddMarkupContent(33, "€");
                        builder.AddContent(34, service.Price?.ToString("0.00"));
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                }
            }
            builder.CloseElement();

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "col-xl-3 col-lg-4 col-md-4 col-sm-3 col-12 text-right mt-2 mt-sm-0");
            builder.OpenElement(37, "button");
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => selectedGarage(garage)));
            // The button's extra class and its caption come from the garage model, so the base
            // marks the chosen garage by setting SelectedGarage and SelectionText. Clicking the
            // button passes this garage to selectedGarage.
            builder.AddAttribute(39, "class", "btn " + garage.SelectedGarage);
            builder.AddContent(40, garage.SelectionText);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Order-number step: a text box bound two-way to createBookingModel.ERPOrderId, a confirm
        /// button that calls SetERPOrder, and a footer summary toggled by changeSix.
        /// </summary>
        private void RenderOrderNumberCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card mt-2");
            RenderCardHeader(builder, 2, "card-header", localizer["orderNumberHeading"]);
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body");
            builder.AddAttribute(5, "style", "display:" + displaySix);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-xl-6 col-sm-8  mb-3");
            builder.OpenElement(10, "label");
            builder.AddAttribute(11, "class", "d-block mt-2");
            builder.AddContent(12, localizer["erpOrderNumber"]);
            builder.CloseElement();
            builder.OpenComponent<TelerikTextBox>(13);
            builder.AddAttribute(14, "Class", "form-control");
            // As with the remarks, typing writes into the model immediately, whether or not
            // confirm is pressed.
            builder.AddAttribute(15, "Value", createBookingModel.ERPOrderId);
            builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => createBookingModel.ERPOrderId = value));
            builder.AddAttribute(17, "ValueExpression", (Expression<Func<string>>)(() => createBookingModel.ERPOrderId));
            builder.CloseComponent();
            builder.CloseElement();
            RenderButton(builder, 18, "col-xl-3 col-sm-4 text-right mt-sm-4 pt-3", "btn btn-green",
                EventCallback.Factory.Create<MouseEventArgs>(this, SetERPOrder), localizer["confirm"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "card-footer");
            builder.AddAttribute(21, "style", "display:" + changeSix);
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row");
            RenderSummaryValue(builder, 24, "col-xl-10 col-lg-4 col-md-4 col-6 mb-3", localizer["erpOrderNumber"], createBookingModel.ERPOrderId);
            RenderButton(builder, 25, "col-xl-2 col-lg-4 col-md-4 col-12 text-right", "btn btn-change",
                EventCallback.Factory.Create<MouseEventArgs>(this, changeERPOrder), localizer["change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Sidebar cart showing the vehicle, the subtotal, an optional discount, VAT and the total,
        /// taken from the company calculation in BookingDetailsToDisplay. The calculation is read
        /// null-safely, so before any booking details exist every amount shows a dash.
        /// VehicleDeatail, however, is read directly and must be set.
        /// </summary>
        private void RenderCart(RenderTreeBuilder builder, int sequence)
        {
            // Read once, so every row in this render uses the same calculation object.
            var calculation = BookingDetailsToDisplay?.CompanyCalculationDetails;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-xl-4 col-lg-5 pb-4 pb-md-2");
            builder.AddAttribute(2, "id", "sticky-sidebar");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card shadow sticky-top");
            RenderCardHeader(builder, 5, "card-header", localizer["yourcart"]);
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "bg-light-blue");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "row align-items-center");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "col-sm-8 p-2 ps-4");
            builder.OpenElement(12, "span");
            builder.AddAttribute(13, "class", "ps-2");
            builder.OpenElement(14, "span");
            builder.AddContent(15, VehicleDeatail.Make);
            builder.AddContent(16, ", ");
            builder.AddContent(17, VehicleDeatail.Model);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "col-sm-4 cart-car-img d-none d-md-block");
            builder.OpenElement(20, "img");
            builder.AddAttribute(21, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/cart-car.png");
            builder.AddAttribute(22, "class", "img-fluid");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "card-body");

            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "row");
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "col-lg-5 col-6");
            builder.OpenElement(29, "p");
            builder.AddContent(30, localizer["subtotal"]);
            builder.CloseElement();
            builder.CloseElement();
            // The subtotal goes through RenderAmount, so a zero or missing amount appears as a
            // dash rather than €0.
            RenderAmount(builder, 31, "€", calculation?.ServiceAmount);
            builder.CloseElement();

            // The discount row needs DiscountEnabled to be the text "true" in any letter case,
            // such as "True"; any other value hides the row. DiscountEnabled itself must be
            // non-null, because ToLower is called on it.
            if (DiscountEnabled.ToLower() == "true")
            {
                builder.OpenElement(32, "div");
                builder.AddAttribute(33, "class", "row");
                builder.OpenElement(34, "div");
                builder.AddAttribute(35, "class", "col-lg-5 col-6");
                builder.OpenElement(36, "p");
                builder.AddContent(37, localizer["discount"]);
                builder.AddContent(38, "  ");
                builder.OpenElement(39, "small");
                builder.OpenElement(40, "em");
                builder.AddContent(41, localCommon["on-booked-service"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                // The "(-)€" prefix marks the amount as a deduction. The sign of the stored value
                // is not changed, and a zero discount shows a dash.
                RenderAmount(builder, 42, "(-)€", calculation?.DiscountAmount);
                builder.CloseElement();
            }

            builder.OpenElement(43, "div");
            builder.AddAttribute(44, "class", "row");
            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "col-lg-5 col-6");
            builder.OpenElement(47, "p");
            builder.AddContent(48, localizer["VAT"]);
            builder.AddContent(49, " (");
            // When there is no calculation, nothing is written between the brackets, leaving only
            // " %)".
            builder.AddContent(50, calculation?.TaxPercentage);
            builder.AddContent(51, " %)");
            builder.CloseElement();
            builder.CloseElement();
            RenderAmount(builder, 52, "€", calculation?.TotalTaxAmount);
            builder.CloseElement();

            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "row m-0 border border-2 pt-2 pb-2 align-items-center mt-2");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "col-lg-5 col-6");
            builder.OpenElement(57, "label");
            builder.AddAttribute(58, "class", "mb-0");
            builder.OpenElement(59, "span");
            builder.AddAttribute(60, "class", "font-16 fw-bold");
            builder.AddContent(61, localizer["CartTotal"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "col-lg-7 text-right col-6");
            // A lifted comparison: a null calculation or a null total makes the test false, so the
            // total falls back to a dash, just as a zero or negative total does.
            if (calculation?.TotalAmountIncludingTaxAndDiscount > 0)
            {
                builder.OpenElement(64, "label");
                builder.AddAttribute(65, "class", "mb-0");
                builder.OpenElement(66, "b");
                builder.AddAttribute(67, "class", "font-16");
                builder.AddMarkupContent(68, "€");
                builder.AddContent(69, calculation?.TotalAmountIncludingTaxAndDiscount);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // This dash fallback matches the one in RenderAmount, so every empty cart row
                // looks the same.
                builder.AddMarkupContent(70, "<p>-</p>");
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(71, "button");
            builder.AddAttribute(72, "type", "submit");
            builder.AddAttribute(73, "class", "btn btn-green border-radius-0");
            // ConfirmBooking is wired directly through onclick, so pressing the button calls it
            // regardless of the submit type.
            builder.AddAttribute(74, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmBooking));
            builder.AddContent(75, localizer["confirmbooking"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Heading row for the service lists. The price column is always emitted to keep the
        /// layout, but its heading appears only when showPrice is true.
        /// </summary>
        private void RenderServicesHeading(RenderTreeBuilder builder, int sequence, string servicesClass, string priceClass, bool showPrice)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", servicesClass);
            builder.OpenElement(4, "h5");
            builder.AddContent(5, localizer["services"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", priceClass);
            if (showPrice)
            {
                builder.OpenElement(8, "h5");
                builder.AddAttribute(9, "class");
                builder.AddContent(10, localizer["price"]);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Checkbox for one service, bound two-way to AddToCart, with OnChange also calling
        /// ChangeSelection for the same service so the base can react. It is shared by the company
        /// services list and the garage services list.
        /// </summary>
        private void RenderServiceCheckBox(RenderTreeBuilder builder, int sequence, GetCompanyServiceAndPriceModel service)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "fw-normal d-flex");
            builder.OpenComponent<TelerikCheckBox<bool>>(2);
            // The lambda captures this service, so each checkbox reports its own item to
            // ChangeSelection.
            builder.AddAttribute(3, "OnChange", EventCallback.Factory.Create<object>(this, () => ChangeSelection(service)));
            builder.AddAttribute(4, "Class", "me-1 mt-1");
            builder.AddAttribute(5, "Value", service.AddToCart);
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => service.AddToCart = value));
            builder.AddAttribute(7, "ValueExpression", (Expression<Func<bool>>)(() => service.AddToCart));
            builder.CloseComponent();
            builder.AddContent(8, service.ServiceName);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The static helpers from here on use only their arguments. Each wraps its output in a
        /// region so its sequence numbers cannot clash with the caller's.
        /// </summary>
        private static void RenderCardHeader(RenderTreeBuilder builder, int sequence, string headerClass, string title)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", headerClass);
            builder.OpenElement(2, "h5");
            builder.AddContent(3, title);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A button wrapped in a column div. Setting type to button stops it from submitting any
        /// enclosing form when clicked.
        /// </summary>
        private static void RenderButton(RenderTreeBuilder builder, int sequence, string wrapperClass, string buttonClass, EventCallback<MouseEventArgs> onClick, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", wrapperClass);
            builder.OpenElement(2, "button");
            // Without an explicit type, a button inside a form would default to submit.
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "class", buttonClass);
            builder.AddAttribute(5, "onclick", onClick);
            builder.AddContent(6, text);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Small icon-and-text line. iconClass is joined into raw markup without encoding, so the
        /// callers pass fixed class names. Text is added as normal encoded content; a null text
        /// renders nothing while the suffix still appears.
        /// </summary>
        private static void RenderIconText(RenderTreeBuilder builder, int sequence, string iconClass, object text, string suffix = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "small");
            builder.AddAttribute(1, "class", "booking-icon");
            builder.AddMarkupContent(2, "<i class=\"" + iconClass + " text-green mr-2\"></i> ");
            builder.AddContent(3, text);
            builder.AddContent(4, suffix);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows a green check icon when isSelected is true and a red cross icon when it is false,
        /// followed by the label.
        /// </summary>
        private static void RenderServiceFlag(RenderTreeBuilder builder, int sequence, string cssClass, bool isSelected, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "span");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddMarkupContent(2, isSelected
                ? "<i class=\"ri-checkbox-circle-fill text-green pr-1\"></i> "
                : "<i class=\"ri-close-circle-fill text-danger pr-1\"></i> ");
            builder.AddContent(3, text);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders a label above a value, and a dash span when the value is null or empty.
        /// </summary>
        private static void RenderSummaryValue(RenderTreeBuilder builder, int sequence, string columnClass, string label, string value)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.OpenElement(2, "p");
            builder.AddAttribute(3, "class", "d-block mt-2 mb-2");
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "class", "d-block");
            builder.AddContent(6, label);
            builder.CloseElement();
            // Both null and empty text produce the dash; whitespace-only text is shown as is.
            if (string.IsNullOrEmpty(value))
            {
                builder.AddMarkupContent(7, "<span>-</span>");
            }
            else
            {
                builder.AddContent(8, value);
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Writes the prefix and the amount only when the amount is above zero; null, zero and
        /// negative amounts show a dash. The decimal keeps its stored scale, so 120.50 with the
        /// prefix "€" renders as "€120.50" and 7 renders as "€7".
        /// </summary>
        private static void RenderAmount(RenderTreeBuilder builder, int sequence, string prefix, decimal? amount)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-lg-7 text-right col-6");
            // The comparison with a null amount is false, which is how a missing value reaches the
            // dash branch.
            if (amount > 0)
            {
                builder.OpenElement(2, "p");
                // The prefix is inserted as raw markup; the prefixes passed by RenderCart are
                // fixed literals.
                builder.AddMarkupContent(3, prefix);
                builder.AddContent(4, amount);
                builder.CloseElement();
            }
            else
            {
                builder.AddMarkupContent(5, "<p>-</p>");
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, so "Employee" would not match, and a null
        /// UserType matches neither role check.
        /// </summary>
        private static bool IsAssignedUser(BookingAuthorizedUserModel user)
        {
            return user.UserType == "EMPLOYEE" || user.UserType == "MANAGER";
        }

        /// <summary>
        /// This check uses the same exact matching. The two role checks share no value, so no user
        /// appears in both groups of RenderAllUsers.
        /// </summary>
        private static bool IsAuthorizedUser(BookingAuthorizedUserModel user)
        {
            return user.UserType == "AUTHORIZEDUSER" || user.UserType == "GUESTAUTHORIZEDUSER";
        }
    }
}
