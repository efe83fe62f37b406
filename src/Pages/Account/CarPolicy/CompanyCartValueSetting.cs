/*
 * Renders a card for editing two company cart-value price settings, driven by the `ViewModel`
 * state inherited from `CompanyCartValueSettingBase`. The header shows a title and, depending on
 * `IsChangeServices`, either a Change link or a Confirm button with a Close link.
 * `OnChangeServices` and `OnChangeServicesClose` switch between these modes. The body shows a
 * spinner while `Loader` is set; otherwise it shows an `EditForm` over
 * `CompanyCartValueSettingPatchRequest` with two nullable decimal inputs. A valid submit, started
 * by the header's Confirm button, hands the form's `EditContext` to
 * `UpdateCompanyCartValueSetting`.
 */
using System.Linq.Expressions;
using Blazored.SessionStorage;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using Telerik.Blazor.Components;
using static System.Net.WebRequestMethods;

namespace Fleet.Pages.Account.CarPolicy;

/// <summary>
/// The attribute names no policy or roles, so any authenticated user satisfies it.
/// </summary>
[Authorize]
public class CompanyCartValueSetting : CompanyCartValueSettingBase
{
    /// <summary>
    /// The booking resources supply the Confirm and Change captions, and the common resources
    /// supply Close.
    /// </summary>
    [Inject]
    private IStringLocalizer<Resources.Bookings.ResourceMainBookings> locbooking { get; set; } = null!;
    [Inject]
    private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; } = null!;
    /// <summary>
    /// The account resources supply the card title and both field labels and placeholders.
    /// </summary>
    [Inject]
    private IStringLocalizer<ResourceMainAccount> localizer { get; set; } = null!;
    [Inject]
    private IProductEnvironment ProductEnvironment { get; set; } = null!;

    /// <summary>
    /// Each sequence number is a fixed literal that the renderer's diff uses to match frames
    /// between renders. Keep them constant and unique when editing, and never compute them at
    /// runtime. The two header branches use disjoint ranges, 16–26 and 27–30, so switching modes is
    /// seen as a structural change.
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
        builder.AddContent(12, (string)localizer["cart-value-settings"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(13, "\r\n");
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "col-sm-6 text-end");
        // In edit mode, Confirm submits the form and Close calls `OnChangeServicesClose`.
        // Otherwise a single Change link calls `OnChangeServices`.
        if (ViewModel.IsChangeServices)
        {
            builder.OpenElement(16, "button");
            builder.AddAttribute(17, "type", "submit");
            builder.AddAttribute(18, "class", "btn btn-green");
            // The button sits in the header, outside the form element, so the HTML form attribute
            // links it by id to the `EditForm` declared below. Both strings must stay equal. While
            // the loader is shown no form exists, so the button submits nothing.
            builder.AddAttribute(19, "form", "CompanyCartValueSettingPatchRequest");
            // A false value makes Blazor omit the disabled attribute entirely, so the button is
            // clickable.
            builder.AddAttribute(20, "disabled", ViewModel.IsButtonDisabled);
            builder.AddContent(21, (string)locbooking["confirm"]);
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n");
            builder.OpenElement(23, "a");
            // Passing this as the receiver makes the component re-render after the handler runs,
            // so the mode switch shows at once.
            builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnChangeServicesClose));
            builder.AddAttribute(25, "class", "btn btn-border");
            builder.AddContent(26, (string)locCommon["close"]);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(27, "a");
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnChangeServices));
            builder.AddAttribute(29, "class", "btn btn-green");
            builder.AddContent(30, (string)locbooking["change"]);
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.AddMarkupContent(31, "\r\n");
        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "card-body");
        // While loading, the spinner replaces the form completely, so no input or validation state
        // is rendered.
        if (ViewModel.Loader)
        {
            builder.OpenComponent<SmallLoading>(34);
            builder.CloseComponent();
        }
        else
        {
            builder.OpenComponent<EditForm>(35);
            // `EditForm` builds its `EditContext` from this object. The `DataAnnotationsValidator`
            // below reads the validation attributes on the request type.
            builder.AddAttribute(36, "Model", (object)ViewModel?.CompanyCartValueSettingPatchRequest);
            builder.AddAttribute(37, "id", "CompanyCartValueSettingPatchRequest");
            // Runs only when validation passes. Invalid input shows messages and does not call the
            // update.
            builder.AddAttribute(38, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateCompanyCartValueSetting));
            // The form's context parameter is not used. Bindings go straight to `ViewModel`.
            builder.AddAttribute(39, "ChildContent", (RenderFragment<EditContext>)(context => contentBuilder =>
            {
                contentBuilder.OpenComponent<DataAnnotationsValidator>(40);
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(41, "\r\n");
                contentBuilder.OpenElement(42, "div");
                contentBuilder.AddAttribute(43, "class", "row mt-3");

                contentBuilder.OpenElement(44, "div");
                contentBuilder.AddAttribute(45, "class", "col-xl-3 col-lg-6 mb-3");
                contentBuilder.OpenElement(46, "label");
                contentBuilder.AddContent(47, (string)localizer["Approvedprice"]);
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(48, "\r\n");
                // The nullable decimal type lets a cleared box yield null instead of zero.
                contentBuilder.OpenComponent<TelerikNumericTextBox<decimal?>>(49);
                contentBuilder.AddAttribute(50, "Class", "form-control");
                contentBuilder.AddAttribute(51, "Id", "MaxAgreedApprovalPriceByCartValue");
                contentBuilder.AddAttribute(52, "Placeholder", (string)localizer["Approvedprice"]);
                // Editability follows `IsChangeEnabled`, which is a separate flag from the
                // header's `IsChangeServices`.
                contentBuilder.AddAttribute(53, "Enabled", ViewModel.IsChangeEnabled);
                contentBuilder.AddAttribute(54, "Value", ViewModel.CompanyCartValueSettingPatchRequest.MaxAgreedApprovalPriceByCartValue);
                // `Value`, `ValueChanged` and `ValueExpression` together do what `@bind-Value`
                // would do. The handler writes each edit straight into the patch request.
                contentBuilder.AddAttribute(55, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, (decimal? value) =>
                {
                    ViewModel.CompanyCartValueSettingPatchRequest.MaxAgreedApprovalPriceByCartValue = value;
                }));
                // The expression lets the input find its field in the `EditContext`, for change
                // notification and validation styling.
                contentBuilder.AddAttribute(56, "ValueExpression", (Expression<Func<decimal?>>)(() => ViewModel.CompanyCartValueSettingPatchRequest.MaxAgreedApprovalPriceByCartValue));
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(57, "\r\n");
                contentBuilder.OpenComponent<ValidationMessage<decimal?>>(58);
                // Uses the same member expression as the input, so messages appear for exactly
                // this field.
                contentBuilder.AddAttribute(59, "For", (Expression<Func<decimal?>>)(() => ViewModel.CompanyCartValueSettingPatchRequest.MaxAgreedApprovalPriceByCartValue));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();

                contentBuilder.AddMarkupContent(60, "\r\n");
                contentBuilder.OpenElement(61, "div");
                contentBuilder.AddAttribute(62, "class", "col-xl-5 col-lg-6  mb-3");
                contentBuilder.OpenElement(63, "label");
                contentBuilder.AddContent(64, (string)localizer["order-extension-incl-vat"]);
                contentBuilder.CloseElement();
                contentBuilder.AddMarkupContent(65, "\r\n");
                // Second field, with the same binding and validation pattern, targeting
                // `OePriceByCartValue`.
                contentBuilder.OpenComponent<TelerikNumericTextBox<decimal?>>(66);
                contentBuilder.AddAttribute(67, "Class", "form-control");
                contentBuilder.AddAttribute(68, "Id", "OePriceByCartValue");
                contentBuilder.AddAttribute(69, "Placeholder", (string)localizer["order-extension-incl-vat"]);
                contentBuilder.AddAttribute(70, "Enabled", ViewModel.IsChangeEnabled);
                contentBuilder.AddAttribute(71, "Value", ViewModel.CompanyCartValueSettingPatchRequest.OePriceByCartValue);
                contentBuilder.AddAttribute(72, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, (decimal? value) =>
                {
                    ViewModel.CompanyCartValueSettingPatchRequest.OePriceByCartValue = value;
                }));
                contentBuilder.AddAttribute(73, "ValueExpression", (Expression<Func<decimal?>>)(() => ViewModel.CompanyCartValueSettingPatchRequest.OePriceByCartValue));
                contentBuilder.CloseComponent();
                contentBuilder.AddMarkupContent(74, "\r\n");
                contentBuilder.OpenComponent<ValidationMessage<decimal?>>(75);
                contentBuilder.AddAttribute(76, "For", (Expression<Func<decimal?>>)(() => ViewModel.CompanyCartValueSettingPatchRequest.OePriceByCartValue));
                contentBuilder.CloseComponent();
                contentBuilder.CloseElement();

                // Closes the row, leaving the `EditForm` open until `CloseComponent` below.
                contentBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }
        // Closes card-body. The two closes after it end the card and the outer `mb-4` wrapper, in
        // reverse order of opening.
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }
}
