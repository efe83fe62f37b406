/*
 * Renders the vehicle-data card of an accident-damage booking page. It shows the licence plate,
 * VIN and make/model read from ViewModel.AccidentDamageDetailsResponse. It then shows a
 * registration-document image, a mileage box and a car-plate image. ViewModel, Save,
 * OnChangeServices and the upload and remove handlers are inherited from
 * AccidantalVehicleDetailsBase. This class only draws the markup from ViewModel state and wires
 * events back to those handlers. ViewModel.IsChangeServices picks between an edit layout, with
 * file pickers and delete icons, and a read-only layout with images or a placeholder. Each click
 * or upload goes to a base handler, the framework re-renders, and the new ViewModel state decides
 * which branches are drawn.
 */
using Fleet.Environments;
using Fleet.Resources.AccidentDamage;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.CompilerServices;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Authorize lets only authenticated users reach the page; Route maps it to the given path.
    /// </summary>
    [Authorize]
    [Route("/accidantal-vehicle-details")]
    public class AccidantalVehicleDetails : AccidantalVehicleDetailsBase
    {
        [Inject]
        IStringLocalizer<ResourceMainBookings> locMainBookings { get; set; }

        /// <summary>
        /// Supplies the section, field and card heading texts through keys such as "Vehicledata",
        /// "VINnumber" and "Mileage".
        /// </summary>
        [Inject]
        IStringLocalizer<ResourceDamage> loc { get; set; }

        /// <summary>
        /// Used only for the header button text, with the keys "save" or "change".
        /// </summary>
        [Inject]
        IStringLocalizer<ResourceCommon> locCommon { get; set; }

        /// <summary>
        /// Supplies AzureBlobStorageBaseUrl, the prefix of the placeholder image shown in read mode
        /// when no image URL is set.
        /// </summary>
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Builds the markup with sequence numbers that must stay unique literal constants per
        /// source position, because the renderer diffs successive trees by them. Every OpenElement
        /// or OpenComponent needs a matching Close call in the same branch, or later siblings nest
        /// under the wrong parent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "card shadow mt-3");
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "card-header pb-3");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "row");
            __builder.OpenElement(6, "div");
            __builder.AddAttribute(7, "class", "col-12 heading align-items-center d-flex");
            __builder.OpenElement(8, "h6");
            __builder.AddAttribute(9, "class", "d-flex");
            __builder.AddContent(10, loc["Vehicledata"]);
            __builder.CloseElement();
            // This button uses its own range 900–904, so its sequence numbers don't clash with the
            // 0–177 used elsewhere.
            __builder.OpenElement(900, "button");
            __builder.AddAttribute(901, "type", "button");
            __builder.AddAttribute(902, "class", "btn btn-border ml-auto");
            // The handler is chosen when the tree is built. With IsChangeServices false a click
            // calls OnChangeServices; once the base sets it to true and the page re-renders, the
            // same button calls Save. A click therefore always acts on the state of the last
            // render.
            __builder.AddAttribute(903, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.IsChangeServices ? Save : OnChangeServices));
            // Caption follows the same flag as the handler, so "change" is shown while clicking
            // enters edit mode and "save" while clicking saves.
            __builder.AddContent(904, locCommon[ViewModel.IsChangeServices ? "save" : "change"]);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            // Literal whitespace from the markup is kept as markup content, so the spacing between
            // the header and the body matches the template.
            __builder.AddMarkupContent(11, "\r\n    ");
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "class", "card-body");
            // While Loader is true, the whole body is only a SmallLoading spinner. No
            // AccidentDamageDetailsResponse or blob-file property is read until Loader becomes
            // false.
            if (ViewModel.Loader)
            {
                __builder.OpenComponent<Shared.SmallLoading>(14);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(15, "div");
                __builder.AddAttribute(16, "class", "row");
                __builder.OpenElement(17, "div");
                __builder.AddAttribute(18, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3");
                __builder.OpenElement(19, "label");
                __builder.AddAttribute(20, "class", "lable");
                __builder.AddContent(21, loc["Licenseplate"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(22, "\r\n                    ");
                __builder.OpenElement(23, "p");
                // Plate, VIN, make and model are plain text in both modes; none of them can be
                // edited on this card.
                __builder.AddContent(24, ViewModel.AccidentDamageDetailsResponse.LicensePlateNnumber);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(25, "\r\n                ");
                __builder.OpenElement(26, "div");
                __builder.AddAttribute(27, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3");
                __builder.OpenElement(28, "label");
                __builder.AddAttribute(29, "class", "lable");
                __builder.AddContent(30, loc["VINnumber"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(31, "\r\n                    ");
                __builder.OpenElement(32, "p");
                __builder.AddContent(33, ViewModel.AccidentDamageDetailsResponse.Vin);
                __builder.CloseElement();
                __builder.CloseElement();
                __builder.AddMarkupContent(34, "\r\n                ");
                __builder.OpenElement(35, "div");
                __builder.AddAttribute(36, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3");
                __builder.OpenElement(37, "label");
                __builder.AddAttribute(38, "class", "lable");
                __builder.AddContent(39, loc["MakeandModel"]);
                __builder.CloseElement();
                __builder.AddMarkupContent(40, "\r\n                    ");
                __builder.OpenElement(41, "p");
                __builder.AddContent(42, ViewModel.AccidentDamageDetailsResponse.Make);
                // A literal space separates make and model inside one paragraph. For make "A" and
                // model "B" it reads "A B".
                __builder.AddContent(43, " ");
                __builder.AddContent(44, ViewModel.AccidentDamageDetailsResponse.Model);
                __builder.CloseElement();
                __builder.CloseElement();
                // Edit layout: the registration and car-plate cards get pickers and delete icons,
                // and the mileage box sits in its own card.
                if (ViewModel.IsChangeServices) // isChangeService
                {
                    __builder.OpenElement(45, "div");
                    __builder.AddAttribute(46, "class", "card mt-4");
                    __builder.OpenElement(47, "div");
                    __builder.AddAttribute(48, "class", "card-header accidental-damage-card-header");
                    __builder.OpenElement(49, "h6");
                    __builder.AddContent(50, loc["Uploadregistrationdocument"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(51, "\r\n                        ");
                    __builder.OpenElement(52, "div");
                    __builder.AddAttribute(53, "class", "card-body");
                    // Spinner and content use separate if blocks, not if/else. While ImageLoader
                    // is true the spinner is drawn above the picker or thumbnail, not in place of
                    // it.
                    if (ViewModel.BlobFileRegistrationProperties.ImageLoader)
                    {
                        __builder.OpenComponent<Shared.SmallLoading>(54);
                        __builder.CloseComponent();
                    }
                    // A null or empty ImageUrl counts as "no document yet" and shows the picker.
                    // Any non-empty URL shows the thumbnail with a delete icon instead, so the two
                    // never appear together.
                    if (string.IsNullOrEmpty(ViewModel.BlobFileRegistrationProperties.ImageUrl))
                    {
                        __builder.OpenElement(55, "div");
                        __builder.AddAttribute(56, "class", "row");
                        __builder.OpenElement(57, "div");
                        __builder.AddAttribute(58, "class", "col-xl-4 col-lg-4 col-md-4 col-sm-4 col-12");
                        __builder.OpenElement(59, "div");
                        __builder.AddAttribute(60, "class", "upload-img registration-bg");
                        __builder.OpenComponent<TelerikFileSelect>(61);
                        // TypeCheck only enforces the parameter's static type. The picker accepts
                        // just the extensions in AllowedRegistrationExtensions, and Multiple false
                        // limits it to one file at a time.
                        __builder.AddAttribute(62, "AllowedExtensions", RuntimeHelpers.TypeCheck<List<string>>(ViewModel.AllowedRegistrationExtensions));
                        __builder.AddAttribute(63, "Multiple", RuntimeHelpers.TypeCheck<bool>(false));
                        // Selection goes to the async OnRegistrationSelectHandler, which can await
                        // the upload. Removal from the picker list goes to the synchronous
                        // HandleRegistrationRemoveFiles.
                        __builder.AddAttribute(64, "OnSelect", EventCallback.Factory.Create<FileSelectEventArgs>(this, new Func<FileSelectEventArgs, Task>(OnRegistrationSelectHandler)));
                        __builder.AddAttribute(65, "OnRemove", EventCallback.Factory.Create<FileSelectEventArgs>(this, new Action<FileSelectEventArgs>(HandleRegistrationRemoveFiles)));
                        __builder.AddAttribute(66, "Class", "telerik-upload");
                        __builder.CloseComponent();
                        // Static overlay and upload icon drawn over the picker area; they carry no
                        // handlers, so all interaction goes through the TelerikFileSelect.
                        __builder.AddMarkupContent(67, "\r\n                                            <div class=\"upload-img-overlay\"></div>\r\n                                            ");
                        __builder.AddMarkupContent(68, "<div class=\"Upload-document\"><i class='bx bx-upload'></i></div>");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(69, "div");
                        __builder.AddAttribute(70, "class", "row");
                        __builder.OpenElement(71, "div");
                        __builder.AddAttribute(72, "class", "col-2");
                        __builder.OpenElement(73, "div");
                        __builder.AddAttribute(74, "class", "uploaded-img");
                        __builder.OpenElement(75, "span");
                        __builder.AddAttribute(76, "class", "delete-icon");
                        // The lambda reads ViewModel.BlobFileRegistrationProperties when it is
                        // clicked, not when it is rendered. RemoveRegistrationPhoto receives
                        // whatever object the ViewModel holds at that moment.
                        __builder.AddAttribute(77, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveRegistrationPhoto(ViewModel.BlobFileRegistrationProperties)));
                        __builder.AddMarkupContent(78, "<i class=\"bx bx-trash\"></i>");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(79, "\r\n                                            ");
                        __builder.OpenElement(80, "img");
                        // The thumbnail loads straight from ImageUrl, so any value the base stores
                        // there is used as-is as the image source.
                        __builder.AddAttribute(81, "src", ViewModel.BlobFileRegistrationProperties.ImageUrl);
                        __builder.AddAttribute(82, "class", "img-fluid");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    // Closes the registration card-body and then its card. Both must close after
                    // the if/else because both branches open and close only their own row.
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(83, "\r\n                    ");
                    __builder.OpenElement(84, "div");
                    __builder.AddAttribute(85, "class", "card mt-4");
                    __builder.OpenElement(86, "div");
                    __builder.AddAttribute(87, "class", "card-header accidental-damage-card-header");
                    __builder.OpenElement(88, "h6");
                    __builder.AddContent(89, loc["Mileage"]);
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(90, "\r\n                        ");
                    __builder.OpenElement(91, "div");
                    __builder.AddAttribute(92, "class", "card-body");
                    __builder.OpenElement(93, "div");
                    __builder.AddAttribute(94, "class", "row");
                    __builder.OpenElement(95, "div");
                    __builder.AddAttribute(96, "class", "col-xl-4 col-lg-4 col-md-4 col-sm-4 col-12");
                    // Nullable int lets the box be empty when the response has no mileage. Min 0
                    // stops the spinner and typed input going below zero.
                    __builder.OpenComponent<TelerikNumericTextBox<Nullable<int>>>(97);
                    __builder.AddAttribute(98, "Min", (Nullable<int>)(0));
                    __builder.AddAttribute(99, "Label", ((string)(loc["Mileage"])));
                    // Editability comes from IsChangeEnabled, a separate flag from
                    // IsChangeServices. Being in edit layout doesn't on its own make the box
                    // editable.
                    __builder.AddAttribute(100, "Enabled", ViewModel.IsChangeEnabled);
                    __builder.AddAttribute(101, "Value", ViewModel.AccidentDamageDetailsResponse.Mileage);
                    // Two-way binding: each change writes the new value straight into
                    // AccidentDamageDetailsResponse.Mileage, so it is on the response object
                    // before Save runs. The last argument passes the current value for the
                    // framework to compare against.
                    __builder.AddAttribute(102, "ValueChanged", EventCallback.Factory.Create<Nullable<int>>(this, EventCallback.Factory.CreateInferred<Nullable<int>>(this, __value => ViewModel.AccidentDamageDetailsResponse.Mileage = __value, ViewModel.AccidentDamageDetailsResponse.Mileage)));
                    // ValueExpression names the bound property, so validation messages and field
                    // state tie to AccidentDamageDetailsResponse.Mileage.
                    __builder.AddAttribute(103, "ValueExpression", (Expression<Func<Nullable<int>>>)(() => ViewModel.AccidentDamageDetailsResponse.Mileage));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(104, "\r\n                                ");
                    __builder.OpenElement(105, "div");
                    __builder.AddAttribute(106, "class", "col-xl-4 col-lg-4 col-md-4 col-sm-4 col-12");
                    // Same loader-plus-content pattern as the registration image, using
                    // BlobFileCarPlateProperties and its own extension list.
                    if (ViewModel.BlobFileCarPlateProperties.ImageLoader)
                    {
                        __builder.OpenComponent<Shared.SmallLoading>(107);
                        __builder.CloseComponent();
                    }
                    if (string.IsNullOrEmpty(ViewModel.BlobFileCarPlateProperties.ImageUrl))
                    {
                        __builder.OpenElement(108, "div");
                        __builder.AddAttribute(109, "class", "card-body");
                        __builder.OpenComponent<TelerikFileSelect>(110);
                        __builder.AddAttribute(111, "AllowedExtensions", RuntimeHelpers.TypeCheck<List<string>>(ViewModel.AllowedCarPlateExtensions));
                        __builder.AddAttribute(112, "Multiple", RuntimeHelpers.TypeCheck<bool>(false));
                        // Car-plate selection and removal go to their own handlers, so the
                        // registration and car-plate uploads never share state.
                        __builder.AddAttribute(113, "OnSelect", EventCallback.Factory.Create<FileSelectEventArgs>(this, new Func<FileSelectEventArgs, Task>(OnCarPlateSelectHandler)));
                        __builder.AddAttribute(114, "OnRemove", EventCallback.Factory.Create<FileSelectEventArgs>(this, new Action<FileSelectEventArgs>(HandleCarPlateRemoveFiles)));
                        __builder.AddAttribute(115, "Class", "telerik-upload");
                        __builder.CloseComponent();
                        __builder.AddMarkupContent(116, "\r\n                                            ");
                        // Static background markup only; no handler is attached to it here.
                        __builder.AddMarkupContent(117, "<div class=\"mileage-bg\"><input type=\"file\" class=\"upload-img\"></div>");
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(118, "div");
                        __builder.AddAttribute(119, "class", "uploaded-img");
                        __builder.OpenElement(120, "span");
                        __builder.AddAttribute(121, "class", "delete-icon");
                        // As with the registration image, the car-plate properties are read when
                        // the click happens.
                        __builder.AddAttribute(122, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveCarPlatePhoto(ViewModel.BlobFileCarPlateProperties)));
                        __builder.AddMarkupContent(123, "<i class=\"bx bx-trash\"></i>");
                        __builder.CloseElement();
                        __builder.AddMarkupContent(124, "\r\n                                            ");
                        __builder.OpenElement(125, "img");
                        __builder.AddAttribute(126, "src", ViewModel.BlobFileCarPlateProperties.ImageUrl);
                        __builder.AddAttribute(127, "class", "img-fluid");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    // Closes the car-plate column, the row, the card-body and the mileage card, in
                    // that order, back to the level of the outer row.
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
                else
                {
                    // Read-only layout: images or a placeholder with no pickers or delete icons,
                    // so images can't be changed from this branch.
                    if (ViewModel.BlobFileRegistrationProperties.ImageLoader)
                    {
                        __builder.OpenComponent<Shared.SmallLoading>(128);
                        __builder.CloseComponent();
                    }
                    // The label is repeated in both branches, so the column shows the same heading
                    // whether or not a document exists.
                    if (string.IsNullOrEmpty(ViewModel.BlobFileRegistrationProperties.ImageUrl))
                    {
                        __builder.OpenElement(129, "div");
                        __builder.AddAttribute(130, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3");
                        __builder.OpenElement(131, "label");
                        __builder.AddAttribute(132, "class", "lable d-block");
                        __builder.AddContent(133, loc["Uploadregistrationdocument"]);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(134, "\r\n\r\n                            ");
                        __builder.OpenElement(135, "div");
                        // The class value is only whitespace, so this wrapper adds no styling.
                        __builder.AddAttribute(136, "class", "    ");
                        __builder.OpenElement(137, "img");
                        // Placeholder path is the configured base URL plus a fixed suffix. A base
                        // of "{base}" gives "{base}/CommonAppImages/no-image.svg".
                        __builder.AddAttribute(138, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/CommonAppImages/no-image.svg");
                        __builder.AddAttribute(139, "class", "img-fluid");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(140, "div");
                        __builder.AddAttribute(141, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3");
                        __builder.OpenElement(142, "label");
                        __builder.AddAttribute(143, "class", "lable d-block");
                        __builder.AddContent(144, loc["Uploadregistrationdocument"]);
                        __builder.CloseElement();
                        __builder.AddMarkupContent(145, "\r\n                            ");
                        __builder.OpenElement(146, "div");
                        __builder.AddAttribute(147, "class", "uploaded-img");
                        __builder.OpenElement(148, "img");
                        __builder.AddAttribute(149, "src", ViewModel.BlobFileRegistrationProperties.ImageUrl);
                        __builder.AddAttribute(150, "class", "img-fluid");
                        __builder.CloseElement();
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    // This column is drawn outside the registration if/else, so mileage always
                    // shows in read mode whatever the image state.
                    __builder.OpenElement(151, "div");
                    __builder.AddAttribute(152, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3 ");
                    __builder.OpenElement(153, "label");
                    __builder.AddAttribute(154, "class", "lable");
                    __builder.AddContent(155, loc["Mileage"]);
                    __builder.CloseElement();
                    __builder.AddMarkupContent(156, "\r\n                        ");
                    // The read-only layout still binds mileage two-way. If IsChangeEnabled is
                    // true, the value can be edited here even though IsChangeServices is false.
                    __builder.OpenComponent<TelerikNumericTextBox<Nullable<int>>>(157);
                    __builder.AddAttribute(158, "Min", (Nullable<int>)(0));
                    __builder.AddAttribute(159, "Label", ((string)(loc["Mileage"])));
                    __builder.AddAttribute(160, "Enabled", ViewModel.IsChangeEnabled);
                    __builder.AddAttribute(161, "Value", ViewModel.AccidentDamageDetailsResponse.Mileage);
                    __builder.AddAttribute(162, "ValueChanged", EventCallback.Factory.Create<Nullable<int>>(this, EventCallback.Factory.CreateInferred<Nullable<int>>(this, __value => ViewModel.AccidentDamageDetailsResponse.Mileage = __value, ViewModel.AccidentDamageDetailsResponse.Mileage)));
                    __builder.AddAttribute(163, "ValueExpression", (Expression<Func<Nullable<int>>>)(() => ViewModel.AccidentDamageDetailsResponse.Mileage));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                    __builder.AddMarkupContent(164, "\r\n                    ");
                    __builder.OpenElement(165, "div");
                    // mt-4 moves the car-plate column down to line up with the labelled columns
                    // next to it, since this column has no label of its own.
                    __builder.AddAttribute(166, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3 mt-4");
                    if (ViewModel.BlobFileCarPlateProperties.ImageLoader)
                    {
                        __builder.OpenComponent<Shared.SmallLoading>(167);
                        __builder.CloseComponent();
                    }
                    // With no car-plate URL the shared placeholder image is shown, built the same
                    // way as the registration placeholder.
                    if (string.IsNullOrEmpty(ViewModel.BlobFileCarPlateProperties.ImageUrl))
                    {
                        __builder.OpenElement(168, "div");
                        __builder.AddAttribute(169, "class", "mt-1");
                        __builder.OpenElement(170, "img");
                        __builder.AddAttribute(171, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/CommonAppImages/no-image.svg");
                        __builder.AddAttribute(172, "class", "img-fluid");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    else
                    {
                        __builder.OpenElement(173, "div");
                        __builder.AddAttribute(174, "class", "uploaded-img");
                        __builder.OpenElement(175, "img");
                        __builder.AddAttribute(176, "src", ViewModel.BlobFileCarPlateProperties.ImageUrl);
                        __builder.AddAttribute(177, "class", "img-fluid");
                        __builder.CloseElement();
                        __builder.CloseElement();
                    }
                    __builder.CloseElement();
                }
                // Closes the row opened for the vehicle fields; both layouts have put their
                // columns or cards inside it by now.
                __builder.CloseElement();
            }
            // Closes the card-body and then the outermost card opened at the top of the method.
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
