/*
 * Renders the in-cart booking policy card, which holds two nullable day counts: a retention period
 * and a deletion reminder period. The numeric inputs bind two-way to base-class properties.
 * IsInCartBookingSettingChangeEnabled controls both the header buttons (confirm and close, or
 * change) and whether the inputs are enabled, so the fields stay read-only until change is
 * clicked. IsInCartBookingSettingLoader replaces the whole body with a loading indicator.
 */
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    public class InCartBookingSettings : InCartBookingSettingsBase
    {
        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// The header and body are written into the card div opened here. The header uses sequence
        /// numbers 4–28, the separator 29 and the body 30 onward.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "mb-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card shadow border-0");
            BuildHeader(builder);
            builder.AddMarkupContent(29, "\r\n        ");
            BuildBody(builder);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void BuildHeader(RenderTreeBuilder builder)
        {
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "card-header");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-sm-6 heading align-items-center d-flex");
            builder.OpenElement(10, "h5");
            builder.AddAttribute(11, "class", "d-flex");
            builder.AddContent(12, localizer["inCartBookingPolicy"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(13, "\r\n                ");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "col-sm-6 text-end");
            // Edit mode shows confirm and close, and the same flag also enables the inputs in
            // BuildBody. Outside edit mode only the change link is shown.
            if (IsInCartBookingSettingChangeEnabled)
            {
                builder.OpenElement(16, "button");
                builder.AddAttribute(17, "class", "btn btn-green");
                builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ConfirmInCartBookingSetting));
                builder.AddContent(19, locCommon["confirm"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(20, "\r\n                        ");
                builder.OpenElement(21, "a");
                // Close runs inside a block lambda, so whatever it returns is discarded. The
                // component still re-renders after the callback runs.
                builder.AddAttribute(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { CloseInCartBookingSetting(); }));
                builder.AddAttribute(23, "class", "btn btn-border");
                builder.AddContent(24, locCommon["close"].Value);
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(25, "a");
                builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ChangeInCartBookingSetting));
                builder.AddAttribute(27, "class", "btn btn-green");
                builder.AddContent(28, locCommon["change"].Value);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// The loading flag replaces both inputs, so the fields cannot be seen or edited while it
        /// is set.
        /// </summary>
        private void BuildBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "card-body");
            if (IsInCartBookingSettingLoader)
            {
                builder.OpenComponent<SmallLoading>(32);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "row");

                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "class", "col-xl-4 col-lg-4 col-sm-6 mb-3");
                builder.OpenElement(37, "label");
                builder.AddContent(38, localizer["inCartBookingRetentionPeriod"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(39, "\r\n                        ");
                // The int? type lets the field stay empty. When the value is null, nothing is
                // shown.
                builder.OpenComponent<TelerikNumericTextBox<int?>>(40);
                builder.AddAttribute(41, "Class", "form-control");
                builder.AddAttribute(42, "Id", "InCartBookingRetentionPeriodValue");
                builder.AddAttribute(43, "Placeholder", localizer["inCartBookingRetentionPeriod"].Value);
                // This input is enabled only in edit mode, so in view mode it only displays the
                // current retention value.
                builder.AddAttribute(44, "Enabled", IsInCartBookingSettingChangeEnabled);
                builder.AddAttribute(45, "Value", CurrentInCartBookingRetentionPeriodDaysValue);
                // Edits go straight into the base-class property, with no copy kept. Whatever the
                // confirm and close handlers do, they act on this live value.
                builder.AddAttribute(46, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => CurrentInCartBookingRetentionPeriodDaysValue = value));
                builder.AddAttribute(47, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => CurrentInCartBookingRetentionPeriodDaysValue));
                builder.CloseComponent();
                builder.CloseElement();
                builder.AddMarkupContent(48, "\r\n                    ");

                builder.OpenElement(49, "div");
                builder.AddAttribute(50, "class", "col-xl-4 col-lg-4 col-sm-6 mb-3");
                builder.OpenElement(51, "label");
                builder.AddContent(52, localizer["inCartBookingDeletionReminderPeriod"].Value);
                builder.CloseElement();
                builder.AddMarkupContent(53, "\r\n                        ");
                builder.OpenComponent<TelerikNumericTextBox<int?>>(54);
                builder.AddAttribute(55, "Class", "form-control");
                builder.AddAttribute(56, "Id", "InCartBookingDeletionReminderPeriodValue");
                builder.AddAttribute(57, "Placeholder", localizer["inCartBookingDeletionReminderPeriod"].Value);
                builder.AddAttribute(58, "Enabled", IsInCartBookingSettingChangeEnabled);
                // The property name is used as it stands. Its ValueChanged and ValueExpression
                // below must name the same property, or the input would show one value and write
                // to another.
                builder.AddAttribute(59, "Value", CurrentInInCartBookingDeletionReminderPeriodDaysValue);
                builder.AddAttribute(60, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => CurrentInInCartBookingDeletionReminderPeriodDaysValue = value));
                builder.AddAttribute(61, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => CurrentInInCartBookingDeletionReminderPeriodDaysValue));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
