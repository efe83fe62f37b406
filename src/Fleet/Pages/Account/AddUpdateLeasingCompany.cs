/*
 * Renders the add/edit form for a leasing company as a Blazor render tree written in code, over a
 * model and edit context supplied by the base class. BuildRenderTree wraps everything in an
 * EditForm whose valid submit calls Save. RenderLeasingCompanyForm then lays out a breadcrumb and
 * header, a company details card, the invoice and cost-approval address cards, and a table of
 * approval product groups. Each field is built from small RenderFragment helpers: an input (text
 * box, drop-down, postcode with a verify button, or phone with a country code) is wrapped by Field
 * with a label, an optional required marker and a validation message, and AddFields places a run
 * of them in a row. Every input writes straight back into leasingCompanyModels through its
 * ValueChanged callback, and its ValueExpression ties it to the edit context for validation.
 */
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Telerik.Blazor.Components;


namespace Fleet.Pages.Account
{
    /// <summary>
    /// Holds only rendering. The model, lookup lists, flags and handlers used here (Save, Close,
    /// SelectLeasingMode, SameAsInvoiceAddress, the postcode handlers and lookups) are inherited
    /// from AddUpdateLeasingCompanyBase and read by name.
    /// </summary>
    public class AddUpdateLeasingCompany : AddUpdateLeasingCompanyBase
    {
        #region Navigation  

        /// <summary>
        /// Page-specific keys come from localizer, shared labels such as save, close, select and
        /// the address labels come from locCommon, and only the breadcrumb root comes from locNav.
        /// </summary>
        [Inject] private IStringLocalizer<Fleet.Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<Fleet.Resources.Account.ResourceMainAccount> localizer { get; set; }
        #endregion

        #region Inject  
     
        [Inject] private Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Raw HTML that FieldLabel appends inside a label when a field is marked required; it is
        /// added as markup, so the span is rendered as an element rather than as encoded text.
        /// </summary>
        private const string RequiredMarkup = "<span class=\"form-label text-danger\"> * </span>";
        /// <summary>
        /// Company fields sit three per row from lg up, two per row at sm and md, and one per row
        /// below sm; address fields sit two per row at xl and wider and take the full width below
        /// that.
        /// </summary>
        private const string CompanyColumnClass = "col-xl-4 col-lg-4 col-md-6 col-sm-6 col-12 mb-3";
        private const string AddressColumnClass = "col-xl-6 mb-3";

        /// <summary>
        /// Builds the outer EditForm. Sequence numbers only need to be unique and stable within one
        /// method or fragment, because Blazor's diff matches nodes by them; that is why each helper
        /// fragment starts its own numbering at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<EditForm>(0);
            __builder.AddAttribute(1, "EditContext", editCompanyContext);
            // Save runs only when the edit context validates, and the header's submit button is
            // what triggers it. Passing this as receiver makes the component re-render after the
            // handler finishes.
            __builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<Task>(Save)));
            // The EditContext argument passed to the child content is ignored. The method group
            // RenderLeasingCompanyForm serves as the child fragment, so the content reads the
            // model through fields instead.
            __builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => RenderLeasingCompanyForm));
            __builder.CloseComponent();
        }

        private void RenderLeasingCompanyForm(RenderTreeBuilder builder)
        {
            // Rendered before the Loader check, so the validator is present on every render. The
            // object-graph validator also checks nested objects such as the two address models.
            builder.OpenComponent<ObjectGraphDataAnnotationsValidator>(0);
            builder.CloseComponent();
            // While Loader is true, only the validator and a loading indicator render. The return
            // skips the rest of the form, including its save button.
            if (Loader)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(1);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(2, "section");
            builder.AddAttribute(3, "class", "pb-2");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "heading_top_section");
            // The breadcrumb shows the admin root and the current page, with '>' set as the
            // Bootstrap divider through the CSS variable.
            builder.OpenElement(8, "nav");
            builder.AddAttribute(9, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(10, "aria-label", "breadcrumb");
            builder.OpenElement(11, "ol");
            builder.AddAttribute(12, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(13, "li");
            builder.AddAttribute(14, "class", "breadcrumb-item");
            builder.AddContent(15, locNav["admin"]);
            builder.CloseElement();
            builder.AddMarkupContent(16, "\r\n");
            builder.OpenElement(17, "li");
            builder.AddAttribute(18, "class", "breadcrumb-item active");
            builder.AddAttribute(19, "aria-current", "page");
            builder.AddContent(20, localizer["leasingcompany"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(21, "\r\n");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "row pt-2 align-items-center");
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "col-12 col-lg-7 col-sm-6");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "heading");
            builder.OpenElement(28, "h3");
            builder.AddAttribute(29, "class", "fw-bold mb-0");
            // The back arrow and the Close button below both call the same Close handler.
            builder.OpenElement(30, "a");
            builder.AddAttribute(31, "class", "text-green mr-2 pointer-event");
            builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Close)));
            builder.AddMarkupContent(33, "<i class=\"bx bxs-left-arrow-circle bx-sm\"></i>");
            builder.CloseElement();
            builder.AddContent(34, " ");
            builder.AddContent(35, localizer["leasingcompany"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "col-lg-5 col-sm-6 col-12 text-sm-right");
            builder.OpenElement(39, "button");
            // This is the only submit button. It posts the EditForm, so validation runs and Save
            // is called only if validation passes.
            builder.AddAttribute(40, "type", "submit");
            builder.AddAttribute(41, "class", "btn btn-green");
            builder.AddContent(42, locCommon["save"]);
            builder.CloseElement();
            // The line-break markup keeps the whitespace between sibling elements, which produces
            // the small gap between inline items such as the two header buttons.
            builder.AddMarkupContent(43, "\r\n");
            builder.OpenElement(44, "button");
            // type=button keeps Close from submitting the form and triggering validation.
            builder.AddAttribute(45, "type", "button");
            builder.AddAttribute(46, "class", "btn btn-border");
            builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Close)));
            builder.AddContent(48, locCommon["close"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(49, "\r\n");
            builder.OpenElement(50, "div");
            builder.AddAttribute(51, "class", "card border-0 shadow mt-3");
            // CardHeader returns a fragment, so AddContent renders it as a child at this position.
            builder.AddContent(52, CardHeader(localizer["companyDetail"]));
            builder.AddMarkupContent(53, "\r\n");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "card-body ");
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "row");
            // Company row: name and type show a required marker and a validation message. The
            // leasor number gets neither, and its null placeholder leaves the attribute out. The
            // type drop-down lists LeasingCompanyMode items, showing DisplayValue and binding
            // MetadataValue. A choice calls SelectLeasingMode with that string instead of setting
            // LeasingMode directly, while the shown value is still read from
            // leasingCompanyModels.LeasingMode.
            AddFields(builder,
                Field(CompanyColumnClass, localizer["leasingcompanyname"], true,
                    TextBoxInput(localizer["leasingcompanyname"], true, leasingCompanyModels.Name, value => leasingCompanyModels.Name = value, () => leasingCompanyModels.Name),
                    () => leasingCompanyModels.Name),
                Field(CompanyColumnClass, localizer["leasorno"], false,
                    TextBoxInput(null, true, leasingCompanyModels.LeasorNumber, value => leasingCompanyModels.LeasorNumber = value, () => leasingCompanyModels.LeasorNumber),
                    null),
                Field(CompanyColumnClass, localizer["type"], true,
                    DropDownInput<MetaDataModel>("LeasingCompany", " date-time form-control bg-white", LeasingCompanyMode, "DisplayValue", "MetadataValue", locCommon["select"], true,
                        leasingCompanyModels.LeasingMode, EventCallback.Factory.Create<string>(this, (string leasingMode) => SelectLeasingMode(leasingMode)), () => leasingCompanyModels.LeasingMode),
                    () => leasingCompanyModels.LeasingMode));
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(58, "\r\n");
            // Two equal address columns from sm up, invoice on the left and cost approval on the
            // right. Below sm they stack, and mt-4 spaces the second card from the first.
            builder.OpenElement(59, "div");
            builder.AddAttribute(60, "class", "row mt-4 border-0 ");
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6");
            builder.OpenElement(63, "div");
            builder.AddAttribute(64, "class", "card shadow h-100");
            builder.AddContent(65, CardHeader(localizer["invoiceaddress"]));
            builder.AddMarkupContent(66, "\r\n");
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "card-body");
            builder.OpenElement(69, "label");
            builder.AddAttribute(70, "class", "fw-500");
            builder.AddContent(71, localizer["defaultLeasingAddress"]);
            builder.CloseElement();
            builder.AddMarkupContent(72, "\r\n");
            builder.OpenElement(73, "div");
            builder.AddAttribute(74, "class", "row mt-3");
            // InvoiceAddressFields builds a new fragment on each render, so its lambdas capture
            // the model values current at that render.
            builder.AddContent(75, InvoiceAddressFields());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(76, "\r\n");
            builder.OpenElement(77, "div");
            builder.AddAttribute(78, "class", "col-xl-6 col-lg-6 col-md-6 col-sm-6 mt-sm-0 mt-4");
            builder.OpenElement(79, "div");
            builder.AddAttribute(80, "class", "card shadow h-100");
            builder.AddContent(81, CardHeader(localizer["costapprovaladdress"]));
            builder.AddMarkupContent(82, "\r\n");
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "card-body");
            builder.OpenElement(85, "div");
            builder.AddAttribute(86, "class", "mb-2 d-flex align-items-center");
            // The 'same as invoice' checkbox. ValueChanged stores the flag on the cost-approval
            // address, and OnChange also calls SameAsInvoiceAddress with the new value passed as
            // an object.
            builder.OpenComponent<TelerikCheckBox<bool>>(87);
            builder.AddAttribute(88, "Class", "mb-2");
            builder.AddAttribute(89, "OnChange", EventCallback.Factory.Create<object>(this, new Action<object>(SameAsInvoiceAddress)));
            builder.AddAttribute(90, "Value", leasingCompanyModels.CostApprovalAddress.IsSameAsInvoiceAddress);
            builder.AddAttribute(91, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => leasingCompanyModels.CostApprovalAddress.IsSameAsInvoiceAddress = value));
            builder.AddAttribute(92, "ValueExpression", (Expression<Func<bool>>)(() => leasingCompanyModels.CostApprovalAddress.IsSameAsInvoiceAddress));
            builder.CloseComponent();
            builder.AddMarkupContent(93, "\r\n");
            builder.OpenElement(94, "label");
            builder.AddAttribute(95, "class", "pl-2 fw-500");
            builder.AddContent(96, localizer["sameAddress"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(97, "\r\n");
            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", "row mt-3");
            // Like the invoice fields, these are rebuilt on every render, so a change to
            // IsApprovalAddressEnabled takes effect on the next render.
            builder.AddContent(100, CostApprovalAddressFields());
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(101, "\r\n");
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "card mt-4 border-0 shadow");
            // DivLeasingCompany is written straight after 'display:', so a value such as none
            // hides this whole card even though it is still rendered.
            builder.AddAttribute(104, "style", "display:" + DivLeasingCompany);
            builder.OpenElement(105, "div");
            builder.AddAttribute(106, "class", "card-body");
            builder.OpenElement(107, "div");
            // When the product group list is null, the card and its empty inner div still render
            // but the table is left out. An empty list gives a table with only its header row.
            if (leasingCompanyModels.ApprovalProductGroups != null)
            {
                builder.OpenElement(108, "div");
                builder.AddAttribute(109, "class", "row");
                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "col-12");
                builder.OpenElement(112, "table");
                builder.AddAttribute(113, "class", "table table-borderless mb-0 w-100");
                builder.OpenElement(114, "tr");
                builder.AddAttribute(115, "class", "border-bottom");
                builder.OpenElement(116, "th");
                builder.AddContent(117, localizer["servicesforapproval"]);
                builder.CloseElement();
                builder.AddMarkupContent(118, "\r\n");
                builder.OpenElement(119, "th");
                builder.AddAttribute(120, "class", "text-center");
                builder.AddContent(121, locCommon["action"]);
                builder.CloseElement();
                builder.CloseElement();
                // The sequence numbers inside the loop repeat on each pass, as Blazor allows for
                // loops. With no keys, rows are matched by position between renders.
                foreach (ServiceModel item in leasingCompanyModels.ApprovalProductGroups)
                {
                    builder.OpenElement(122, "tr");
                    builder.OpenElement(123, "td");
                    builder.AddContent(124, item.ProductGroupName);
                    builder.CloseElement();
                    builder.AddMarkupContent(125, "\r\n");
                    builder.OpenElement(126, "td");
                    builder.AddAttribute(127, "class", "text-center");
                    builder.OpenComponent<TelerikCheckBox<bool>>(128);
                    builder.AddAttribute(129, "Value", item.IsSelected);
                    // The foreach variable is new on each iteration, so each callback sets
                    // IsSelected on the item of its own row.
                    builder.AddAttribute(130, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => item.IsSelected = value));
                    builder.AddAttribute(131, "ValueExpression", (Expression<Func<bool>>)(() => item.IsSelected));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Invoice inputs are always enabled except country, which is read-only here and has no
        /// validation message. Postcode edits go to InvoiceAddressPostcodeChangeHandler rather than
        /// a plain setter, and the verify button runs the invoice postcode lookup. The city and
        /// state drop-downs show and bind each item's Name, so the stored value is the displayed
        /// name.
        /// </summary>
        private RenderFragment InvoiceAddressFields() => builder =>
        {
            AddFields(builder,
                AddressTextField(localizer["addressbranchname"], localizer["addressbranchname"], true,
                    leasingCompanyModels.InvoiceAddress.BranchName, value => leasingCompanyModels.InvoiceAddress.BranchName = value, () => leasingCompanyModels.InvoiceAddress.BranchName),
                AddressTextField(localizer["contactPerson"], localizer["contactPerson"], true,
                    leasingCompanyModels.InvoiceAddress.ContactPerson, value => leasingCompanyModels.InvoiceAddress.ContactPerson = value, () => leasingCompanyModels.InvoiceAddress.ContactPerson),
                AddressTextField(locCommon["street"], locCommon["street"], true,
                    leasingCompanyModels.InvoiceAddress.Street, value => leasingCompanyModels.InvoiceAddress.Street = value, () => leasingCompanyModels.InvoiceAddress.Street),
                AddressTextField(localizer["Buildingnumber"], localizer["houseno"], true,
                    leasingCompanyModels.InvoiceAddress.House, value => leasingCompanyModels.InvoiceAddress.House = value, () => leasingCompanyModels.InvoiceAddress.House),
                Field(AddressColumnClass, locCommon["postcode"], true,
                    PostCodeInput(true, leasingCompanyModels.InvoiceAddress.PostCode, InvoiceAddressPostcodeChangeHandler, () => leasingCompanyModels.InvoiceAddress.PostCode, GetCityStateCountryFromPostCodeForInvoiceAddress),
                    () => leasingCompanyModels.InvoiceAddress.PostCode),
                Field(AddressColumnClass, locCommon["city"], true,
                    DropDownInput<CityByCountryIdResponseModel>("Country", "form-control date-time", InvoiceAddressCityByCountryIdResponse, "Name", "Name", locCommon["select"], true,
                        leasingCompanyModels.InvoiceAddress.City, EventCallback.Factory.Create<string>(this, value => leasingCompanyModels.InvoiceAddress.City = value), () => leasingCompanyModels.InvoiceAddress.City),
                    () => leasingCompanyModels.InvoiceAddress.City),
                Field(AddressColumnClass, locCommon["state"], true,
                    DropDownInput<GetStateByCountryIdResponseModel>("State", "form-control date-time", InvoiceAddressStateByCountryIdResponse, "Name", "Name", locCommon["select"], true,
                        leasingCompanyModels.InvoiceAddress.State, EventCallback.Factory.Create<string>(this, value => leasingCompanyModels.InvoiceAddress.State = value), () => leasingCompanyModels.InvoiceAddress.State),
                    () => leasingCompanyModels.InvoiceAddress.State),
                Field(AddressColumnClass, locCommon["country"], false,
                    TextBoxInput(locCommon["country"], false, leasingCompanyModels.InvoiceAddress.Country, value => leasingCompanyModels.InvoiceAddress.Country = value, () => leasingCompanyModels.InvoiceAddress.Country),
                    null),
                AddressTextField(locCommon["emailAddress"], locCommon["emailAddress"], true,
                    leasingCompanyModels.InvoiceAddress.Email, value => leasingCompanyModels.InvoiceAddress.Email = value, () => leasingCompanyModels.InvoiceAddress.Email),
                Field("col-xxl-6 mb-3", localizer["phonenumber"], true,
                    PhoneInput(true, leasingCompanyModels.InvoiceAddress.Phone, value => leasingCompanyModels.InvoiceAddress.Phone = value, () => leasingCompanyModels.InvoiceAddress.Phone),
                    () => leasingCompanyModels.InvoiceAddress.Phone));
        };

        /// <summary>
        /// Uses the same layout as the invoice fields, but each input's Enabled follows
        /// IsApprovalAddressEnabled. The required flags are fixed at true, so markers and
        /// validation messages still render when the inputs are disabled.
        /// </summary>
        private RenderFragment CostApprovalAddressFields() => builder =>
        {
            AddFields(builder,
                AddressTextField(localizer["addressbranchname"], localizer["addressbranchname"], IsApprovalAddressEnabled,
                    leasingCompanyModels.CostApprovalAddress.BranchName, value => leasingCompanyModels.CostApprovalAddress.BranchName = value, () => leasingCompanyModels.CostApprovalAddress.BranchName),
                AddressTextField(localizer["contactPerson"], localizer["contactPerson"], IsApprovalAddressEnabled,
                    leasingCompanyModels.CostApprovalAddress.ContactPerson, value => leasingCompanyModels.CostApprovalAddress.ContactPerson = value, () => leasingCompanyModels.CostApprovalAddress.ContactPerson),
                AddressTextField(locCommon["street"], locCommon["street"], IsApprovalAddressEnabled,
                    leasingCompanyModels.CostApprovalAddress.Street, value => leasingCompanyModels.CostApprovalAddress.Street = value, () => leasingCompanyModels.CostApprovalAddress.Street),
                AddressTextField(localizer["Buildingnumber"], localizer["houseno"], IsApprovalAddressEnabled,
                    leasingCompanyModels.CostApprovalAddress.House, value => leasingCompanyModels.CostApprovalAddress.House = value, () => leasingCompanyModels.CostApprovalAddress.House),
                Field(AddressColumnClass, locCommon["postcode"], true,
                    PostCodeInput(IsApprovalAddressEnabled, leasingCompanyModels.CostApprovalAddress.PostCode, CostApprovalAddressPostcodeChangeHandler, () => leasingCompanyModels.CostApprovalAddress.PostCode, GetCityStateCountryFromPostCodeForCostApprovalAddress),
                    () => leasingCompanyModels.CostApprovalAddress.PostCode),
                Field(AddressColumnClass, locCommon["city"], true,
                    DropDownInput<CityByCountryIdResponseModel>("Country", "form-control date-time", CostApprovalCityByCountryIdResponse, "Name", "Name", locCommon["select"], IsApprovalAddressEnabled,
                        leasingCompanyModels.CostApprovalAddress.City, EventCallback.Factory.Create<string>(this, value => leasingCompanyModels.CostApprovalAddress.City = value), () => leasingCompanyModels.CostApprovalAddress.City),
                    () => leasingCompanyModels.CostApprovalAddress.City),
                Field(AddressColumnClass, locCommon["state"], true,
                    DropDownInput<GetStateByCountryIdResponseModel>("State", "form-control date-time", CostApprovalStateByCountryIdResponse, "Name", "Name", locCommon["select"], IsApprovalAddressEnabled,
                        leasingCompanyModels.CostApprovalAddress.State, EventCallback.Factory.Create<string>(this, value => leasingCompanyModels.CostApprovalAddress.State = value), () => leasingCompanyModels.CostApprovalAddress.State),
                    () => leasingCompanyModels.CostApprovalAddress.State),
                Field(AddressColumnClass, locCommon["country"], false,
                    TextBoxInput(locCommon["country"], false, leasingCompanyModels.CostApprovalAddress.Country, value => leasingCompanyModels.CostApprovalAddress.Country = value, () => leasingCompanyModels.CostApprovalAddress.Country),
                    null),
                AddressTextField(locCommon["emailAddress"], locCommon["emailAddress"], IsApprovalAddressEnabled,
                    leasingCompanyModels.CostApprovalAddress.Email, value => leasingCompanyModels.CostApprovalAddress.Email = value, () => leasingCompanyModels.CostApprovalAddress.Email),
                Field("col-xxl-6 mb-3", localizer["phonenumber"], true,
                    PhoneInput(IsApprovalAddressEnabled, leasingCompanyModels.CostApprovalAddress.Phone, value => leasingCompanyModels.CostApprovalAddress.Phone = value, () => leasingCompanyModels.CostApprovalAddress.Phone),
                    () => leasingCompanyModels.CostApprovalAddress.Phone));
        };

        /// <summary>
        /// Places fields one after another with a line break between them, e.g. three fields give
        /// field, break, field, break, field. An empty array renders nothing. Reusing sequence
        /// numbers 0 and 1 on each pass is the loop pattern Blazor's diff accepts.
        /// </summary>
        private static void AddFields(RenderTreeBuilder builder, params RenderFragment[] fields)
        {
            for (var i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                {
                    builder.AddMarkupContent(0, "\r\n");
                }
                builder.AddContent(1, fields[i]);
            }
        }

        /// <summary>
        /// Card header with a title. The title is added as text, so it is HTML-encoded rather than
        /// treated as markup.
        /// </summary>
        private static RenderFragment CardHeader(string title) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card-header bg-white pt-3 pb-3");
            builder.OpenElement(2, "h6");
            builder.AddAttribute(3, "class", "heading-6");
            builder.AddContent(4, title);
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Label with the given text. When required is true, RequiredMarkup follows after a line
        /// break, inside the same label element.
        /// </summary>
        private static RenderFragment FieldLabel(string text, bool required) => builder =>
        {
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "fw-500");
            builder.AddContent(2, text);
            if (required)
            {
                builder.AddMarkupContent(3, "\r\n");
                builder.AddMarkupContent(4, RequiredMarkup);
            }
            builder.CloseElement();
        };

        /// <summary>
        /// Shows the edit context's messages for the field the expression points to. Messages are
        /// keyed by that field, so the expression must name the same property as the input's
        /// ValueExpression.
        /// </summary>
        private static RenderFragment ValidationFor<TValue>(Expression<Func<TValue>> field) => builder =>
        {
            builder.OpenComponent<ValidationMessage<TValue>>(0);
            builder.AddAttribute(1, "For", field);
            builder.CloseComponent();
        };

        /// <summary>
        /// Column wrapper that renders the label, then the input, then a validation message only
        /// when validationFor is not null. Every caller that passes an expression uses the same one
        /// as its input's ValueExpression, so messages follow the edited property.
        /// </summary>
        private static RenderFragment Field(string columnClass, string label, bool required, RenderFragment input, Expression<Func<string>> validationFor) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", columnClass);
            builder.AddContent(2, FieldLabel(label, required));
            builder.AddMarkupContent(3, "\r\n");
            builder.AddContent(4, input);
            if (validationFor != null)
            {
                builder.AddMarkupContent(5, "\r\n");
                builder.AddContent(6, ValidationFor(validationFor));
            }
            builder.CloseElement();
        };

        /// <summary>
        /// Text box in an address column that is always labelled required and validated against the
        /// property it binds; enabled only controls whether it can be edited.
        /// </summary>
        private RenderFragment AddressTextField(string label, string placeholder, bool enabled, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression)
            => Field(AddressColumnClass, label, true, TextBoxInput(placeholder, enabled, value, valueChanged, valueExpression), valueExpression);

        /// <summary>
        /// Telerik text box bound through Value plus ValueChanged, with ValueExpression letting it
        /// report to the edit context. Placeholder and MaxLength are added only when supplied, so
        /// the component keeps its defaults otherwise; the phone number, for example, passes 13.
        /// </summary>
        private RenderFragment TextBoxInput(string placeholder, bool enabled, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression, int? maxLength = null) => builder =>
        {
            builder.OpenComponent<TelerikTextBox>(0);
            builder.AddAttribute(1, "Class", "form-control");
            builder.AddAttribute(2, "Enabled", enabled);
            if (placeholder != null)
            {
                builder.AddAttribute(3, "Placeholder", placeholder);
            }
            if (maxLength.HasValue)
            {
                builder.AddAttribute(4, "MaxLength", maxLength);
            }
            builder.AddAttribute(5, "Value", value);
            // The Action is wrapped with this as receiver, so each change updates the model and
            // then re-renders this component.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, valueChanged));
            builder.AddAttribute(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Generic Telerik drop-down whose items are TItem and whose value is a string: textField
        /// names the property shown and valueField names the one stored. Id and DefaultText are
        /// left out when null; the phone code list passes neither, so it shows no placeholder
        /// entry.
        /// </summary>
        private static RenderFragment DropDownInput<TItem>(string id, string cssClass, IEnumerable<TItem> data, string textField, string valueField, string defaultText, bool enabled,
            string value, EventCallback<string> valueChanged, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenComponent<TelerikDropDownList<TItem, string>>(0);
            if (id != null)
            {
                builder.AddAttribute(1, "Id", id);
            }
            builder.AddAttribute(2, "Class", cssClass);
            builder.AddAttribute(3, "Data", data);
            builder.AddAttribute(4, "TextField", textField);
            builder.AddAttribute(5, "ValueField", valueField);
            if (defaultText != null)
            {
                builder.AddAttribute(6, "DefaultText", defaultText);
            }
            builder.AddAttribute(7, "Enabled", enabled);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", valueChanged);
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
        };

        /// <summary>
        /// Postcode text box with a verify button beside it, split into 7 and 5 columns. The button
        /// is type=button, so clicking it runs the supplied lookup without submitting the form.
        /// </summary>
        private RenderFragment PostCodeInput(bool enabled, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression, Func<Task> verify) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-7 pr-0");
            builder.AddContent(4, TextBoxInput(locCommon["postcode"], enabled, value, valueChanged, valueExpression));
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "col-5 pl-0");
            builder.OpenElement(8, "button");
            builder.AddAttribute(9, "type", "button");
            builder.AddAttribute(10, "class", "verify-btn");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, verify));
            builder.AddContent(12, locCommon["verify"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        };

        /// <summary>
        /// Phone row: a country-code drop-down over contryCodes that shows each pair's Value and
        /// stores its Key, followed by the number box capped at 13 characters. The code lives in
        /// the single contryCode field rather than the address model, so the invoice and
        /// cost-approval phone rows show and change the same code.
        /// </summary>
        private RenderFragment PhoneInput(bool enabled, string value, Action<string> valueChanged, Expression<Func<string>> valueExpression) => builder =>
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex ");
            builder.AddContent(2, DropDownInput<KeyValuePair<string, string>>(null, "form-control bg-white mr-2 w-75", contryCodes, "Value", "Key", null, enabled,
                contryCode, EventCallback.Factory.Create<string>(this, code => contryCode = code), () => contryCode));
            builder.AddMarkupContent(3, "\r\n");
            builder.AddContent(4, TextBoxInput(localizer["phonenumber"], enabled, value, valueChanged, valueExpression, 13));
            builder.CloseElement();
        };

        #endregion
    }

}
