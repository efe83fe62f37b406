/*
 * Renders the address page at /addresses as hand-written render-tree code over state and handlers
 * inherited from AddressesBase. BuildRenderTree always emits the delete-confirm dialog and a
 * tooltip. It then adds a loader, an empty-state card, an add/edit form or the address list, each
 * chosen by its own base-class flag. Form inputs are wired through value, setter and expression
 * triples to EmployeeAddress, so edits write straight into its properties and validation messages
 * attach to the same properties. Each helper opens a region so it can number its frames from zero;
 * the caller passes one outer sequence number per helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Application.Models;
using AntDesign;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account;

/// <summary>
/// Routable page whose markup comes only from BuildRenderTree; the data flags and event handlers it
/// reads are inherited from AddressesBase.
/// </summary>
[Route("/addresses")]
public class Addresses : AddressesBase
{
    /// <summary>
    /// Localizer for labels shared across pages, such as street, city, save and close.
    /// </summary>
    [Inject]
    private IStringLocalizer<ResourceCommon> locCommon { get; set; }

    /// <summary>
    /// Localizer for strings specific to the account address screens; the form header is also
    /// looked up here by the PageHeader key.
    /// </summary>
    [Inject]
    private IStringLocalizer<ResourceMainAccount> localizer { get; set; }

    /// <summary>
    /// Supplies the storage base URL used to build the empty-state image path.
    /// </summary>
    [Inject]
    private IProductEnvironment ProductEnvironment { get; set; }

    /// <summary>
    /// Sequence numbers here are fixed literals 0 to 13 so the diff can match frames between
    /// renders. The blocks below are checked independently; only the list is tied to the form flag,
    /// being hidden while the form is open.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Always present in the tree; the IsDeleteConfirmDialogVisible flag controls whether it
        // shows, and the user's yes/no answer comes back as a bool through UserResponse.
        builder.OpenComponent<DeleteConfirm>(0);
        builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, UserResponse));
        builder.AddAttribute(2, "Visible", IsDeleteConfirmDialogVisible);
        builder.CloseComponent();

        // One tooltip serves every element matching #hover-tooltip; the edit and delete buttons in
        // each address row carry that id and a localized title.
        builder.OpenComponent<TelerikTooltip>(3);
        builder.AddAttribute(4, "TargetSelector", "#hover-tooltip");
        builder.AddAttribute(5, "ShowOn", TooltipShowEvent.Hover);
        builder.AddAttribute(6, "Position", TooltipPosition.Bottom);
        builder.CloseComponent();

        // The loader is added alongside, not instead of, the other blocks, so content below can
        // still render while Loader is true.
        if (Loader)
        {
            builder.OpenComponent<Loading>(7);
            builder.CloseComponent();
        }

        if (ShowEmptyAddress)
        {
            RenderEmptyAddresses(builder, 8);
        }

        if (ShowAddEditForm)
        {
            // Uses a prebuilt EditContext rather than a Model, and SaveAddress runs only when
            // validation passes, including the DataAnnotationsValidator the form body adds.
            builder.OpenComponent<EditForm>(9);
            builder.AddAttribute(10, "EditContext", editContext);
            builder.AddAttribute(11, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveAddress));
            // The EditContext passed to the fragment is ignored; RenderAddressForm reads
            // EmployeeAddress directly through the method group.
            builder.AddAttribute(12, "ChildContent", (RenderFragment<EditContext>)(context => RenderAddressForm));
            builder.CloseComponent();
        }

        if (EmployeeAddresses.Any() && !ShowAddEditForm)
        {
            RenderAddressList(builder, 13);
        }
    }

    /// <summary>
    /// Empty-state card with a header, an image, a message and an add button wired to
    /// AddNewAddress; the region lets its frames start again at 0 under the single sequence the
    /// caller passed.
    /// </summary>
    private void RenderEmptyAddresses(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card lh-lg mb-4 mt-4 shadow ");
        RenderCardHeader(builder, 2, localizer["myAddresess"]);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "card-body text-center");
        builder.OpenElement(5, "img");
        // The image path is the storage base URL with a fixed relative path appended, so the base
        // URL is expected without a trailing slash.
        builder.AddAttribute(6, "src", ProductEnvironment.AzureBlobStorageBaseUrl + "/ifleet/404error.svg");
        builder.AddAttribute(7, "alt", "404 Error");
        builder.AddAttribute(8, "class", "img-fluid");
        builder.CloseElement();
        builder.OpenElement(9, "small");
        builder.AddAttribute(10, "class", "d-block lh-sm mb-3");
        builder.AddContent(11, localizer["Noaddressfound"]);
        builder.CloseElement();
        builder.OpenElement(12, "button");
        builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewAddress));
        builder.AddAttribute(14, "class", "btn btn-green mb-4");
        builder.AddMarkupContent(15, "<i class=\"bx bx-plus\"></i> ");
        builder.AddContent(16, localizer["addNewAddress"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Form body rendered inside the EditForm. The validator comes first so field validation
    /// messages below have data-annotation results to show.
    /// </summary>
    private void RenderAddressForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();
        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "card mt-4 mb-5 shadow");
        // PageHeader is used as a localization key, so the header text depends on which key the
        // base class sets for add versus edit.
        RenderCardHeader(builder, 3, localizer[PageHeader]);
        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "card-body");

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "row");
        // Each required field gets the current value, a setter lambda for ValueChanged and an
        // expression for ValueExpression and ValidationMessage; all three must name the same
        // property or validation messages attach to the wrong field.
        RenderRequiredTextField(builder, 8, locCommon["street"], EmployeeAddress.Street, value => EmployeeAddress.Street = value, () => EmployeeAddress.Street);
        RenderRequiredTextField(builder, 9, localizer["Buildingnumber"], EmployeeAddress.House, value => EmployeeAddress.House = value, () => EmployeeAddress.House);
        RenderPostCodeField(builder, 10);
        // City and State store the selected item's Name string, not an id, so the loaded lists
        // must be items exposing a Name property.
        RenderRequiredDropDown<CityByCountryIdResponseModel>(builder, 11, locCommon["city"], "City", CityByCountryIdResponse, EmployeeAddress.City, value => EmployeeAddress.City = value, () => EmployeeAddress.City);
        RenderRequiredDropDown<GetStateByCountryIdResponseModel>(builder, 12, locCommon["state"], "State", StateByCountryIdResponse, EmployeeAddress.State, value => EmployeeAddress.State = value, () => EmployeeAddress.State);

        // Country is rendered disabled with no validation message, so the user cannot type it and
        // its value has to be set by code.
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "col-xl-3 col-sm-6 mb-4");
        RenderLabel(builder, 15, locCommon["country"], false);
        builder.OpenComponent<TelerikTextBox>(16);
        builder.AddAttribute(17, "Class", "form-control");
        builder.AddAttribute(18, "Placeholder", locCommon["country"]);
        builder.AddAttribute(19, "Enabled", false);
        builder.AddAttribute(20, "Value", EmployeeAddress.Country);
        builder.AddAttribute(21, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EmployeeAddress.Country = value));
        builder.AddAttribute(22, "ValueExpression", (Expression<Func<string>>)(() => EmployeeAddress.Country));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "col-xl-3 col-sm-6 mb-4");
        RenderLabel(builder, 25, localizer["additionalDirection"], false);
        builder.OpenComponent<TelerikTextBox>(26);
        builder.AddAttribute(27, "Class", "form-control");
        builder.AddAttribute(28, "Placeholder", localizer["additionalDirection"]);
        builder.AddAttribute(29, "Value", EmployeeAddress.AdditionalDirections);
        builder.AddAttribute(30, "ValueChanged", EventCallback.Factory.Create<string>(this, value => EmployeeAddress.AdditionalDirections = value));
        builder.AddAttribute(31, "ValueExpression", (Expression<Func<string>>)(() => EmployeeAddress.AdditionalDirections));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        // Second row: the two default checkboxes plus the submit and close buttons.
        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "row");
        RenderDefaultCheckBox(builder, 34, localizer["setPickUpDefault"], EmployeeAddress.IsPickUpDefault, value => EmployeeAddress.IsPickUpDefault = value, () => EmployeeAddress.IsPickUpDefault);
        RenderDefaultCheckBox(builder, 35, localizer["setDropOffDefault"], EmployeeAddress.IsDeliveryDefault, value => EmployeeAddress.IsDeliveryDefault = value, () => EmployeeAddress.IsDeliveryDefault);
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "col-12 text-right");
        builder.OpenElement(38, "button");
        // Only this button submits; the close button below is type button so clicking it runs
        // Cancel without triggering form submission or validation.
        builder.AddAttribute(39, "type", "submit");
        builder.AddAttribute(40, "class", "btn btn-default");
        builder.AddContent(41, locCommon["save"]);
        builder.CloseElement();
        builder.AddContent(42, " ");
        builder.OpenElement(43, "button");
        builder.AddAttribute(44, "type", "button");
        builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(46, "class", "btn btn-border");
        builder.AddContent(47, locCommon["close"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Postcode input paired with a verify button; its changes go through valueChangeHandler
    /// instead of a direct setter like the other text fields.
    /// </summary>
    private void RenderPostCodeField(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-xl-3 col-sm-6 mb-4");
        RenderLabel(builder, 2, locCommon["postcode"], true);
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "row");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "col-7 pr-0");
        builder.OpenComponent<TelerikTextBox>(7);
        builder.AddAttribute(8, "Class", "form-control");
        // Limits typed input to 10 characters on the client; any server-side length rule comes
        // from the model's annotations.
        builder.AddAttribute(9, "MaxLength", (int?)10);
        builder.AddAttribute(10, "Placeholder", locCommon["postcode"]);
        builder.AddAttribute(11, "Value", EmployeeAddress.PostCode);
        builder.AddAttribute(12, "ValueExpression", (Expression<Func<string>>)(() => EmployeeAddress.PostCode));
        builder.AddAttribute(13, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChangeHandler));
        builder.CloseComponent();
        RenderValidationMessage(builder, 14, () => EmployeeAddress.PostCode);
        builder.CloseElement();
        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "col-5 pl-0");
        builder.OpenElement(17, "button");
        builder.AddAttribute(18, "class", "verify-btn pr-0 pl-1 h-100");
        // Type button is needed because this sits inside the EditForm, where a plain button would
        // submit the form instead of only running GetCityStateCountryFromPostCode.
        builder.AddAttribute(19, "type", "button");
        builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, GetCityStateCountryFromPostCode));
        builder.AddContent(21, locCommon["verify"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Required text column: label with an asterisk, text box and its validation message. The
    /// asterisk is markup only; what is actually required comes from the model's annotations.
    /// </summary>
    private void RenderRequiredTextField(RenderTreeBuilder builder, int sequence, string label, string value, Action<string> setValue, Expression<Func<string>> field)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-xl-3 col-sm-6 mb-4");
        RenderLabel(builder, 2, label, true);
        builder.OpenComponent<TelerikTextBox>(3);
        builder.AddAttribute(4, "Placeholder", label);
        builder.AddAttribute(5, "class", "form-control");
        builder.AddAttribute(6, "Value", value);
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddAttribute(8, "ValueExpression", field);
        builder.CloseComponent();
        RenderValidationMessage(builder, 9, field);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Generic required drop-down whose Telerik component takes TItem as its item type and string
    /// as its value type, so Data must be a sequence of TItem and the bound value a string.
    /// </summary>
    private void RenderRequiredDropDown<TItem>(RenderTreeBuilder builder, int sequence, string label, string id, IEnumerable<TItem> data, string value, Action<string> setValue, Expression<Func<string>> field)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-xl-3 col-sm-6 mb-4");
        RenderLabel(builder, 2, label, true);
        builder.OpenComponent<TelerikDropDownList<TItem, string>>(3);
        builder.AddAttribute(4, "Id", id);
        builder.AddAttribute(5, "Class", "form-control date-time");
        builder.AddAttribute(6, "Data", data);
        builder.AddAttribute(7, "TextField", "Name");
        builder.AddAttribute(8, "ValueField", "Name");
        // DefaultText shows a localized prompt while Value does not match any item.
        builder.AddAttribute(9, "DefaultText", locCommon["select"]);
        builder.AddAttribute(10, "Value", value);
        builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.AddAttribute(12, "ValueExpression", field);
        builder.CloseComponent();
        // A line break before the validation message keeps the message under the drop-down rather
        // than beside it.
        builder.AddMarkupContent(13, "<br>");
        RenderValidationMessage(builder, 14, field);
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Labelled checkbox bound to a bool property; it has no validation message, since
    /// RenderValidationMessage only accepts string expressions.
    /// </summary>
    private void RenderDefaultCheckBox(RenderTreeBuilder builder, int sequence, string text, bool value, Action<bool> setValue, Expression<Func<bool>> field)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "col-xl-3 col-sm-6 mb-4");
        builder.OpenElement(2, "label");
        builder.AddAttribute(3, "class", "form-label d-flex");
        builder.OpenComponent<TelerikCheckBox<bool>>(4);
        // Both checkboxes on the form render with this same Id value.
        builder.AddAttribute(5, "Id", "is");
        builder.AddAttribute(6, "Class", "mr-1 mt-1");
        builder.AddAttribute(7, "Value", value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<bool>(this, setValue));
        builder.AddAttribute(9, "ValueExpression", field);
        builder.CloseComponent();
        builder.AddContent(10, " ");
        builder.AddContent(11, text);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Header with an add button, then one card containing a bordered row per address.
    /// </summary>
    private void RenderAddressList(RenderTreeBuilder builder, int sequence)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "row align-items-center mb-3 mt-4");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "col-sm-7 col-12 heading");
        builder.OpenElement(4, "h3");
        builder.AddAttribute(5, "class", "fw-bold mb-0");
        builder.AddContent(6, localizer["addresses"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "col-sm-5 col-12 text-sm-right mt-2 mt-lg-0");
        builder.OpenElement(9, "button");
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewAddress));
        builder.AddAttribute(11, "class", "btn btn-default");
        builder.AddMarkupContent(12, "<i class=\"bx bx-plus\"></i>");
        builder.AddContent(13, localizer["addNewAddress"]);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "card shadow mt-4 mb-4");
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", "card-body");
        // Every address opens its region at the same sequence 18; with no keys set, rows are
        // matched by position when the list changes.
        foreach (var address in EmployeeAddresses)
        {
            RenderAddress(builder, 18, address);
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// One address row: address text, two default indicators, and edit and delete buttons.
    /// </summary>
    private void RenderAddress(RenderTreeBuilder builder, int sequence, CompanyAddressModel address)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "border p-2 border-radius-4 mb-3");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "row align-items-center");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "col-lg-4 col-md-6 d-flex align-items-center");
        builder.AddMarkupContent(6, "<i class='bx bx-home-alt bx-sm mr-2'></i>");
        builder.OpenElement(7, "span");
        builder.AddAttribute(8, "class", "car-name lh-sm");
        // Shows House, Block and Street on one line separated by double spaces, then PostCode and
        // City on the next line.
        builder.AddContent(9, address.House);
        builder.AddContent(10, "  ");
        builder.AddContent(11, address.Block);
        builder.AddContent(12, "  ");
        builder.AddContent(13, address.Street);
        builder.AddMarkupContent(14, "<br>");
        builder.AddContent(15, address.PostCode);
        builder.AddContent(16, " ");
        builder.AddContent(17, address.City);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(18, "div");
        builder.AddAttribute(19, "class", "col-lg-6 col-md-6 text-end text-lg-start pt-3 pb-3 pt-lg-0 pb-lg-0");
        builder.OpenElement(20, "span");
        builder.AddAttribute(21, "class", " d-inline-flex align-items-center");
        // Static icon markup chosen by the flag: a green check when the address is the pick-up
        // default, a red cross otherwise.
        builder.AddMarkupContent(22, address.IsPickUpDefault
            ? "<i class=\"bx bxs-check-circle bx-xs text-green pr-1\"></i>  "
            : "<i class=\"bx bxs-x-circle bx-xs text-red pr-1\"></i>  ");
        builder.AddContent(23, localizer["pickupdefault"]);
        builder.CloseElement();
        builder.OpenElement(24, "span");
        builder.AddAttribute(25, "class", "pl-3 d-inline-flex align-items-center");
        builder.AddMarkupContent(26, address.IsDeliveryDefault
            ? "<i class=\"bx bxs-check-circle bx-xs text-green pr-1\"></i> "
            : "<i class=\"bx bxs-x-circle bx-xs text-red pr-1\"></i> ");
        builder.AddContent(27, localizer["deliverydefault"]);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "col-lg-2");
        builder.OpenElement(30, "ul");
        builder.AddAttribute(31, "class", "list-inline list-unstyled d-flex align-items-center justify-content-end mb-0");
        builder.OpenElement(32, "li");
        builder.OpenElement(33, "button");
        // The lambda captures the foreach variable, which C# creates fresh on each iteration, so
        // each row's button edits its own address.
        builder.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditAddress(address)));
        builder.AddAttribute(35, "class", "btn fill-icon fill-green-icon");
        builder.AddAttribute(36, "id", "hover-tooltip");
        builder.AddAttribute(37, "title", locCommon["edit"]);
        builder.AddMarkupContent(38, "<i class=\"bx bxs-pencil\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(39, "li");
        builder.AddAttribute(40, "class", "ml-1");
        builder.OpenElement(41, "button");
        // Passes only the Id; the confirm dialog at the top of the page shows according to
        // IsDeleteConfirmDialogVisible, and the answer comes back through UserResponse.
        builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Delete(address.Id)));
        builder.AddAttribute(43, "class", "btn fill-icon fill-red-icon");
        builder.AddAttribute(44, "id", "hover-tooltip");
        builder.AddAttribute(45, "title", locCommon["delete"]);
        builder.AddMarkupContent(46, "<i class=\"bx bx-trash\"></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Static helpers take the builder and a sequence and wrap their frames in a region, so they
    /// can be reused from any render method without clashing numbers.
    /// </summary>
    private static void RenderCardHeader(RenderTreeBuilder builder, int sequence, string title)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "card-header");
        builder.OpenElement(2, "h6");
        builder.AddContent(3, title);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseRegion();
    }

    private static void RenderLabel(RenderTreeBuilder builder, int sequence, string text, bool required)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "label");
        builder.AddContent(1, text);
        // Required labels get a space and a red asterisk span; optional labels are plain text.
        if (required)
        {
            builder.AddContent(2, " ");
            builder.AddMarkupContent(3, "<span class=\"text-danger pl-1\"> * </span>");
        }
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// ValidationMessage needs the EditContext cascaded by EditForm, so this helper is only usable
    /// inside the form; the expression picks which property's messages it lists.
    /// </summary>
    private static void RenderValidationMessage(RenderTreeBuilder builder, int sequence, Expression<Func<string>> field)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<ValidationMessage<string>>(0);
        builder.AddAttribute(1, "For", field);
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
