/*
 * Renders the mileage and postcode step of booking a service for a chosen vehicle, reached at
 * /service-mileage, by writing the Blazor render tree by hand instead of through Razor markup.
 * BuildRenderTree lays out the breadcrumb and heading, then a vehicle card whose body depends on
 * the Loader flag, then the cart sidebar. The three Build helpers read state held in the base
 * class, such as dynamicBookingPropertyModel, RecordMileage, postCode and defaultPostalCodeModel.
 * They also wire each input and button to a handler defined there. Every frame gets a fixed
 * sequence number, and the numbers increase through the helpers in the order they are called, so
 * Blazor's diffing can match frames between renders.
 */
using System;
using System.Linq.Expressions;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Resources.Shared;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;

using Telerik.Blazor.Components;

namespace Fleet.Pages.CreateBooking;
/// <summary>
/// The page state, the visibility flags and every event handler used below come from
/// CALLALIODynamicBookingMileageBase; this class only decides how they are laid out.
/// </summary>
[Route("/service-mileage")]
public class CALLALIODynamicBookingMileage : CALLALIODynamicBookingMileageBase
{
    /// <summary>
    /// Supplies only the first breadcrumb label.
    /// </summary>
    [Inject] IStringLocalizer<ResourceNavMenu> locNav { get; set; }
    /// <summary>
    /// Supplies the Verify and Next button captions shared with other pages.
    /// </summary>
    [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
    /// <summary>
    /// Supplies every booking-specific label on this page, including the heading, field labels,
    /// button texts and cart title.
    /// </summary>
    [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }
    /// <summary>
    /// Used only to build the absolute URL of the cart's car image.
    /// </summary>
    [Inject] IProductEnvironment ProductEnvironment { get; set; }

    /// <summary>
    /// Sequence numbers here are literal constants tied to each call site, not counters. A frame
    /// keeps the same number on every render, which is what lets the diff match it to its earlier
    /// self.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "section");
        builder.AddAttribute(1, "class", "pb-2");
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "heading_top_section");
                {
                    // The breadcrumb divider is set through the Bootstrap CSS variable inline, so
                    // only this nav shows '>' between items.
                    builder.OpenElement(6, "nav");
                    builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
                    builder.AddAttribute(8, "aria-label", "breadcrumb");
                    {
                        builder.OpenElement(9, "ol");
                        builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");

                        builder.OpenElement(11, "li");
                        builder.AddAttribute(12, "class", "breadcrumb-item");
                        builder.AddContent(13, locNav["fleetOperations"].Value);
                        builder.CloseElement();

                        builder.AddMarkupContent(14, "\r\n                    ");

                        builder.OpenElement(15, "li");
                        builder.AddAttribute(16, "class", "breadcrumb-item active");
                        builder.AddAttribute(17, "aria-current", "page");
                        // The same localized "bookaservice" text serves as the active breadcrumb
                        // item and as the page heading below.
                        builder.AddContent(18, localizer["bookaservice"].Value);
                        builder.CloseElement();

                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();

                builder.AddMarkupContent(19, "\r\n        ");

                builder.OpenElement(20, "div");
                builder.AddAttribute(21, "class", "row pt-2 align-items-center");
                builder.OpenElement(22, "div");
                builder.AddAttribute(23, "class", "col-12");
                builder.OpenElement(24, "div");
                builder.AddAttribute(25, "class", "heading");
                builder.OpenElement(26, "h3");
                builder.AddAttribute(27, "class", "fw-bold mb-0");
                // The back arrow is static markup pointing to /service-book, the same target as
                // the Change Vehicle button in the footer.
                builder.AddMarkupContent(28, "<a href=\"/service-book\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a> ");
                builder.AddContent(29, localizer["bookaservice"].Value);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.AddMarkupContent(30, "\r\n\r\n");

        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "row mb-5 pb-5 mt-2");
        {
            builder.OpenElement(33, "div");
            builder.AddAttribute(34, "class", "col-xl-8 col-lg-7 pb-4 pb-md-2 bkng-create");
            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "card");

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "card-header d-sm-flex justify-content-between align-items-center");
            builder.OpenElement(39, "h5");
            builder.AddContent(40, localizer["selectvehicle"].Value);
            builder.CloseElement();
            builder.CloseElement();

            // While Loader is true, only a loading component replaces the card body and footer.
            // The card header above and the cart after it still render, so the cart's Next button
            // stays on screen during loading.
            if (Loader)
            {
                builder.OpenComponent<SmallLoading>(41);
                builder.CloseComponent();
            }
            else
            {
                BuildVehicleDetails(builder);
                BuildCardFooter(builder);
            }

            builder.CloseElement();
            builder.CloseElement();

            // The sequence numbers jump to 148 because 41 to 147 are used by the loader branch and
            // by the two helpers called above. The cart helper continues from 149.
            builder.AddMarkupContent(148, "\r\n\r\n    \r\n    ");

            BuildCart(builder);
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Fills the card body with three columns: the read-only licence plate, the mileage input with
    /// the recorded current mileage under it, and the postcode input with its verify button. It
    /// reads dynamicBookingPropertyModel without a null check.
    /// </summary>
    private void BuildVehicleDetails(RenderTreeBuilder builder)
    {
        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "card-body relative min-height-card");
        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "row");

        // Licence plate
        builder.OpenElement(46, "div");
        builder.AddAttribute(47, "class", "col-xxl-3 col-xl-5 col-md-5 col-sm-5 mb-3");
        builder.OpenElement(48, "label");
        builder.AddAttribute(49, "class", "f-w-500");
        builder.AddContent(50, localizer["carnumber"].Value);
        builder.CloseElement();
        builder.AddMarkupContent(51, "<br>\r\n                            ");
        builder.AddContent(52, dynamicBookingPropertyModel.LicensePlateNumber);
        builder.CloseElement();

        builder.AddMarkupContent(53, "\r\n\r\n                        ");

        // Mileage
        builder.OpenElement(54, "div");
        builder.AddAttribute(55, "class", "col-xxl-5 col-xl-7 col-md-7 col-sm-7 mb-3");
        builder.OpenElement(56, "label");
        builder.AddAttribute(57, "class", "f-w-500");
        builder.AddContent(58, localizer["entermileage"].Value);
        builder.AddContent(59, " ");
        builder.AddMarkupContent(60, "<span class=\"form-label text-danger\"> * </span>");
        builder.CloseElement();
        builder.AddMarkupContent(61, "\r\n                            ");
        builder.OpenElement(62, "div");
        builder.AddAttribute(63, "class", "row");
        builder.OpenElement(64, "div");
        builder.AddAttribute(65, "class", "col-lg-9 col-12");

        builder.OpenElement(66, "span");
        // The keypress handler sits on a wrapping span rather than on the Telerik component. It
        // therefore sees key presses that bubble up from the inner input element.
        builder.AddAttribute(67, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
        builder.AddAttribute(68, "class", "d-flex");
        builder.OpenComponent<TelerikTextBox>(69);
        builder.AddAttribute(70, "Class", "form-control");
        builder.AddAttribute(71, "Value", RecordMileage);
        // ValueExpression gives the Telerik box the identity of the bound value, as Blazor's
        // two-way binding convention requires alongside Value and ValueChanged.
        builder.AddAttribute(72, "ValueExpression", (Expression<Func<string>>)(() => RecordMileage));
        // Edits go to RecordMileageChangeHandler rather than straight into RecordMileage, so the
        // base class decides what value is stored and shown on the next render.
        builder.AddAttribute(73, "ValueChanged", EventCallback.Factory.Create<string>(this, RecordMileageChangeHandler));
        builder.CloseComponent();
        builder.AddContent(74, " ");
        builder.AddMarkupContent(75, "<span class=\"ps-2\">km</span>");
        builder.CloseElement();

        builder.AddMarkupContent(76, "\r\n                                    ");

        builder.OpenElement(77, "span");
        builder.AddAttribute(78, "class", "bg-light-blue p-2 ps-3 d-block font-12");
        builder.AddContent(79, localizer["currentMileage"].Value);
        builder.AddContent(80, ": ");
        builder.OpenElement(81, "b");
        // The current mileage is shown as stored, with " km" appended as literal text.
        builder.AddContent(82, dynamicBookingPropertyModel.CurrentMileage);
        builder.AddContent(83, " km");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(84, "\r\n\r\n                        ");

        // Postcode
        builder.OpenElement(85, "div");
        builder.AddAttribute(86, "class", "col-xxl-4 col-xl-5 col-lg-12 col-md-6 col-sm-6 mb-3");
        builder.OpenElement(87, "label");
        builder.AddAttribute(88, "class", "f-w-500");
        builder.AddContent(89, localizer["enterPostcode"].Value);
        builder.AddContent(90, " ");
        builder.AddMarkupContent(91, "<span class=\"form-label text-danger\"> * </span>");
        builder.CloseElement();
        builder.AddMarkupContent(92, "<br>\r\n                            ");
        builder.OpenElement(93, "div");
        builder.AddAttribute(94, "class", "row");

        builder.OpenElement(95, "div");
        builder.AddAttribute(96, "class", "col-xl-7 col-6 pr-0");
        builder.OpenElement(97, "span");
        // As with mileage, key presses from the postcode input bubble to this span and reach
        // KeyHandlerPostcode.
        builder.AddAttribute(98, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerPostcode));
        builder.OpenComponent<TelerikTextBox>(99);
        builder.AddAttribute(100, "Class", "form-control");
        builder.AddAttribute(101, "Placeholder", localizer["postcode"].Value);
        builder.AddAttribute(102, "Value", postCode);
        builder.AddAttribute(103, "ValueExpression", (Expression<Func<string>>)(() => postCode));
        // Each change of the postcode text goes through clearPostcodeDetails instead of assigning
        // postCode directly.
        builder.AddAttribute(104, "ValueChanged", EventCallback.Factory.Create<string>(this, clearPostcodeDetails));
        // The box accepts at most 10 characters.
        builder.AddAttribute(105, "MaxLength", (int?)10);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(106, "\r\n                                ");

        builder.OpenElement(107, "div");
        builder.AddAttribute(108, "class", "col-xl-5 col-6 pl-0");
        builder.OpenElement(109, "button");
        builder.AddAttribute(110, "type", "button");
        // Verification only happens on this click. Typing alone does not call GetPostCodeDetails.
        builder.AddAttribute(111, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetPostCodeDetails));
        builder.AddAttribute(112, "class", "verify-btn pr-0 pl-1");
        builder.AddContent(113, locCommon["verify"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();

        // The city and green tick appear only once defaultPostalCodeModel exists and has a City. A
        // model with a null City shows nothing here.
        if (defaultPostalCodeModel != null && defaultPostalCodeModel.City != null)
        {
            builder.OpenElement(114, "span");
            builder.AddAttribute(115, "class", "d-flex align-content-center mt-3");
            builder.AddContent(116, defaultPostalCodeModel.City);
            builder.AddMarkupContent(117, "<i class='bx bxs-check-circle text-green bx-sm ml-2'></i>");
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(118, "\r\n                ");
    }

    /// <summary>
    /// Builds the footer: a link back to vehicle selection, then up to two send-link buttons whose
    /// visibility depends on the manager flags and on the vehicle model.
    /// </summary>
    private void BuildCardFooter(RenderTreeBuilder builder)
    {
        builder.OpenElement(119, "div");
        builder.AddAttribute(120, "class", "card-footer pt-3 pb-3");
        builder.OpenElement(121, "div");
        builder.AddAttribute(122, "class", "row");

        builder.OpenElement(123, "div");
        builder.AddAttribute(124, "class", "col-xl-5 col-lg-12 col-sm-5");
        builder.OpenElement(125, "a");
        builder.AddAttribute(126, "href", "/service-book");
        builder.AddAttribute(127, "class", "btn btn-default button-border mb-3");
        builder.AddContent(128, localizer["changeVehicle"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(129, "\r\n                        ");

        builder.OpenElement(130, "div");
        builder.AddAttribute(131, "class", "col-xl-7 col-lg-12 col-sm-7 text-right");

        // The first slot has three outcomes. A client manager with hideGMSBookingLink set gets a
        // blank placeholder. Otherwise the send-to-user button appears only when the vehicle has
        // no EmployeeAspnetUserId and IsManagerOwnedCar equals false. For example, a client
        // manager with hideGMSBookingLink false and an EmployeeAspnetUserId of "x" gets nothing in
        // this slot.
        if (IsClientManager && hideGMSBookingLink)
        {
            builder.AddMarkupContent(132, "<span>&nbsp;</span>");
        }
        else if (dynamicBookingPropertyModel.EmployeeAspnetUserId == null
                 && dynamicBookingPropertyModel.IsManagerOwnedCar == false)
        {
            builder.OpenElement(133, "button");
            builder.AddAttribute(134, "type", "button");
            builder.AddAttribute(135, "class", "btn send-booking mr-2 mb-2");
            builder.AddAttribute(136, "tabindex", "103");
            builder.AddAttribute(137, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendbookingLink));
            builder.AddMarkupContent(138, "<i class=\"bx bx-paper-plane pr-2\"></i> ");
            builder.AddContent(139, localizer["sendauthuserbookinglink"].Value);
            builder.CloseElement();
        }

        // This check is independent of the one above. The garage button shows unless a client
        // manager has hideSelfBookingLink set, whatever the vehicle's employee or ownership values
        // are.
        if (IsClientManager && hideSelfBookingLink)
        {
            builder.AddMarkupContent(140, "<span>&nbsp;</span>");
        }
        else
        {
            builder.OpenElement(141, "button");
            builder.AddAttribute(142, "type", "button");
            builder.AddAttribute(143, "class", "btn send-booking mr-2 mb-2");
            // Both send buttons carry the same tabindex of 103, so keyboard focus reaches them in
            // document order.
            builder.AddAttribute(144, "tabindex", "103");
            builder.AddAttribute(145, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SendGaragebookingLink));
            builder.AddMarkupContent(146, "<i class=\"bx bx-paper-plane pr-2\"></i> ");
            builder.AddContent(147, localizer["sendBookingLinkToGarage"].Value);
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds the sticky cart sidebar with the vehicle make and model, a car image and the Next
    /// button. It is called on every render, whatever the Loader state.
    /// </summary>
    private void BuildCart(RenderTreeBuilder builder)
    {
        builder.OpenElement(149, "div");
        builder.AddAttribute(150, "class", "col-xl-4 col-lg-5 pb-4 pb-md-2");
        builder.AddAttribute(151, "id", "sticky-sidebar");
        builder.OpenElement(152, "div");
        builder.AddAttribute(153, "class", "card shadow sticky-top");

        builder.OpenElement(154, "div");
        builder.AddAttribute(155, "class", "card-header");
        builder.OpenElement(156, "h5");
        builder.AddContent(157, localizer["yourcart"].Value);
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(158, "\r\n            ");

        builder.OpenElement(159, "div");
        builder.AddAttribute(160, "class", "bg-light-blue");
        builder.OpenElement(161, "div");
        builder.AddAttribute(162, "class", "row align-items-center");

        builder.OpenElement(163, "div");
        builder.AddAttribute(164, "class", "col-sm-8 p-2 ps-4");
        builder.OpenElement(165, "span");
        builder.AddAttribute(166, "class", "ps-2");
        // Unlike the card body, this checks dynamicBookingPropertyModel for null. Only Make is
        // tested: a non-null Make with a null Model renders "Make, ".
        if (dynamicBookingPropertyModel != null && dynamicBookingPropertyModel.Make != null)
        {
            builder.OpenElement(167, "span");
            builder.AddContent(168, dynamicBookingPropertyModel.Make);
            builder.AddContent(169, ", ");
            builder.AddContent(170, dynamicBookingPropertyModel.Model);
            builder.CloseElement();
        }
        else
        {
            builder.AddMarkupContent(171, "<p>-</p>");
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(172, "\r\n                    ");

        builder.OpenElement(173, "div");
        builder.AddAttribute(174, "class", "col-sm-4 cart-car-img d-none d-md-block");
        builder.OpenElement(175, "img");
        // The image URL joins the environment's blob storage base URL with a fixed path. It works
        // only if that base has no trailing slash.
        builder.AddAttribute(176, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/cart-car.png");
        builder.AddAttribute(177, "class", "img-fluid");
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(178, "\r\n            ");
        // This static card body holds only a non-breaking space and acts as a spacer between the
        // vehicle row and the Next button.
        builder.AddMarkupContent(179, "<div class=\"card-body\"><div class=\"row\"><div class=\"col-lg-5 col-6\"><p>&nbsp;</p></div></div></div>\r\n            ");

        builder.OpenElement(180, "button");
        builder.AddAttribute(181, "type", "button");
        builder.AddAttribute(182, "id", "btnMilageNext");
        builder.AddAttribute(183, "class", "btn btn-green border-radius-0");
        // Next calls startBooking; anything it does with the mileage or postcode entered above is
        // handled in the base class.
        builder.AddAttribute(184, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, startBooking));
        builder.AddContent(185, locCommon["next"].Value);
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }
}
