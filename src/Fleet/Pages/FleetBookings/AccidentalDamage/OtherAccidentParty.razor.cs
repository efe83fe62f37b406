/*
 * Renders the details card for the other party in an accidental-damage booking, but only when the
 * loaded responsible-party response says another car was involved. A header button switches
 * between an editable form and a read-only view, and the form fields are two-way bound straight
 * onto ViewModel.GetAccidentalDamageResponsiblePartyResponse. Image slots for the business card
 * and the accident photos show an upload picker or a preview, driven by each slot's ImageUrl and
 * ImageLoader. Saving, mode switching, uploads and removals are handed to handlers the component
 * inherits from OtherAccidentPartyBase. The whole tree is written by hand in BuildRenderTree
 * instead of Razor markup.
 */
using System;
using System.Linq.Expressions;
using Application.Models;
using Application.Models.RequestModel;
using Application.Models.ResponseModel;
using Fleet.Environments;
using Fleet.Resources.AccidentDamage;
using Fleet.Shared;
using global::Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Only authenticated users can reach this page, and it is served at the given route. State and
    /// handlers such as ViewModel, Save, OnChangeServices and the photo handlers come from the base
    /// class.
    /// </summary>
    [Authorize]
    [Route("/other-accident-party-details")]
    public class OtherAccidentParty : OtherAccidentPartyBase
    {
        /// <summary>
        /// Supplies the localized labels for this card, looked up by key, such as "OtherParty",
        /// "Licenseplate" and "whoFault".
        /// </summary>
        [Inject] private IStringLocalizer<ResourceDamage> loc { get; set; } = default!;
        [Inject] IStringLocalizer<Resources.Bookings.ResourceMainBookings> locMainBookings { get; set; }
        /// <summary>
        /// Supplies the header button caption, using the shared "save" or "change" key.
        /// </summary>
        [Inject] IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        /// <summary>
        /// Used only to build the URL of the "no image" placeholder in the read-only view, from
        /// AzureBlobStorageBaseUrl.
        /// </summary>
        [Inject] private IProductEnvironment ProductEnvironment { get; set; } = default!;

        /// <summary>
        /// Builds the render tree by hand. Each numeric argument is a sequence number that Blazor's
        /// diffing uses to match a call site between renders. Keep existing numbers fixed, and give
        /// any new call site a number that no other call site in this method already uses. Every
        /// OpenElement/OpenComponent needs its matching Close call, or the tree shifts and later
        /// frames attach to the wrong parent.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The null-conditional plus "?? false" folds two cases into "render nothing": no
            // response loaded yet, and a response where no other car took part. Past the early
            // return the response is known to be non-null, so the rest of the method can
            // dereference it without checks.
            bool anotherCarInvolved = ViewModel.GetAccidentalDamageResponsiblePartyResponse?.IsAnotherCarInvolved ?? false;
            if (!anotherCarInvolved)
            {
                return;
            }

            // Outer card container. It stays open until the final CloseElement at the end of the
            // method.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mt-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header pb-3");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-12 heading align-items-center d-flex");
            builder.OpenElement(8, "h6");
            builder.AddAttribute(9, "class", "d-flex");
            builder.AddContent(10, loc["OtherParty"].Value);
            builder.CloseElement();
            // The header button uses the distinct 900-range sequence numbers, so it never clashes
            // with the numbers used in the body below.
            builder.OpenElement(900, "button");
            builder.AddAttribute(901, "type", "button");
            builder.AddAttribute(902, "class", "btn btn-border ml-auto");
            // The handler is picked at render time. In edit mode the button calls Save, otherwise
            // it calls OnChangeServices. Because the callback is rebuilt on each render, the
            // button follows the current IsChangeServices value after a re-render.
            builder.AddAttribute(903, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.IsChangeServices ? Save : OnChangeServices));
            // Caption matches the handler chosen above: "save" while editing, "change" while
            // read-only.
            builder.AddContent(904, locCommon[ViewModel.IsChangeServices ? "save" : "change"]);
            builder.CloseElement();
            // These three closes end the heading column, the row and the card-header, in that
            // order. The h6 and the button were already closed above.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            // Whitespace markup only. It mirrors the spacing of the Razor layout and has no effect
            // on behaviour.
            builder.AddMarkupContent(11, "\r\n        ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-body");
            // While ViewModel.Loader is true, the body shows only a spinner and none of the form
            // or photo markup is built.
            if (ViewModel.Loader)
            {
                builder.OpenComponent<SmallLoading>(14);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "row");
                // IsChangeServices chooses between the editable branch, with upload and delete
                // controls, and the read-only branch, where fields follow IsChangeEnabled. Both
                // branches render the same fields in the same order but use separate sequence
                // ranges.
                if (ViewModel.IsChangeServices)
                {
                    // Editable form
                    builder.OpenElement(17, "div");
                    builder.AddAttribute(18, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12");
                    builder.OpenElement(19, "label");
                    builder.AddAttribute(20, "class", "lable");
                    builder.AddContent(21, loc["Licenseplate"].Value);
                    // The red asterisk is visual only. Nothing in this method enforces that the
                    // field is filled.
                    builder.AddMarkupContent(22, "<span class=\"text-red\">*</span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(23, "\r\n                            ");
                    builder.OpenComponent<TelerikTextBox>(24);
                    builder.AddAttribute(25, "Class", "form-control");
                    builder.AddAttribute(26, "Width", "100%");
                    builder.AddAttribute(27, "Placeholder", loc["Licenseplate"].Value);
                    // Value, ValueChanged and ValueExpression together form Blazor two-way
                    // binding, the same as @bind-Value. Each keystroke committed by the textbox
                    // writes into the response object held by ViewModel. ValueExpression tells
                    // form validation which model property this input represents.
                    builder.AddAttribute(28, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyLicencePlateNumber);
                    builder.AddAttribute(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyLicencePlateNumber = value));
                    builder.AddAttribute(30, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyLicencePlateNumber));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(31, "\r\n                        ");

                    builder.OpenElement(32, "div");
                    builder.AddAttribute(33, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12");
                    builder.OpenElement(34, "label");
                    builder.AddAttribute(35, "class", "lable");
                    builder.AddContent(36, loc["Insurancecompanyname"].Value);
                    builder.AddMarkupContent(37, "<span class=\"text-red\">*</span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(38, "\r\n                            ");
                    builder.OpenComponent<TelerikTextBox>(39);
                    builder.AddAttribute(40, "Class", "form-control");
                    builder.AddAttribute(41, "Width", "100%");
                    builder.AddAttribute(42, "Placeholder", loc["Insurancecompanyname"].Value);
                    // Same binding pattern, targeting the OtherPartyInsuraneCompanyName property
                    // as it is spelled on the model.
                    builder.AddAttribute(43, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyInsuraneCompanyName);
                    builder.AddAttribute(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyInsuraneCompanyName = value));
                    builder.AddAttribute(45, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyInsuraneCompanyName));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(46, "\r\n                        ");

                    builder.OpenElement(47, "div");
                    builder.AddAttribute(48, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12 mt-3");
                    builder.OpenElement(49, "label");
                    builder.AddAttribute(50, "class", "lable");
                    builder.AddContent(51, loc["Drivername"].Value);
                    builder.AddMarkupContent(52, "<span class=\"text-red\">*</span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(53, "\r\n                            ");
                    builder.OpenComponent<TelerikTextBox>(54);
                    builder.AddAttribute(55, "Class", "form-control");
                    builder.AddAttribute(56, "Width", "100%");
                    builder.AddAttribute(57, "Placeholder", loc["Drivername"].Value);
                    // Driver name is bound the same way. This column adds mt-3 so it sits below
                    // the first row of two columns.
                    builder.AddAttribute(58, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyDriverName);
                    builder.AddAttribute(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyDriverName = value));
                    builder.AddAttribute(60, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyDriverName));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(61, "\r\n                        ");

                    builder.OpenElement(62, "div");
                    builder.AddAttribute(63, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12 mt-3");
                    builder.OpenElement(64, "label");
                    builder.AddAttribute(65, "class", "lable");
                    // Business-card section. The question-mark icon is static markup with no
                    // handler attached here.
                    builder.AddContent(66, loc["businesscard"].Value);
                    builder.AddContent(67, " ");
                    builder.AddMarkupContent(68, "<span><i class='bx bx-question-mark'></i></span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(69, "\r\n                            ");
                    builder.OpenElement(70, "div");
                    builder.AddAttribute(71, "class", "row");
                    builder.OpenElement(72, "div");
                    builder.AddAttribute(73, "class", "col-md-6 col-sm-4 col-6");
                    // The spinner check and the URL check below are separate ifs, not an if/else.
                    // With ImageLoader true and ImageUrl still empty, both the spinner and the
                    // file picker render together. With ImageLoader true and a URL set, the
                    // spinner shows above the preview.
                    if (ViewModel.BlobFileOtherCarPlateProperties.ImageLoader)
                    {
                        builder.OpenComponent<SmallLoading>(74);
                        builder.CloseComponent();
                    }
                    // An empty or null ImageUrl means no business-card image yet, so an upload
                    // picker is offered. Otherwise the stored image is previewed with a delete
                    // icon.
                    if (string.IsNullOrEmpty(ViewModel.BlobFileOtherCarPlateProperties.ImageUrl))
                    {
                        builder.OpenElement(75, "div");
                        builder.AddAttribute(76, "class", "upload-img car-dummy-img");
                        builder.OpenComponent<TelerikFileSelect>(77);
                        // The business-card picker uses its own extension list,
                        // AllowedCarPlateExtensions, separate from the AllowedExtensions used for
                        // accident photos below.
                        builder.AddAttribute(78, "AllowedExtensions", ViewModel.AllowedCarPlateExtensions);
                        // Single selection, so each pick hands at most one file to the handler.
                        builder.AddAttribute(79, "Multiple", false);
                        // The selected file goes to OnCarPlateSelectHandler. Any upload, loader
                        // toggling or URL assignment happens there, not in this method.
                        builder.AddAttribute(80, "OnSelect", EventCallback.Factory.Create<FileSelectEventArgs>(this, args => OnCarPlateSelectHandler(args)));
                        builder.AddAttribute(81, "Class", "telerik-upload");
                        builder.CloseComponent();
                        // Overlay and upload icon sit on top of the hidden Telerik picker inside
                        // the same upload-img container, so a click anywhere on the tile opens the
                        // file dialog.
                        builder.AddMarkupContent(82, "\r\n                                            <div class=\"upload-img-overlay\"></div>\r\n                                            ");
                        builder.AddMarkupContent(83, "<div class=\"Upload-document\"><i class='bx bx-upload'></i></div>");
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(84, "div");
                        builder.AddAttribute(85, "class", "uploaded-img");
                        builder.OpenElement(86, "span");
                        builder.AddAttribute(87, "class", "delete-icon");
                        // The delete icon passes the same BlobFileOtherCarPlateProperties object
                        // that this block reads. Once the handler clears its ImageUrl, the next
                        // render shows the upload picker again.
                        builder.AddAttribute(88, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveCarPlatePhoto(ViewModel.BlobFileOtherCarPlateProperties)));
                        builder.AddMarkupContent(89, "<i class=\"bx bx-trash\"></i>");
                        builder.CloseElement();
                        builder.AddMarkupContent(90, "\r\n                                            ");
                        builder.OpenElement(91, "img");
                        builder.AddAttribute(92, "src", ViewModel.BlobFileOtherCarPlateProperties.ImageUrl);
                        builder.AddAttribute(93, "class", "img-fluid");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // Closes the image column, the inner row and the business-card column.
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(94, "\r\n                        ");

                    builder.OpenElement(95, "div");
                    builder.AddAttribute(96, "class", "col-xl-12 col-lg-12 col-md-12 col-sm-12 col-12 mt-3");
                    builder.OpenElement(97, "label");
                    builder.AddAttribute(98, "class", "lable");
                    builder.AddContent(99, loc["OtherPartyCar"].Value);
                    builder.AddContent(100, " ");
                    builder.AddMarkupContent(101, "<span><i class='bx bx-question-mark'></i></span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(102, "\r\n                            ");
                    builder.OpenElement(103, "div");
                    builder.AddAttribute(104, "class", "row");
                    // One tile per entry in OtherPartyAccidentPhotos. The list holds the slots, so
                    // the number of tiles is the list's length, whether or not each slot has an
                    // image. The loop body reuses the same sequence numbers on every pass, which
                    // Blazor allows. Without @key, tiles are matched by position, so reordering
                    // the list re-renders tiles in place.
                    foreach (AzureBlobStorageModel item in ViewModel.OtherPartyAccidentPhotos)
                    {
                        builder.OpenElement(105, "div");
                        builder.AddAttribute(106, "class", "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6");
                        // As with the business card, the spinner and the picker or preview are
                        // independent checks, so a loading slot can show both.
                        if (item.ImageLoader)
                        {
                            builder.OpenComponent<SmallLoading>(107);
                            builder.CloseComponent();
                        }
                        if (string.IsNullOrEmpty(item.ImageUrl))
                        {
                            builder.OpenElement(108, "div");
                            builder.AddAttribute(109, "class", "upload-img car-dummy-img ");
                            builder.OpenComponent<TelerikFileSelect>(110);
                            // Accident photos use AllowedExtensions rather than the car-plate
                            // list.
                            builder.AddAttribute(111, "AllowedExtensions", ViewModel.AllowedExtensions);
                            // The lambda captures the loop variable, and C# foreach gives each
                            // pass its own variable, so every picker reports its own slot to
                            // OnOtherPartyAccidentPhotosHandler along with the file.
                            builder.AddAttribute(112, "OnSelect", EventCallback.Factory.Create<FileSelectEventArgs>(this, args => OnOtherPartyAccidentPhotosHandler(args, item)));
                            builder.AddAttribute(113, "Multiple", false);
                            builder.AddAttribute(114, "Class", "telerik-upload");
                            builder.CloseComponent();
                            builder.AddMarkupContent(115, "\r\n                                                <div class=\"upload-img-overlay\"></div>\r\n                                                ");
                            builder.AddMarkupContent(116, "<div class=\"Upload-document\"><i class='bx bx-upload'></i></div>");
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(117, "div");
                            builder.AddAttribute(118, "class", "upload-img");
                            builder.OpenElement(119, "span");
                            builder.AddAttribute(120, "class", "delete-icon");
                            // Deletion targets the same captured item, so removing one photo
                            // affects only that tile's slot.
                            builder.AddAttribute(121, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveOtherPartyAccidentPhotos(item)));
                            builder.AddMarkupContent(122, "<i class=\"bx bx-trash\"></i>");
                            builder.CloseElement();
                            builder.AddMarkupContent(123, "\r\n                                                ");
                            builder.OpenElement(124, "img");
                            builder.AddAttribute(125, "src", item.ImageUrl);
                            builder.AddAttribute(126, "class", "img-fluid");
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        // Each tile's caption is the localized "Accident" text followed by a space
                        // and the slot's PhotoNo. For example, PhotoNo 3 gives "Accident 3" when
                        // the resource text is "Accident".
                        builder.OpenElement(127, "h6");
                        builder.AddAttribute(128, "class", "upload-img-name");
                        builder.AddContent(129, loc["Accident"].Value);
                        builder.AddContent(130, " ");
                        builder.AddContent(131, item.PhotoNo);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    // Closes the photo row and the section column.
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.OpenElement(132, "div");
                    builder.AddAttribute(133, "class", "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3");
                    builder.OpenElement(134, "label");
                    builder.AddAttribute(135, "class", "d-block ");
                    builder.AddContent(136, loc["whoFault"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(137, "\r\n                            ");
                    // Fault choice is a radio group over ViewModel.MetaDataResponse. Each option's
                    // Id property is its value and DisplayValue its label.
                    builder.OpenComponent<TelerikRadioGroup<MetaDataModel, int?>>(138);
                    builder.AddAttribute(139, "Data", ViewModel.MetaDataResponse);
                    builder.AddAttribute(140, "ValueField", "Id");
                    builder.AddAttribute(141, "TextField", "DisplayValue");
                    builder.AddAttribute(142, "LabelPosition", RadioGroupLabelPosition.Before);
                    builder.AddAttribute(143, "Layout", RadioGroupLayout.Horizontal);
                    // Bound as int?, so a null ResponsiblePartyId renders with no option selected.
                    // Picking an option writes that option's Id back onto the response.
                    builder.AddAttribute(144, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.ResponsiblePartyId);
                    builder.AddAttribute(145, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.ResponsiblePartyId = value));
                    builder.AddAttribute(146, "ValueExpression", (Expression<Func<int?>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.ResponsiblePartyId));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                else
                {
                    // Read-only view
                    builder.OpenElement(147, "div");
                    // Read-only branch. It shows the same fields, but editing is governed by
                    // ViewModel.IsChangeEnabled instead of being removed. The mb-3 spacing
                    // replaces the mt-3 used in the editable layout.
                    builder.AddAttribute(148, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12 mb-3");
                    builder.OpenElement(149, "label");
                    builder.AddAttribute(150, "class", "lable");
                    builder.AddContent(151, loc["Licenseplate"].Value);
                    builder.AddMarkupContent(152, "<span class=\"text-red\">*</span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(153, "\r\n                            ");
                    builder.OpenComponent<TelerikTextBox>(154);
                    builder.AddAttribute(155, "Class", "form-control");
                    // With IsChangeEnabled false the textbox is disabled. The binding below is
                    // still wired, so any value change made while it is enabled lands on the
                    // response just as in edit mode.
                    builder.AddAttribute(156, "Enabled", ViewModel.IsChangeEnabled);
                    builder.AddAttribute(157, "Width", "100%");
                    builder.AddAttribute(158, "Placeholder", loc["Licenseplate"].Value);
                    builder.AddAttribute(159, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyLicencePlateNumber);
                    builder.AddAttribute(160, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyLicencePlateNumber = value));
                    builder.AddAttribute(161, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyLicencePlateNumber));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(162, "\r\n                        ");

                    builder.OpenElement(163, "div");
                    builder.AddAttribute(164, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12 mb-3");
                    builder.OpenElement(165, "label");
                    builder.AddAttribute(166, "class", "lable");
                    builder.AddContent(167, loc["Insurancecompanyname"].Value);
                    builder.AddMarkupContent(168, "<span class=\"text-red\">*</span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(169, "\r\n                            ");
                    builder.OpenComponent<TelerikTextBox>(170);
                    builder.AddAttribute(171, "Class", "form-control");
                    // Insurance company field, disabled or enabled by the same IsChangeEnabled
                    // flag.
                    builder.AddAttribute(172, "Enabled", ViewModel.IsChangeEnabled);
                    builder.AddAttribute(173, "Width", "100%");
                    builder.AddAttribute(174, "Placeholder", loc["Insurancecompanyname"].Value);
                    builder.AddAttribute(175, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyInsuraneCompanyName);
                    builder.AddAttribute(176, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyInsuraneCompanyName = value));
                    builder.AddAttribute(177, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyInsuraneCompanyName));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(178, "\r\n                        ");

                    builder.OpenElement(179, "div");
                    builder.AddAttribute(180, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12 mb-3");
                    builder.OpenElement(181, "label");
                    builder.AddAttribute(182, "class", "lable");
                    builder.AddContent(183, loc["Drivername"].Value);
                    builder.AddMarkupContent(184, "<span class=\"text-red\">*</span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(185, "\r\n                            ");
                    builder.OpenComponent<TelerikTextBox>(186);
                    builder.AddAttribute(187, "Class", "form-control");
                    // Driver name field, also governed by IsChangeEnabled.
                    builder.AddAttribute(188, "Enabled", ViewModel.IsChangeEnabled);
                    builder.AddAttribute(189, "Width", "100%");
                    builder.AddAttribute(190, "Placeholder", loc["Drivername"].Value);
                    builder.AddAttribute(191, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyDriverName);
                    builder.AddAttribute(192, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyDriverName = value));
                    builder.AddAttribute(193, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.OtherPartyDriverName));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(194, "\r\n                        ");

                    builder.OpenElement(195, "div");
                    builder.AddAttribute(196, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 col-12 mb-3");
                    builder.OpenElement(197, "label");
                    builder.AddAttribute(198, "class", "lable");
                    builder.AddContent(199, loc["businesscard"].Value);
                    builder.AddContent(200, " ");
                    builder.AddMarkupContent(201, "<span><i class='bx bx-question-mark'></i></span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(202, "\r\n                            ");
                    builder.OpenElement(203, "div");
                    builder.AddAttribute(204, "class", "row");
                    builder.OpenElement(205, "div");
                    builder.AddAttribute(206, "class", "col-md-6 col-sm-4 col-6");
                    // The spinner and image checks are independent here too, so a loading image
                    // can show the spinner beside the placeholder.
                    if (ViewModel.BlobFileOtherCarPlateProperties.ImageLoader)
                    {
                        builder.OpenComponent<SmallLoading>(207);
                        builder.CloseComponent();
                    }
                    if (string.IsNullOrEmpty(ViewModel.BlobFileOtherCarPlateProperties.ImageUrl))
                    {
                        builder.OpenElement(208, "img");
                        // With no stored business-card image, the read-only view shows a shared
                        // "no image" SVG from the blob storage base URL instead of an upload
                        // picker.
                        builder.AddAttribute(209, "src", $"{ProductEnvironment.AzureBlobStorageBaseUrl}/CommonAppImages/no-image.svg");
                        builder.AddAttribute(210, "class", "img-fluid");
                        builder.CloseElement();
                    }
                    else
                    {
                        // The stored image is previewed without a delete icon, so nothing in the
                        // read-only view can remove it.
                        builder.OpenElement(211, "div");
                        builder.AddAttribute(212, "class", "uploaded-img");
                        builder.OpenElement(213, "img");
                        builder.AddAttribute(214, "src", ViewModel.BlobFileOtherCarPlateProperties.ImageUrl);
                        builder.AddAttribute(215, "class", "img-fluid");
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(216, "\r\n                        ");

                    builder.OpenElement(217, "div");
                    builder.AddAttribute(218, "class", "col-xl-12 col-lg-12 col-md-12 col-sm-12 col-12 mt-3");
                    builder.OpenElement(219, "label");
                    builder.AddAttribute(220, "class", "lable");
                    builder.AddContent(221, loc["OtherPartyCar"].Value);
                    builder.AddContent(222, " ");
                    builder.AddMarkupContent(223, "<span><i class='bx bx-question-mark'></i></span>");
                    builder.CloseElement();
                    builder.AddMarkupContent(224, "\r\n                            ");
                    builder.OpenElement(225, "div");
                    builder.AddAttribute(226, "class", "row");
                    // Same slot list as the editable branch, shown without pickers or delete
                    // icons. Empty slots get the placeholder image, so the tile count still equals
                    // the list length.
                    foreach (AzureBlobStorageModel photo in ViewModel.OtherPartyAccidentPhotos)
                    {
                        builder.OpenElement(227, "div");
                        builder.AddAttribute(228, "class", "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6");
                        if (photo.ImageLoader)
                        {
                            builder.OpenComponent<SmallLoading>(229);
                            builder.CloseComponent();
                        }
                        if (string.IsNullOrEmpty(photo.ImageUrl))
                        {
                            builder.OpenElement(230, "img");
                            // Same placeholder path as the business card, built from
                            // ProductEnvironment.AzureBlobStorageBaseUrl.
                            builder.AddAttribute(231, "src", $"{ProductEnvironment.AzureBlobStorageBaseUrl}/CommonAppImages/no-image.svg");
                            builder.AddAttribute(232, "class", "img-fluid");
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(233, "div");
                            builder.AddAttribute(234, "class", "upload-img");
                            builder.OpenElement(235, "img");
                            builder.AddAttribute(236, "src", photo.ImageUrl);
                            builder.AddAttribute(237, "class", "img-fluid");
                            builder.CloseElement();
                            builder.CloseElement();
                        }
                        // The caption format matches the editable tiles, so a slot keeps the same
                        // label in both modes.
                        builder.OpenElement(238, "h6");
                        builder.AddAttribute(239, "class", "upload-img-name");
                        builder.AddContent(240, loc["Accident"].Value);
                        builder.AddContent(241, " ");
                        builder.AddContent(242, photo.PhotoNo);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();

                    // The fault selector spans the full width here, with col-12, unlike the
                    // narrower column in edit mode.
                    builder.OpenElement(243, "div");
                    builder.AddAttribute(244, "class", "col-12");
                    builder.OpenElement(245, "label");
                    builder.AddAttribute(246, "class", "d-block");
                    builder.AddContent(247, loc["whoFault"].Value);
                    builder.CloseElement();
                    builder.AddMarkupContent(248, "\r\n                            ");
                    builder.OpenComponent<TelerikRadioGroup<MetaDataModel, int?>>(249);
                    builder.AddAttribute(250, "Data", ViewModel.MetaDataResponse);
                    // Disabled unless IsChangeEnabled is set. When enabled, a selection still
                    // writes ResponsiblePartyId through the binding below.
                    builder.AddAttribute(251, "Enabled", ViewModel.IsChangeEnabled);
                    builder.AddAttribute(252, "ValueField", "Id");
                    builder.AddAttribute(253, "TextField", "DisplayValue");
                    builder.AddAttribute(254, "LabelPosition", RadioGroupLabelPosition.Before);
                    builder.AddAttribute(255, "Layout", RadioGroupLayout.Horizontal);
                    builder.AddAttribute(256, "Value", ViewModel.GetAccidentalDamageResponsiblePartyResponse.ResponsiblePartyId);
                    builder.AddAttribute(257, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => ViewModel.GetAccidentalDamageResponsiblePartyResponse.ResponsiblePartyId = value));
                    builder.AddAttribute(258, "ValueExpression", (Expression<Func<int?>>)(() => ViewModel.GetAccidentalDamageResponsiblePartyResponse.ResponsiblePartyId));
                    builder.CloseComponent();
                    builder.CloseElement();
                }
                // Closes the row opened for whichever branch ran.
                builder.CloseElement();
            }
            // These two closes end card-body and then the outer card. They run after either the
            // spinner or the form.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
