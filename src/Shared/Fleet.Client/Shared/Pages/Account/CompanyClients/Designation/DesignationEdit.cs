/*
 * Renders the page for editing a company client's designation, building the render tree by hand
 * instead of from Razor markup. The route's ParentCompanyId and CompanyClientId build the link
 * back to the client tab. The ViewModel inherited from DesignationEditBase supplies the header
 * key, the save button's disabled state, the loading flag and the request object the form edits.
 * The Save button sits outside the form and submits it by form id. The EditForm then checks data
 * annotations and calls the base class's Save only when the request is valid.
 */
using Microsoft.AspNetCore.Components;
using Fleet.Environments;
using Application.Models;
using Fleet.Resources.Common;
using Fleet.Resources.Account;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.StateManagement;
using Microsoft.Extensions.Localization;
using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using Microsoft.Extensions.Logging;
using Fleet.Resources.Shared;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients.Designation
{
    /// <summary>
    /// Only authorized users reach the page; the last route makes Id optional, so a URL carrying
    /// only the two company ids also matches it.
    /// </summary>
    [Authorize]
    [Route("/designation-edit")]
    [Route("/designation-edit/{ParentCompanyId:int}/{CompanyClientId:int}")]
    [Route("/designation-edit/{ParentCompanyId:int}/{CompanyClientId:int}/{Id:int?}")]
    public class DesignationEdit : DesignationEditBase
    {
        /// <summary>
        /// Localizer for navigation menu texts; only the "my-clients" breadcrumb label is read from
        /// it here.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceNavMenu>? locNav { get; set; }

        /// <summary>
        /// Gets or sets the localizer for common resources.
        /// </summary>
        /// <value>
        /// The localizer for common resources.
        /// </value>
        [Inject] private IStringLocalizer<ResourceCommon>? locCommon { get; set; }

        /// <summary>
        /// Gets or sets the localizer for resources related to the main account of Fleet Management.
        /// </summary>
        /// <value>
        /// The localizer for main account resources.
        /// </value>
        [Inject] IStringLocalizer<ResourceMainAccount>? localizer { get; set; }

        /// <summary>
        /// Gets or sets the product environment.
        /// </summary>
        /// <value>
        /// The product environment.
        /// </value>
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Renders the designation edit page with its breadcrumb, action buttons and form.
        /// </summary>
        /// <param name="builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Built once per render and shared by the breadcrumb link and the Close button, so
            // both return to the same tab; for ParentCompanyId 5 and CompanyClientId 12 it yields
            // "/company-client-tab/5/12/1".
            string clientTabUrl = "/company-client-tab/" + ParentCompanyId.ToString() + "/" + CompanyClientId.ToString() + "/1";

            // Each sequence number is a fixed literal tied to its call site so Blazor's diffing
            // can match frames between renders; keep them as constants and keep them increasing
            // when inserting calls.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "pb-2");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "heading_top_section");
            builder.OpenElement(6, "nav");
            builder.AddAttribute(7, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(8, "aria-label", "breadcrumb");
            builder.OpenElement(9, "ol");
            builder.AddAttribute(10, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(11, "li");
            builder.AddAttribute(12, "class", "breadcrumb-item active");
            builder.OpenElement(13, "a");
            // The first breadcrumb item is plain text with no href, while the second links to
            // clientTabUrl.
            builder.AddContent(14, locNav["my-clients"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(16, "li");
            builder.AddAttribute(17, "class", "breadcrumb-item");
            builder.OpenElement(18, "a");
            builder.AddAttribute(19, "href", clientTabUrl);
            builder.AddContent(20, locCommon["designations"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(22, "li");
            builder.AddAttribute(23, "class", "breadcrumb-item active");
            builder.OpenElement(24, "a");
            // PageHeader is used as a resource key rather than as display text, so its value must
            // exist in the main-account resources to show a translated title; the same key titles
            // the form card below.
            builder.AddContent(25, localizer[ViewModel.PageHeader].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "row pt-4 pb-4 align-items-center");
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "col-12");
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "heading");
            builder.OpenElement(33, "h3");
            builder.AddAttribute(34, "class", "fw-bold mb-0");
            builder.AddMarkupContent(35, "<a href=\"/company-client-tab\" class=\"text-green mr-2\"><i class=\"bx bxs-left-arrow-circle bx-sm\"></i></a> ");
            builder.AddContent(36, locCommon["designations"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(38, "div");
            builder.AddAttribute(39, "class", "row");
            builder.OpenElement(40, "div");
            builder.AddAttribute(41, "class", "col-12");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "tab-button");
            builder.OpenElement(44, "ul");
            builder.AddAttribute(45, "class", "list-inline mb-0");
            builder.OpenElement(46, "li");
            builder.AddAttribute(47, "class", "list-inline-item");
            builder.OpenElement(48, "button");
            builder.AddAttribute(49, "class", "btn tab-butn active");
            builder.AddContent(50, locCommon["designations"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "col-12 text-end mb-3 mt-3");
            builder.OpenElement(54, "button");
            builder.AddAttribute(55, "type", "submit");
            // The HTML form attribute ties this button to the element rendered by the EditForm
            // with the id "form-create-designation", so clicking it submits that form even though
            // the button is outside it in the markup.
            builder.AddAttribute(56, "form", "form-create-designation");
            builder.AddAttribute(57, "class", "btn btn-green");
            // Blazor leaves a boolean attribute out when its value is false, so the button is only
            // disabled while IsButtonDisabled is true.
            builder.AddAttribute(58, "disabled", ViewModel.IsButtonDisabled);
            builder.AddContent(59, locCommon["save"].Value);
            builder.CloseElement();
            builder.OpenElement(61, "a");
            builder.AddAttribute(62, "href", clientTabUrl);
            builder.AddAttribute(63, "class", "btn btn-border");
            builder.AddContent(64, locCommon["close"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(65, " &nbsp;");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenComponent<EditForm>(67);
            // The EditForm builds its EditContext around this request object, so validation state
            // and field tracking refer to this exact instance.
            builder.AddAttribute(68, "Model", (object)ViewModel.CreateCompanyDesignationCommandRequest);
            // EditForm passes unmatched attributes on to its form element, which is how the id
            // needed by the Save button reaches the page.
            builder.AddAttribute(69, "id", "form-create-designation");
            // Save runs only after validation passes; an invalid submit shows messages and does
            // not call it.
            builder.AddAttribute(70, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
            // The child content receives the form's EditContext but does not read it; the inner
            // builder writes into the form's own render tree.
            builder.AddAttribute(71, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                // Enables checks from the data-annotation attributes on the request model; without
                // it the form has no validation rules and every submit counts as valid.
                formBuilder.OpenComponent<DataAnnotationsValidator>(72);
                formBuilder.CloseComponent();
                formBuilder.OpenElement(74, "div");
                formBuilder.AddAttribute(75, "class", "card shadow pb-3");
                formBuilder.OpenElement(76, "div");
                formBuilder.AddAttribute(77, "class", "card-header");
                formBuilder.OpenElement(78, "h6");
                formBuilder.AddContent(79, localizer[ViewModel.PageHeader].Value);
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.OpenElement(81, "div");
                formBuilder.AddAttribute(82, "class", "card-body");
                // The loading indicator is added above the fields while Loader is true; the input
                // stays rendered either way.
                if (ViewModel.Loader)
                {
                    formBuilder.OpenComponent<Fleet.Shared.Loading>(83);
                    formBuilder.CloseComponent();
                }
                formBuilder.OpenElement(84, "div");
                formBuilder.AddAttribute(85, "class", "row");
                formBuilder.OpenElement(86, "div");
                formBuilder.AddAttribute(87, "class", "col-lg-4 col-md-6 col-sm-12");
                formBuilder.OpenElement(88, "label");
                formBuilder.AddAttribute(89, "class", "form-label");
                formBuilder.AddContent(90, localizer["designation-name"].Value);
                formBuilder.AddContent(91, "  ");
                formBuilder.AddMarkupContent(92, "<span class=\"form-label text-danger\"> * </span>");
                formBuilder.CloseElement();
                formBuilder.OpenComponent<TelerikTextBox>(94);
                formBuilder.AddAttribute(95, "Id", "garageName");
                formBuilder.AddAttribute(96, "Class", "form-control");
                formBuilder.AddAttribute(97, "Placeholder", localizer["designation-name"].Value);
                // The text box is bound by hand: Value shows the current title, and ValueChanged
                // writes each edit back into the request that the form validates and saves.
                formBuilder.AddAttribute(98, "Value", ViewModel.CreateCompanyDesignationCommandRequest.DesignationTitle);
                formBuilder.AddAttribute(99, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ViewModel.CreateCompanyDesignationCommandRequest.DesignationTitle = value));
                // ValueExpression lets the text box find its field in the EditContext, so
                // validation state attaches to DesignationTitle.
                formBuilder.AddAttribute(100, "ValueExpression", (Expression<Func<string>>)(() => ViewModel.CreateCompanyDesignationCommandRequest.DesignationTitle));
                formBuilder.CloseComponent();
                formBuilder.OpenComponent<ValidationMessage<string>>(102);
                // The For expression must point at the same property as ValueExpression so that
                // messages raised for DesignationTitle appear under this input.
                formBuilder.AddAttribute(103, "For", (Expression<Func<string>>)(() => ViewModel.CreateCompanyDesignationCommandRequest.DesignationTitle));
                formBuilder.CloseComponent();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
                formBuilder.CloseElement();
            }));
            // Closes the EditForm; the nested CloseElement calls above end the fields, row, card
            // body and card in the reverse order they were opened.
            builder.CloseComponent();
        }
    }
}
