/*
 * Renders the tyre and wheel settings card with a hand-written render tree. The header shows a
 * Change link, or, while ViewModel.IsChangeServices is set, a Confirm submit button and a Close
 * link. The body shows a loader while ViewModel.Loader is set. Otherwise it shows an EditForm
 * bound to ViewModel.TyreAndWheelSettingsPatchRequest, whose fields come from RenderFormFields.
 * That method calls AddNumericField and AddDropDownField once per setting. Each field writes edits
 * straight back into the patch request and is enabled only while ViewModel.IsChangeEnabled is
 * true.
 */
using Application.Models;
using Fleet.Resources.Account;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Supplies only rendering and field helpers. ViewModel and the handlers OnChangeServices,
    /// OnChangeServicesClose, OnTyreBrandCategoryChange and UpdateCompanyPricingAndDiscountSettings
    /// are not defined here and are reached through TyreAndWheelSettingsBase.
    /// </summary>
    [Microsoft.AspNetCore.Authorization.Authorize]
    public class TyreAndWheelSettings : TyreAndWheelSettingsBase
    {
        /// <summary>
        /// Bootstrap column classes shared by every field wrapper, so each field takes half a row
        /// on small to large screens and a third of a row at xxl.
        /// </summary>
        private const string FieldColumnClass = "col-xxl-4 col-lg-6 col-md-6 col-sm-6 mb-3";

        /// <summary>
        /// Each localizer reads a different resource set, and the calls below mix them, so a key
        /// must be looked up in the set that holds it.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Resources.Bookings.ResourceMainBookings> locbooking { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Resources.Configuration.ResourceMainConfiguration> locConfig { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject] private Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are literals that are unique per call site across both branches, so
        /// Blazor's diff can match frames between renders. Reusing a number for different markup
        /// would break that matching.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card shadow border-0");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-header");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm-6 heading align-items-center d-flex");
            builder.OpenElement(10, "h6");
            builder.AddAttribute(11, "class", "d-flex");
            // The LocalizedString from the localizer is converted to its text by the string cast.
            builder.AddContent(12, (string)localizer["tyre-and-wheel-settings"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-sm-6 text-end");
            // The Confirm button sits outside the EditForm. It reaches the form through the HTML
            // form attribute, which names the EditForm's id "TyreAndWheelSettingsPatchRequest", so
            // both strings must stay identical.
            if (ViewModel.IsChangeServices)
            {
                builder.OpenElement(15, "button");
                builder.AddAttribute(16, "type", "submit");
                builder.AddAttribute(17, "class", "btn btn-green");
                builder.AddAttribute(18, "form", "TyreAndWheelSettingsPatchRequest");
                // Blazor omits a boolean attribute when its value is false, so the button is
                // disabled only while IsButtonDisabled is true.
                builder.AddAttribute(19, "disabled", ViewModel.IsButtonDisabled);
                builder.AddContent(20, (string)locbooking["confirm"]);
                builder.CloseElement();
                builder.OpenElement(21, "a");
                // Creating the callback with this as receiver makes the component re-render after
                // the handler runs.
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeServicesClose()));
                builder.AddAttribute(23, "class", "btn btn-border");
                builder.AddContent(24, (string)locCommon["close"]);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(25, "a");
                builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeServices()));
                builder.AddAttribute(27, "class", "btn btn-green");
                builder.AddContent(28, (string)locbooking["change"]);
                builder.CloseElement();
            }
            // These three closes end, in order, the right-hand column, the row and the card
            // header. Each CloseElement closes the most recently opened element, so the count must
            // match the opens.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "card-body");
            // While Loader is set, no form is rendered, so none of the field helpers run.
            if (ViewModel.Loader)
            {
                builder.OpenComponent<SmallLoading>(31);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(32);
                builder.AddAttribute(33, "Model", ViewModel?.TyreAndWheelSettingsPatchRequest);
                builder.AddAttribute(34, "id", "TyreAndWheelSettingsPatchRequest");
                // OnValidSubmit fires only when the DataAnnotationsValidator inside the form finds
                // no errors.
                builder.AddAttribute(35, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, () => UpdateCompanyPricingAndDiscountSettings()));
                // The lambda ignores the EditContext and returns RenderFormFields as the form's
                // child content. The fields are therefore built inside the form's cascading
                // EditContext.
                builder.AddAttribute(36, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormFields));
                builder.CloseComponent();
            }
            builder.CloseElement();

            // Closes the card and the outer mb-4 wrapper.
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The DataAnnotationsValidator comes first, so the data-annotation rules on the patch
        /// request are checked on field change and on submit. Each field call gets its own region
        /// number, from 3 to 11, and those numbers must stay distinct here.
        /// </summary>
        private void RenderFormFields(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "row mt-3 align-items-baseline");

            // Each call passes the current value, a setter and an expression, and all three must
            // name the same property. The expression is what ties the ValidationMessage and the
            // EditContext to that property.
            AddNumericField(builder, 3, localizer["minimum-winter-tyre-tread-depth"], "MinimumWinterTyreDepth", localizer["minimum-winter-tyre-tread-depth"],
                ViewModel.TyreAndWheelSettingsPatchRequest.MinimumWinterTyreDepth,
                value => ViewModel.TyreAndWheelSettingsPatchRequest.MinimumWinterTyreDepth = value,
                () => ViewModel.TyreAndWheelSettingsPatchRequest.MinimumWinterTyreDepth);

            AddNumericField(builder, 4, localizer["minimum-summer-tyre-tread-depth"], "MinimumSummerTyreDepth", localizer["minimum-summer-tyre-tread-depth"],
                ViewModel.TyreAndWheelSettingsPatchRequest.MinimumSummerTyreDepth,
                value => ViewModel.TyreAndWheelSettingsPatchRequest.MinimumSummerTyreDepth = value,
                () => ViewModel.TyreAndWheelSettingsPatchRequest.MinimumSummerTyreDepth);

            AddNumericField(builder, 5, localizer["tyre-approval-sharing-limit"], "TyreApprovalSharingLimit", localizer["tyre-approval-sharing-limit"],
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreApprovalSharingLimit,
                value => ViewModel.TyreAndWheelSettingsPatchRequest.TyreApprovalSharingLimit = value,
                () => ViewModel.TyreAndWheelSettingsPatchRequest.TyreApprovalSharingLimit);

            AddNumericField(builder, 6, localizer["tyre-rim-size"], "TyreRimSize", localizer["tyre-rim-size"],
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreRimSize,
                value => ViewModel.TyreAndWheelSettingsPatchRequest.TyreRimSize = value,
                () => ViewModel.TyreAndWheelSettingsPatchRequest.TyreRimSize);

            // This field alone widens the box to w-100 and passes two decimals and a Min of 1.6 to
            // the textbox. Its label comes from the configuration resources and its placeholder
            // from the account resources.
            AddNumericField(builder, 7, locConfig["wheelDepthText"], "DefaultProfileDepth", localizer["Default-1.6-mm"],
                ViewModel.TyreAndWheelSettingsPatchRequest.DefaultProfileDepth,
                value => ViewModel.TyreAndWheelSettingsPatchRequest.DefaultProfileDepth = value,
                () => ViewModel.TyreAndWheelSettingsPatchRequest.DefaultProfileDepth,
                "form-control w-100", 2, 1.6);

            // Both MetaDataModel lists show DisplayValue, render a validation message and use no
            // popup settings.
            AddDropDownField<MetaDataModel>(builder, 8, localizer["RimType"], "FuelType", ViewModel.RimType, "DisplayValue",
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreRimTypeId,
                EventCallback.Factory.Create<int?>(this, value => ViewModel.TyreAndWheelSettingsPatchRequest.TyreRimTypeId = value),
                () => ViewModel.TyreAndWheelSettingsPatchRequest.TyreRimTypeId,
                false, true);

            AddDropDownField<MetaDataModel>(builder, 9, localizer["TyreRunflat"], "FuelType", ViewModel.TyreRunflat, "DisplayValue",
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreRunFlatId,
                EventCallback.Factory.Create<int?>(this, value => ViewModel.TyreAndWheelSettingsPatchRequest.TyreRunFlatId = value),
                () => ViewModel.TyreAndWheelSettingsPatchRequest.TyreRunFlatId,
                false, true);

            // A category change goes through OnTyreBrandCategoryChange rather than a plain
            // assignment. This field has no id, a height-limited popup and no validation message.
            AddDropDownField<TyreBrandCategoryResponseModel>(builder, 10, localizer["tire-brand-category"], null, ViewModel.TyreBrandCategoryResponse, "CategoryName",
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandCategoryId,
                EventCallback.Factory.Create<int?>(this, TyreBrandCategoryId => OnTyreBrandCategoryChange(TyreBrandCategoryId)),
                () => ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandCategoryId,
                true, false);

            AddDropDownField<TyreBrandModel>(builder, 11, localizer["brandName"], null, ViewModel.TyreBrandResponse, "BrandName",
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandId,
                EventCallback.Factory.Create<int?>(this, value => ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandId = value),
                () => ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandId,
                true, false);

            builder.CloseElement();
        }

        /// <summary>
        /// Wraps the markup in a region so that the inner sequence numbers, 0 to 15, can repeat
        /// across calls. The region number passed in must be unique within the caller.
        /// </summary>
        private void AddNumericField(RenderTreeBuilder builder, int region, string label, string id, string placeholder,
            double? value, Action<double?> onChange, Expression<Func<double?>> valueExpression,
            string cssClass = "form-control", int? decimals = null, double? min = null)
        {
            builder.OpenRegion(region);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            builder.OpenElement(2, "label");
            builder.AddContent(3, label);
            builder.CloseElement();
            builder.OpenComponent<TelerikNumericTextBox<double?>>(4);
            builder.AddAttribute(5, "Id", id);
            builder.AddAttribute(6, "Placeholder", placeholder);
            // Decimals and Min are added only when given, so the textbox keeps its own defaults
            // otherwise. Skipping sequence numbers 7 and 8 is allowed because the numbers only
            // need to increase.
            if (decimals.HasValue)
                builder.AddAttribute(7, "Decimals", decimals.Value);
            if (min.HasValue)
                builder.AddAttribute(8, "Min", min);
            builder.AddAttribute(9, "Class", cssClass);
            builder.AddAttribute(10, "Enabled", ViewModel.IsChangeEnabled);
            // Value, ValueChanged and ValueExpression together form a two-way binding. The edit is
            // written back through onChange, and the callback is created with this as receiver so
            // that the component re-renders.
            builder.AddAttribute(11, "Value", value);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<double?>(this, onChange));
            builder.AddAttribute(13, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.OpenComponent<ValidationMessage<double?>>(14);
            builder.AddAttribute(15, "For", valueExpression);
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Same region scheme as AddNumericField. Data is passed as object, and ValueField "Id"
        /// means every item needs an Id property whose value matches the bound int?.
        /// </summary>
        private void AddDropDownField<TItem>(RenderTreeBuilder builder, int region, string label, string id, object data, string textField,
            int? value, EventCallback<int?> onChange, Expression<Func<int?>> valueExpression,
            bool withPopupSettings, bool withValidation)
        {
            builder.OpenRegion(region);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            builder.OpenElement(2, "label");
            builder.AddContent(3, label);
            builder.CloseElement();
            builder.OpenComponent<TelerikDropDownList<TItem, int?>>(4);
            // A null id skips the attribute entirely instead of rendering an empty Id.
            if (id != null)
                builder.AddAttribute(5, "Id", id);
            builder.AddAttribute(6, "Class", "form-control");
            builder.AddAttribute(7, "Data", data);
            builder.AddAttribute(8, "DefaultText", (string)locCommon["select"]);
            builder.AddAttribute(9, "TextField", textField);
            builder.AddAttribute(10, "ValueField", "Id");
            builder.AddAttribute(11, "Enabled", ViewModel.IsChangeEnabled);
            builder.AddAttribute(12, "Value", value);
            builder.AddAttribute(13, "ValueChanged", onChange);
            builder.AddAttribute(14, "ValueExpression", valueExpression);
            if (withPopupSettings)
            {
                // Limits the popup list to a height between 50px and 150px.
                builder.AddAttribute(15, "DropDownListSettings", (RenderFragment)(settings =>
                {
                    settings.OpenComponent<DropDownListPopupSettings>(0);
                    settings.AddAttribute(1, "MinHeight", "50px");
                    settings.AddAttribute(2, "MaxHeight", "150px");
                    settings.CloseComponent();
                }));
            }
            builder.CloseComponent();
            // The message is placed after the drop-down and bound to the same expression, so it
            // shows only errors for that property.
            if (withValidation)
            {
                builder.OpenComponent<ValidationMessage<int?>>(16);
                builder.AddAttribute(17, "For", valueExpression);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
