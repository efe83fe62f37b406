/*
 * Renders the add/edit form for a company client as a hand-built Blazor render tree, on top of a
 * base class that supplies the view model, the edit context and the event handlers.
 * BuildRenderTree places a delete-confirmation dialog and an EditForm. The form holds a save/close
 * bar and three cards: client information, bank details and headquarter address. Every input is
 * two-way bound to a property of ViewModel.CreateCompanyCommandRequest or one of its nested
 * objects through Value, ValueChanged and ValueExpression, so the shared EditContext can validate
 * each field and show its message. Each helper opens its own region, which lets it number its
 * frames from zero wherever it is called; AddValidationMessage is the exception and uses two
 * consecutive sequence numbers of its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Application.Models;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CompanyClients
{
    /// <summary>
    /// The two routes let the page be reached with no integer segment, with ParentCompanyId alone,
    /// or with ParentCompanyId and Id. The int constraints mean a non-numeric segment matches
    /// neither route.
    /// </summary>
    [Authorize]
    [Route("/edit-company-client/{ParentCompanyId:int?}")]
    [Route("/edit-company-client/{ParentCompanyId:int?}/{Id:int?}")]
    public class EditCompanyClient : EditCompanyClientBase
    {
        /// <summary>
        /// Raw HTML placed after a label through AddMarkupContent, so it renders as markup rather
        /// than as escaped text.
        /// </summary>
        private const string RequiredMark = "<span class=\"form-label text-danger\"> * </span>";
        /// <summary>
        /// Bootstrap grid widths: 3 of 12 columns gives four fields per row on xl screens, 4 gives
        /// three on lg, and 6 gives two on md and sm; mb-3 spaces the rows.
        /// </summary>
        private const string FieldColumnClass = "col-xl-3 col-lg-4 col-md-6 col-sm-6 mb-3";
        /// <summary>
        /// Logo columns are twice as wide as field columns at xl and lg (6 vs 3, 8 vs 4), so one
        /// logo block takes the room of two fields.
        /// </summary>
        private const string LogoColumnClass = "col-xl-6 col-lg-8 col-md-6 col-sm-6 mb-3";
        /// <summary>
        /// Passed to the file input's accept attribute, which limits what the browser's file dialog
        /// offers to these image MIME types.
        /// </summary>
        private const string ImageTypes = "image/png, image/jpg, image/jpeg";

        /// <summary>
        /// The localizers return LocalizedString, which converts implicitly to string wherever a
        /// label or placeholder parameter expects one. The explicit casts before AddContent select
        /// the string overload.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Renders two top-level siblings, the confirmation dialog and the form, with fixed literal
        /// sequence numbers so the diff can match frames across renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dialog is always in the tree. Whether it shows depends only on
            // ViewModel.IsDeleteConfirmDialogVisible, and the user's yes/no answer goes back to
            // ViewModel.UserResponse as a bool.
            builder.OpenComponent<DeleteConfirm>(0);
            builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
            builder.AddAttribute(2, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
            builder.CloseComponent();

            // Uses the inherited editContext rather than a Model, so validation state and field
            // notifications are shared with the base class that created it.
            builder.OpenComponent<EditForm>(3);
            builder.AddAttribute(4, "EditContext", editContext);
            // OnValidSubmit runs SaveCompany only after the edit context validates without errors.
            // The save button in the action bar is what triggers the submit.
            builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, new Func<System.Threading.Tasks.Task>(SaveCompany)));
            // The lambda ignores its EditContext argument, since editContext is already in scope.
            // It returns the BuildFormContent method group, converted to a RenderFragment.
            builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(context => BuildFormContent));
            builder.CloseComponent();
        }

        /// <summary>
        /// Lays out the form body in order: validator, action bar, then the three cards. The
        /// validator must sit inside the EditForm to attach to its EditContext.
        /// </summary>
        private void BuildFormContent(RenderTreeBuilder builder)
        {
            // Unlike DataAnnotationsValidator, this validator can descend into nested objects such
            // as CompanyBankDetail and CompanyOfficeAddressDetails. That lets their field messages
            // appear under the inputs bound to them.
            builder.OpenComponent<ObjectGraphDataAnnotationsValidator>(0);
            builder.CloseComponent();
            // Each card gets its own parent sequence number. AddCard's region then restarts the
            // numbering inside, so the three cards can reuse the same inner frame numbers.
            BuildActionBar(builder, 1);
            AddCard(builder, 2, "card shadow", localizer["client-information"], BuildClientInformation);
            AddCard(builder, 3, "card shadow mt-4", localizer["bankdetails"], BuildBankDetails);
            AddCard(builder, 4, "card shadow mt-4 mb-5", localizer["headquarteradd"], BuildHeadquarterAddress);
        }

        private void BuildActionBar(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row mb-3 mt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "col-sm-12 text-right");

            // A submit-type button inside the EditForm triggers validation and, on success,
            // SaveCompany.
            builder.OpenElement(4, "button");
            builder.AddAttribute(5, "type", "submit");
            builder.AddAttribute(6, "class", "btn btn-green");
            builder.AddContent(7, (string)locCommon["save"]);
            builder.CloseElement();

            builder.AddContent(8, " ");

            // type=button keeps Close from submitting the form, so leaving the page runs neither
            // validation nor save.
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "type", "button");
            builder.AddAttribute(11, "class", "btn btn-border");
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => Navigate("/compnay-client-list"))));
            builder.AddContent(13, (string)locCommon["close"]);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a body fragment in a card with a header title. It is called three times from
        /// BuildFormContent with different sequence numbers, which is why its content sits in a
        /// region.
        /// </summary>
        private void AddCard(RenderTreeBuilder builder, int sequence, string cardClass, string title, RenderFragment body)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cardClass);

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header");
            builder.OpenElement(4, "h6");
            builder.AddContent(5, title);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body");
            // While ValueStateManagement.Loader is true, a Loading component is added above the
            // body. The body is still rendered rather than replaced, so the fields stay in the
            // tree during loading.
            if (ValueStateManagement.Loader)
            {
                builder.OpenComponent<Loading>(8);
                builder.CloseComponent();
            }
            // AddContent with a RenderFragment invokes the body builder, for example
            // BuildClientInformation, in place inside this card-body div.
            builder.AddContent(9, body);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Client information fields, each bound to a property of CreateCompanyCommandRequest.
        /// Sequence numbers 2 to 12 are the parent numbers of the field helpers' regions.
        /// </summary>
        private void BuildClientInformation(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row pt-2 pb-2 align-items-start");

            // The client number is shown read-only: enabled false disables the textbox, and
            // withValidation false leaves out its message because the user cannot change the
            // value.
            AddTextField(builder, 2, localizer["Clientnumber"], false, null, null,
                ViewModel.CreateCompanyCommandRequest.CompanyNo,
                value => ViewModel.CreateCompanyCommandRequest.CompanyNo = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyNo,
                withValidation: false, enabled: false);

            // The required flag only draws the asterisk. Whether an empty name is rejected depends
            // on the annotations on CompanyName, which the ValueExpression ties to this field.
            AddTextField(builder, 3, localizer["ClientName"], true, "CompanyName", localizer["ClientName"],
                ViewModel.CreateCompanyCommandRequest.CompanyName,
                value => ViewModel.CreateCompanyCommandRequest.CompanyName = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyName);

            AddTextField(builder, 4, localizer["contactPerson"], true, "ContactPersonName", localizer["contactPerson"],
                ViewModel.CreateCompanyCommandRequest.ContactPersonName,
                value => ViewModel.CreateCompanyCommandRequest.ContactPersonName = value,
                () => ViewModel.CreateCompanyCommandRequest.ContactPersonName);

            AddTextField(builder, 5, locCommon["email"], true, "ClientEmail", locCommon["email"],
                ViewModel.CreateCompanyCommandRequest.CompanyEmail,
                value => ViewModel.CreateCompanyCommandRequest.CompanyEmail = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyEmail);

            // Each phone field pairs a country-code dropdown with a number textbox. The string
            // before the number, Mobile or AdditionalPhoneNumber, tells CountryCodeChanged which
            // code the selection belongs to.
            AddPhoneField(builder, 6, locCommon["mobilenumber"], "MobileNumber",
                ViewModel.CreateCompanyCommandRequest.CountryCode,
                () => ViewModel.CreateCompanyCommandRequest.CountryCode,
                "Mobile",
                ViewModel.CreateCompanyCommandRequest.Mobile,
                value => ViewModel.CreateCompanyCommandRequest.Mobile = value,
                () => ViewModel.CreateCompanyCommandRequest.Mobile);

            AddPhoneField(builder, 7, localizer["phonenumber"], "PhoneNumber",
                ViewModel.CreateCompanyCommandRequest.PhoneCountryCode,
                () => ViewModel.CreateCompanyCommandRequest.PhoneCountryCode,
                "AdditionalPhoneNumber",
                ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber,
                value => ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber = value,
                () => ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber);

            // This field is optional: it gets no asterisk and no per-field message.
            AddTextField(builder, 8, localizer["toemail"], false, null, localizer["toemail"],
                ViewModel.CreateCompanyCommandRequest.ToEmail,
                value => ViewModel.CreateCompanyCommandRequest.ToEmail = value,
                () => ViewModel.CreateCompanyCommandRequest.ToEmail,
                withValidation: false);

            // Client type options come from ViewModel.ClientType; DisplayValue is shown and
            // MetadataValue is stored. AddSelectField always marks the label required.
            AddSelectField(builder, 9, localizer["Clienttype"], ViewModel.ClientType,
                ViewModel.CreateCompanyCommandRequest.ClientType,
                value => ViewModel.CreateCompanyCommandRequest.ClientType = value,
                () => ViewModel.CreateCompanyCommandRequest.ClientType);

            // Pricing model is displayed but disabled, so its value can only be what the view
            // model already holds.
            AddSelectField(builder, 10, localizer["pricing-model"], ViewModel.PricingModels,
                ViewModel.CreateCompanyCommandRequest.PricingModel,
                value => ViewModel.CreateCompanyCommandRequest.PricingModel = value,
                () => ViewModel.CreateCompanyCommandRequest.PricingModel,
                enabled: false);

            AddClientLogoField(builder, 11);
            AddCommunicationLogoField(builder, 12);

            builder.CloseElement();
        }

        /// <summary>
        /// Bank details are bound to the nested CompanyBankDetail object. That object must be
        /// non-null before rendering, or reading its properties throws.
        /// </summary>
        private void BuildBankDetails(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row pt-2 pb-2 align-items-end align-items-lg-start");

            AddTextField(builder, 2, localizer["bankName"], false, "CompanyName", localizer["bankName"],
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BankName,
                value => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BankName = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BankName);

            AddTextField(builder, 3, localizer["bankaccontno"], false, "ContactPersonName", localizer["bankaccontno"],
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BankAccountNumber,
                value => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BankAccountNumber = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BankAccountNumber);

            AddTextField(builder, 4, localizer["vatnumber"], true, "ContactPersonName", localizer["vatnumber"],
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.VATNumber,
                value => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.VATNumber = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.VATNumber);

            // The IBAN and BIC labels and placeholders are literal text, not localized.
            AddTextField(builder, 5, "IBAN", false, "ClientEmail", "IBAN",
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.IBAN,
                value => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.IBAN = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.IBAN);

            // BIC is the only bank field with a length cap: 20 characters, enforced by the
            // textbox.
            AddTextField(builder, 6, "BIC", false, "PhoneNumber", "BIC",
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BIC,
                value => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BIC = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.BIC,
                maxLength: 20);

            AddTextField(builder, 7, localizer["commercialNumber"], false, "ContactPersonName", localizer["commercialNumber"],
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.CommercialRegisterNumber,
                value => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.CommercialRegisterNumber = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyBankDetail.CommercialRegisterNumber);

            builder.CloseElement();
        }

        /// <summary>
        /// Headquarter address, bound to CompanyOfficeAddressDetails, which must likewise be
        /// non-null. Post code, city and state use dedicated helpers instead of AddTextField.
        /// </summary>
        private void BuildHeadquarterAddress(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pt-3");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "row");

            AddTextField(builder, 4, localizer["addressbranchname"], true, null, localizer["addressbranchname"],
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.BranchName,
                value => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.BranchName = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.BranchName);

            AddTextField(builder, 5, locCommon["street"], true, null, locCommon["street"],
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Street,
                value => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Street = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Street);

            AddTextField(builder, 6, localizer["houseno"], true, null, localizer["houseno"],
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.House,
                value => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.House = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.House);

            // The post code takes a whole grid column and carries its own Verify button.
            AddPostCodeField(builder, 7);

            // The city and state dropdowns list the items held in
            // ViewModel.CityByCountryIdResponse and StateByCountryIdResponse. The Name of the
            // chosen item is stored as the string value.
            AddLocationField<CityByCountryIdResponseModel>(builder, 8, locCommon["city"], "City",
                ViewModel.CityByCountryIdResponse,
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City,
                value => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City);

            AddLocationField<GetStateByCountryIdResponseModel>(builder, 9, locCommon["state"], "State",
                ViewModel.StateByCountryIdResponse,
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.State,
                value => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.State = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.State);

            // Country cannot be edited in this form, so the value shown comes from the view model;
            // no message is rendered for it.
            AddTextField(builder, 10, locCommon["country"], false, null, locCommon["country"],
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Country,
                value => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Country = value,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Country,
                withValidation: false, enabled: false);

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Lays out a label, then a row split 7/5 between the textbox and a Verify button, then one
        /// validation message under both.
        /// </summary>
        private void AddPostCodeField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            AddLabel(builder, 2, locCommon["postcode"], true);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-7 pr-0");
            // Unlike the other textboxes, changes go to the inherited valueChangeHandler rather
            // than a setter lambda, so the base class decides how a typed post code is stored.
            // maxLength caps input at 10 characters.
            AddTextBox(builder, 7, null, locCommon["postcode"],
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode,
                valueChangeHandler,
                () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode,
                maxLength: 10);
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-5 pl-0");
            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "type", "button");
            builder.AddAttribute(12, "class", "verify-btn pr-1 pl-1");
            // Verify calls the inherited async GetCityStateCountryFromPostCode. Because this
            // component is the EventCallback's receiver, it re-renders once the task completes and
            // shows any changes to the bound address fields.
            builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<System.Threading.Tasks.Task>(GetCityStateCountryFromPostCode)));
            builder.AddContent(14, (string)locCommon["verify"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();

            // Sequence 15 also consumes 16 inside AddValidationMessage; both come after the button
            // frames, which end at 14.
            AddValidationMessage(builder, 15, () => ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic over the item type of the city or state list. Both the text field and the value
        /// field are Name, so the displayed text and the stored value are the same string.
        /// </summary>
        private void AddLocationField<TItem>(RenderTreeBuilder builder, int sequence, string label, string id, IEnumerable<TItem> data, string value, Action<string> setValue, Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            AddLabel(builder, 2, label, true);
            // The id gives the dropdown a DOM id of City or State.
            AddDropDown<TItem>(builder, 3, data, "Name", "Name", "form-control", locCommon["select"], value,
                EventCallback.Factory.Create<string>(this, setValue), valueExpression, id: id);
            // The dropdown uses 3 and the break uses 4. The message starts at 5 and also takes 6.
            builder.AddMarkupContent(4, "<br>");
            AddValidationMessage(builder, 5, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// A labelled dropdown over metadata items that is always marked required; DisplayValue is
        /// shown and MetadataValue is stored. Passing enabled false sets Enabled=false on the list.
        /// </summary>
        private void AddSelectField(RenderTreeBuilder builder, int sequence, string label, IEnumerable<MetaDataModel> data, string value, Action<string> setValue, Expression<Func<string>> valueExpression, bool enabled = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            AddLabel(builder, 2, label, true);
            AddDropDown<MetaDataModel>(builder, 3, data, "DisplayValue", "MetadataValue", "form-control mr-2", locCommon["select"], value,
                EventCallback.Factory.Create<string>(this, setValue), valueExpression, enabled: enabled);
            AddValidationMessage(builder, 4, valueExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The number setter is applied directly, but the country code is routed through
        /// CountryCodeChanged with countryCodeTarget, so one helper serves both phone pairs. Both
        /// pairs use the same ViewModel.CountyCodes list.
        /// </summary>
        private void AddPhoneField(RenderTreeBuilder builder, int sequence, string label, string inputId, string countryCode, Expression<Func<string>> countryCodeExpression, string countryCodeTarget, string number, Action<string> setNumber, Expression<Func<string>> numberExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            AddLabel(builder, 2, label, true);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex ");
            // w-75 and mr-2 keep the code dropdown beside the textbox in the d-flex row.
            AddDropDown<MetaDataModel>(builder, 5, ViewModel.CountyCodes, "DisplayValue", "MetadataValue", "form-control mr-2 w-75", localizer["Selectcountycode"], countryCode,
                EventCallback.Factory.Create<string>(this, new Action<string>(selectedCountryCode => CountryCodeChanged(selectedCountryCode, countryCodeTarget))),
                countryCodeExpression);
            // Numbers are capped at 13 characters, and the label doubles as the placeholder.
            AddTextBox(builder, 6, inputId, label, number, setNumber, numberExpression, maxLength: 13);
            builder.CloseElement();

            // The number message at 7 uses 7 and 8, so the country code message starts at 9 to
            // keep sequence numbers unique within this region.
            AddValidationMessage(builder, 7, numberExpression);
            AddValidationMessage(builder, 9, countryCodeExpression);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The client logo is marked required. Its message is tied to LogoUrl, so any rule on
        /// LogoUrl shows here even though the input is a file picker.
        /// </summary>
        private void AddClientLogoField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", LogoColumnClass);
            AddLogoLabel(builder, 2, localizer["client-logo"], true);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-xl-3 col-md-6");
            AddFilePicker(builder, 7, EventCallback.Factory.Create<InputFileChangeEventArgs>(this, new Action<InputFileChangeEventArgs>(SelectedFilesChanged)));
            builder.AddMarkupContent(8, "<br>");
            AddValidationMessage(builder, 9, () => ViewModel.CreateCompanyCommandRequest.LogoUrl);
            builder.CloseElement();

            // When LogoUrl is null, only the picker column is rendered and no image frame is
            // added.
            if (ViewModel.CreateCompanyCommandRequest.LogoUrl != null)
            {
                // Sequence 11 skips 10 because the message at 9 also uses 10.
                AddLogoPreview(builder, 11, ViewModel.CreateCompanyCommandRequest.LogoUrl);
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Optional communication logo. Its preview reads the inherited TempEmailLogoUrl rather
        /// than a property of the request.
        /// </summary>
        private void AddCommunicationLogoField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", LogoColumnClass);
            AddLogoLabel(builder, 2, localizer["communication-logo"], false);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "row ");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "col-xl-3 col-md-6");
            AddFilePicker(builder, 7, EventCallback.Factory.Create<InputFileChangeEventArgs>(this, new Action<InputFileChangeEventArgs>(SelectedCommunicationLogoChanged)));
            builder.CloseElement();

            if (TempEmailLogoUrl != null)
            {
                AddLogoPreview(builder, 8, TempEmailLogoUrl);
                // The delete button appears only when Id is greater than zero; clicking it calls
                // the inherited DeleteCommunicationLogo.
                if (Id > 0)
                {
                    builder.OpenComponent<AntDesign.Button>(9);
                    builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(DeleteCommunicationLogo)));
                    builder.AddAttribute(11, "Id", "ant-button-delete");
                    // The trash icon is raw markup in the button's child content. Its sequence 13
                    // belongs to that fragment's own frame list, not to this region.
                    builder.AddAttribute(12, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(13, "<i class=\"bx bx-trash\"></i>")));
                    builder.CloseComponent();
                }
            }

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Like AddLabel, but it adds the mb-0 class, a space before the asterisk, and a 200px by
        /// 60px size hint to every logo label.
        /// </summary>
        private void AddLogoLabel(RenderTreeBuilder builder, int sequence, string text, bool required)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddAttribute(1, "class", "mb-0");
            builder.AddContent(2, text);
            if (required)
            {
                builder.AddContent(3, " ");
                builder.AddMarkupContent(4, RequiredMark);
            }
            builder.AddMarkupContent(5, " <small><em>(200px x 60px)</em></small>");
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The InputFile gets a class named to hide it, and the span after it carries the visible
        /// choose-file text. onChange receives the selection.
        /// </summary>
        private void AddFilePicker(RenderTreeBuilder builder, int sequence, EventCallback<InputFileChangeEventArgs> onChange)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<InputFile>(0);
            builder.AddAttribute(1, "OnChange", onChange);
            builder.AddAttribute(2, "class", "hidden-input-file");
            builder.AddAttribute(3, "accept", ImageTypes);
            builder.CloseComponent();

            builder.OpenElement(4, "span");
            builder.AddAttribute(5, "class", "upload-file");
            builder.AddContent(6, (string)localizer["choosefile"]);
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the image in a column beside the picker, 9 of 12 at xl next to the picker's 3.
        /// </summary>
        private void AddLogoPreview(RenderTreeBuilder builder, int sequence, string url)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-xl-9 col-md-6 pt-1");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "fixed-cp-logo company-logo mb-4");
            builder.OpenElement(4, "img");
            builder.AddAttribute(5, "src", url);
            builder.AddAttribute(6, "class", "img-fluid");
            builder.AddAttribute(7, "alt", (string)localizer["client-logo"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shared text input: a label, a textbox and an optional message in one grid column.
        /// required only adds the asterisk, and withValidation false leaves out the message; id,
        /// placeholder, maxLength and enabled pass through to AddTextBox.
        /// </summary>
        private void AddTextField(RenderTreeBuilder builder, int sequence, string label, bool required, string id, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression, bool withValidation = true, int? maxLength = null, bool enabled = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", FieldColumnClass);
            AddLabel(builder, 2, label, required);
            AddTextBox(builder, 3, id, placeholder, value, setValue, valueExpression, maxLength, enabled);
            if (withValidation)
            {
                AddValidationMessage(builder, 4, valueExpression);
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static because it uses no instance state. The asterisk markup follows the label text
        /// directly.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int sequence, string text, bool required)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            builder.AddContent(1, text);
            if (required)
            {
                builder.AddMarkupContent(2, RequiredMark);
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        private void AddTextBox(RenderTreeBuilder builder, int sequence, string id, string placeholder, string value, Action<string> setValue, Expression<Func<string>> valueExpression, int? maxLength = null, bool enabled = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikTextBox>(0);
            builder.AddAttribute(1, "Class", "form-control");
            // Optional attributes are added only when given, so the component's own defaults apply
            // otherwise. Each keeps a fixed sequence number whether or not it is emitted.
            if (id != null)
            {
                builder.AddAttribute(2, "Id", id);
            }
            if (placeholder != null)
            {
                builder.AddAttribute(3, "Placeholder", placeholder);
            }
            if (maxLength.HasValue)
            {
                builder.AddAttribute(4, "MaxLength", maxLength);
            }
            if (!enabled)
            {
                builder.AddAttribute(5, "Enabled", false);
            }
            builder.AddAttribute(6, "Value", value);
            // Wrapping setValue in an EventCallback with this as receiver makes the component
            // re-render after each change.
            builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(8, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Static generic dropdown builder: TItem is the item type and string is the bound value
        /// type. TextField and ValueField are property names on TItem, for example DisplayValue and
        /// MetadataValue for metadata lists.
        /// </summary>
        private static void AddDropDown<TItem>(RenderTreeBuilder builder, int sequence, IEnumerable<TItem> data, string textField, string valueField, string cssClass, string defaultText, string value, EventCallback<string> valueChanged, Expression<Func<string>> valueExpression, string id = null, bool enabled = true)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikDropDownList<TItem, string>>(0);
            if (id != null)
            {
                builder.AddAttribute(1, "Id", id);
            }
            builder.AddAttribute(2, "Class", cssClass);
            builder.AddAttribute(3, "Data", data);
            builder.AddAttribute(4, "TextField", textField);
            builder.AddAttribute(5, "ValueField", valueField);
            if (!enabled)
            {
                builder.AddAttribute(6, "Enabled", false);
            }
            // DefaultText is the placeholder entry: the localized select text, or the country code
            // prompt for phone fields.
            builder.AddAttribute(7, "DefaultText", defaultText);
            builder.AddAttribute(8, "Value", value);
            builder.AddAttribute(9, "ValueChanged", valueChanged);
            builder.AddAttribute(10, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// There is no region here: it writes at sequence and sequence + 1 in the caller's frame
        /// list, so callers must leave the next number free.
        /// </summary>
        private static void AddValidationMessage(RenderTreeBuilder builder, int sequence, Expression<Func<string>> forField)
        {
            builder.OpenComponent<ValidationMessage<string>>(sequence);
            // For identifies the bound field, and the message lists only the errors the
            // EditContext holds for that field.
            builder.AddAttribute(sequence + 1, "For", forField);
            builder.CloseComponent();
        }
    }
}
