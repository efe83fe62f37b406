/*
 * Renders one card of an authorized page that shows an accident's date and time, its place, and
 * four groups of photo tiles, built by hand with RenderTreeBuilder. BuildRenderTree picks an edit
 * layout or a view layout from ViewModel.IsChangeServices. Both layouts call the same three
 * helpers. In edit mode the photo helper receives select and remove callbacks, so tiles become
 * upload slots and delete buttons; in view mode those callbacks are left out. The date and place
 * fields bind two-way into ViewModel.AccidentDamageDetailsResponse. Nothing is persisted until the
 * header button triggers Save from the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Application.Models;
using Fleet.Environments;
using Fleet.Services;
using Fleet.Shared;
using Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// The route is matched literally, so links and navigation must use the path exactly as spelled
    /// here.
    /// </summary>
    [Authorize]
    [Route("/accidantal-scence-and-damage")]
    public class AccidentalSceneAndDamage : AccidentalSceneAndDamageBase
    {
        /// <summary>
        /// Supplies the field labels, section headings and caption prefixes by resource key.
        /// </summary>
        [Inject] IStringLocalizer<Fleet.Resources.AccidentDamage.ResourceDamage> loc { get; set; }
        [Inject] IStringLocalizer<Fleet.Resources.Bookings.ResourceMainBookings> locMainBookings { get; set; }
        /// <summary>
        /// Used only for the header button's "save" and "change" texts.
        /// </summary>
        [Inject] IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }
        /// <summary>
        /// Read only for AzureBlobStorageBaseUrl, which prefixes the placeholder image shown in
        /// empty read-only tiles.
        /// </summary>
        [Inject] IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are fixed per call site so the renderer can diff the trees between
        /// renders. Each helper call gets its own number (20–25 in edit mode, 30–35 in view mode),
        /// and the helpers restart at 0 inside their own regions.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mt-3");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header pb-3");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-sm-12 heading align-items-center d-flex");
            builder.OpenElement(8, "h6");
            builder.AddAttribute(9, "class", "d-flex");
            builder.AddContent(10, (string)loc["Accidentalscene"]);
            builder.CloseElement();
            // The button uses the 900 range so its sequence numbers stay apart from the 0–35 used
            // by the rest of this method.
            builder.OpenElement(900, "button");
            builder.AddAttribute(901, "type", "button");
            builder.AddAttribute(902, "class", "btn btn-border ml-auto");
            builder.AddAttribute(903, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ViewModel.IsChangeServices ? Save : OnChangeServices));
            builder.AddContent(904, locCommon[ViewModel.IsChangeServices ? "save" : "change"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card-body");
            // While Loader is true, a spinner replaces the whole body, but the header button above
            // is still rendered.
            if (ViewModel.Loader)
            {
                builder.OpenComponent<SmallLoading>(13);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "row");

                // Edit layout: date and place get enabled = null, so no Enabled attribute is
                // passed and the components keep their default. Every photo section gets both
                // select and remove callbacks.
                if (ViewModel.IsChangeServices)
                {
                    builder.OpenElement(16, "div");
                    builder.AddAttribute(17, "class", "col-12");
                    builder.OpenElement(18, "div");
                    builder.AddAttribute(19, "class", "row");

                    RenderAccidentDateTime(builder, 20, "col-xl-4 col-md-4 col-sm-4 col-12 mb-3", null);
                    RenderAccidentPlace(builder, 21, "col-xl-8 col-md-8 col-sm-8 col-12 mb-3", null);
                    // The caption lambda runs once per tile. For PhotoNo 3 it yields the localized
                    // "Accident" text followed by " photo 3".
                    RenderPhotoSection(builder, 22, "col-12 mb-3", "lable d-block", "AccidentScenePhoto",
                        ViewModel.ImageAccidentScenePhotos, "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6",
                        "upload-img car-dummy-img", "uploaded-img w-auto",
                        item => $"{loc["Accident"]} photo {item.PhotoNo}",
                        (args, item) => OnAccidentSenceSelectHandler(args, item),
                        item => RemoveAccidentPhoto(item));

                    builder.CloseElement();
                    builder.CloseElement();

                    // Car overview and damage detail tiles are captioned with each item's
                    // MetadataDisplyValue instead of a number.
                    RenderPhotoSection(builder, 23, "col-xl-4 col-md-6 col-sm-12 col-12 mb-3", "d-block", "CarPhotos",
                        ViewModel.ImageCarOverviewPhotos, "col-md-6 col-sm-4 col-6",
                        "upload-img car-dummy-img ", "uploaded-img w-auto",
                        item => item.MetadataDisplyValue,
                        (args, item) => OnCarOverviewSelectHandler(args, item),
                        item => RemoveCarOverviewPhoto(item));

                    RenderPhotoSection(builder, 24, "col-xl-4 col-md-6 col-sm-12 col-12 mb-3", null, "DamagePhotos",
                        ViewModel.ImageDamageDetailPhotos, "col-md-6 col-sm-4 col-6",
                        "upload-img car-dummy-img ", "uploaded-img w-auto",
                        item => item.MetadataDisplyValue,
                        (args, item) => OnDamageDetailSelectHandler(args, item),
                        item => RemoveDamageDetailPhoto(item));

                    RenderPhotoSection(builder, 25, "col-xl-12 col-12 mb-3", null, "AdditionalPhotos",
                        ViewModel.ImageAdditionalPhotos, "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6",
                        "upload-img car-dummy-img ", "upload-img w-auto",
                        item => $"{loc["AdditionalPhotos"]} {item.PhotoNo}",
                        (args, item) => OnAdditionalPhotosSelectHandler(args, item),
                        item => RemoveAdditionalPhoto(item));
                }
                else
                {
                    // View layout: date and place are enabled exactly as ViewModel.IsChangeEnabled
                    // says. The photo sections get no callbacks, so they only display images.
                    builder.OpenElement(26, "div");
                    builder.AddAttribute(27, "class", "col-12");
                    builder.OpenElement(28, "div");
                    builder.AddAttribute(29, "class", "row");

                    RenderAccidentDateTime(builder, 30, "col-xl-4 col-sm-4 col-12 mb-3", ViewModel.IsChangeEnabled);
                    RenderAccidentPlace(builder, 31, "col-xl-8 col-sm-8 col-12 mb-3", ViewModel.IsChangeEnabled);

                    builder.CloseElement();
                    builder.CloseElement();

                    // A null uploadClass is fine here, because the upload wrapper that uses it is
                    // emitted only when the section is editable.
                    RenderPhotoSection(builder, 32, "col-12 mb-3", "lable", "AccidentScenePhoto",
                        ViewModel.ImageAccidentScenePhotos, "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6",
                        null, "uploaded-img w-auto",
                        item => $"{loc["Accident"]} photo {item.PhotoNo}");

                    RenderPhotoSection(builder, 33, "col-xl-4 col-md-6 col-sm-12 col-12 mb-3", null, "CarPhotos",
                        ViewModel.ImageCarOverviewPhotos, "col-md-6 col-sm-4 col-6",
                        null, "uploaded-img w-auto",
                        item => item.MetadataDisplyValue);

                    RenderPhotoSection(builder, 34, "col-xl-4 col-md-6 col-sm-12 col-12 mb-3", null, "DamagePhotos",
                        ViewModel.ImageDamageDetailPhotos, "col-md-6 col-sm-4 col-6",
                        null, "uploaded-img w-auto",
                        item => item.MetadataDisplyValue);

                    RenderPhotoSection(builder, 35, "col-xl-12 col-12 mb-3", null, "AdditionalPhotos",
                        ViewModel.ImageAdditionalPhotos, "col-xl-2 col-lg-3 col-md-3 col-sm-4 col-6",
                        null, "upload-img w-auto",
                        item => $"{loc["AdditionalPhotos"]} {item.PhotoNo}");
                }

                // Closes the row opened before the mode branch, so both layouts share this
                // wrapper.
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Passing null for enabled omits the Enabled attribute entirely, which differs from
        /// passing false. Max is today at 23:59 by the process's local clock. For example, on the
        /// 10th, dates on the 11th and later cannot be picked.
        /// </summary>
        private void RenderAccidentDateTime(RenderTreeBuilder builder, int sequence, string columnClass, bool? enabled)
        {
            // The region gives this helper its own sequence space, so its 0–13 cannot clash with
            // the caller's numbers.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);

            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "lable d-block");
            builder.AddContent(4, (string)loc["AccidentDateTime"]);
            // The red asterisk only marks the field as required visually; no check is made here.
            builder.AddMarkupContent(5, "<span class=\"text-red\">*</span>");
            builder.CloseElement();

            builder.OpenComponent<TelerikDateTimePicker<DateTime?>>(6);
            builder.AddAttribute(7, "Format", "dd-MM-yyyy HH:mm");
            builder.AddAttribute(8, "Width", "100%");
            builder.AddAttribute(9, "Max", DateTime.Today.AddHours(23).AddMinutes(59));
            if (enabled.HasValue)
            {
                builder.AddAttribute(10, "Enabled", enabled.Value);
            }
            // Value, ValueChanged and ValueExpression together are the three attributes two-way
            // component binding expands to. ValueExpression tells the component which field it is
            // bound to, for validation.
            builder.AddAttribute(11, "Value", ViewModel.AccidentDamageDetailsResponse.AccidentDateTime);
            // Each change is written straight into the response object held by the view model.
            // Nothing is saved until Save runs.
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this,
                value => ViewModel.AccidentDamageDetailsResponse.AccidentDateTime = value));
            builder.AddAttribute(13, "ValueExpression",
                (Expression<Func<DateTime?>>)(() => ViewModel.AccidentDamageDetailsResponse.AccidentDateTime));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses the same optional-Enabled and three-attribute binding pattern as the date field,
        /// applied to the free-text address or description.
        /// </summary>
        private void RenderAccidentPlace(RenderTreeBuilder builder, int sequence, string columnClass, bool? enabled)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);

            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", "lable");
            builder.AddContent(4, (string)loc["AccidentPlace"]);
            builder.AddMarkupContent(5, "<span class=\"text-red\">*</span>");
            builder.CloseElement();

            builder.OpenComponent<TelerikTextArea>(6);
            builder.AddAttribute(7, "AutoSize", true);
            builder.AddAttribute(8, "Placeholder", (string)loc["AccidentPlace"]);
            if (enabled.HasValue)
            {
                builder.AddAttribute(9, "Enabled", enabled.Value);
            }
            builder.AddAttribute(10, "Value", ViewModel.AccidentDamageDetailsResponse.DescriptionOrAddress);
            builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this,
                value => ViewModel.AccidentDamageDetailsResponse.DescriptionOrAddress = value));
            builder.AddAttribute(12, "ValueExpression",
                (Expression<Func<string>>)(() => ViewModel.AccidentDamageDetailsResponse.DescriptionOrAddress));
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Editability depends only on whether onSelect is non-null. The edit layout passes both
        /// callbacks and the view layout passes neither. labelKey is looked up in loc to produce
        /// the section heading.
        /// </summary>
        private void RenderPhotoSection(RenderTreeBuilder builder, int sequence, string columnClass, string labelClass,
            string labelKey, IEnumerable<AzureBlobStorageModel> photos, string itemClass, string uploadClass,
            string uploadedClass, Func<AzureBlobStorageModel, string> caption,
            Func<FileSelectEventArgs, AzureBlobStorageModel, Task> onSelect = null,
            Func<AzureBlobStorageModel, Task> onRemove = null)
        {
            bool editable = onSelect != null;

            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);

            builder.OpenElement(2, "label");
            builder.AddAttribute(3, "class", labelClass);
            builder.AddContent(4, (string)loc[labelKey]);
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            // One tile is rendered per item, in enumeration order. An empty collection leaves only
            // the heading and an empty row. Without @key, tiles are matched across renders by
            // position, so sequence numbers 7–33 repeat on every iteration.
            foreach (var item in photos)
            {
                builder.OpenElement(7, "div");
                builder.AddAttribute(8, "class", itemClass);

                // The spinner is added on top of, not instead of, the tile content rendered below
                // it.
                if (item.ImageLoader)
                {
                    builder.OpenComponent<SmallLoading>(9);
                    builder.CloseComponent();
                }

                // Three tile states: no URL and editable shows a file picker; no URL and read-only
                // shows the placeholder image; a URL shows the image, plus a delete icon when
                // editable.
                if (string.IsNullOrEmpty(item.ImageUrl))
                {
                    if (editable)
                    {
                        builder.OpenElement(10, "div");
                        builder.AddAttribute(11, "class", uploadClass);
                        builder.OpenComponent<TelerikFileSelect>(12);
                        builder.AddAttribute(13, "AllowedExtensions", ViewModel.AllowedExtensions);
                        // The lambda captures this iteration's item, so a chosen file is passed to
                        // the handler together with the slot it was picked in.
                        builder.AddAttribute(14, "OnSelect", EventCallback.Factory.Create<FileSelectEventArgs>(this, args => onSelect(args, item)));
                        // Each slot accepts a single file.
                        builder.AddAttribute(15, "Multiple", false);
                        builder.AddAttribute(16, "Class", "telerik-upload");
                        builder.CloseComponent();
                        builder.AddMarkupContent(17, "<div class=\"upload-img-overlay\"></div>");
                        builder.AddMarkupContent(18, "<div class=\"Upload-document\"><i class='bx bx-upload'></i></div>");
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(19, "img");
                        // The placeholder path is appended to the environment's blob base URL
                        // without adding a separator, so the base URL must not end with a slash.
                        builder.AddAttribute(20, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/CommonAppImages/no-image.svg");
                        builder.AddAttribute(21, "class", "img-fluid");
                        builder.CloseElement();
                    }
                }
                else
                {
                    builder.OpenElement(22, "div");
                    builder.AddAttribute(23, "class", uploadedClass);
                    if (editable)
                    {
                        builder.OpenElement(24, "span");
                        builder.AddAttribute(25, "class", "delete-icon");
                        // Removal is delegated to the caller's callback for this tile's item; this
                        // method does not clear ImageUrl itself.
                        builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => onRemove(item)));
                        builder.AddMarkupContent(27, "<i class=\"bx bx-trash\"></i>");
                        builder.CloseElement();
                    }
                    builder.OpenElement(28, "img");
                    builder.AddAttribute(29, "src", item.ImageUrl);
                    builder.AddAttribute(30, "class", "img-fluid");
                    builder.CloseElement();
                    builder.CloseElement();
                }

                // The caption is shown under every tile, whether it is empty, loading or filled.
                builder.OpenElement(31, "h6");
                builder.AddAttribute(32, "class", "upload-img-name");
                builder.AddContent(33, caption(item));
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
