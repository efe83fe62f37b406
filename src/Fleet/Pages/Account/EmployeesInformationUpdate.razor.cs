/*
 * Renders the employee edit page as a hand-built Blazor render tree rather than Razor markup. Data
 * and handlers come from the base class. An EditForm binds employeeModel, and each input writes
 * its value straight back into that model through a ValueChanged callback. A valid submit runs
 * AddUpdateEmployee. The form has a header with save and close actions, an employee information
 * card whose company, manager and designation fields appear only under the "Dynamic" pricing
 * model, and a credentials card for identification and driver licence data. Regions give each
 * helper its own sequence-number scope, so the helpers can reuse small constant numbers safely.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Net.Http;
using System.Text.Json;
using Fleet.Environments;
using Application.Models;
using System.Text.Encodings.Web;
using Fleet.Resources.Shared;
using Fleet.Resources.Common;
using Fleet.Resources.Account;
using Fleet.Shared;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    [Route("/employee-information-update/{EmployeeAspnetUserId}")]
    public class EmployeesInformationUpdate : EmployeesInformationUpdateBase
    {
        /// <summary>
        /// Bootstrap grid classes shared by the field blocks: EmployeeColumnClass sizes the four
        /// basic employee fields, and DynamicColumnClass sizes the pricing-dependent dropdowns.
        /// </summary>
        private const string EmployeeColumnClass = "col-xl-3 col-lg-6 col-sm-6 col-12 mb-3";
        private const string DynamicColumnClass = "col-xxl-3 col-xl-4 col-md-6 mb-3";
        /// <summary>
        /// CredentialColumnClass wraps each credential field, and CredentialRowClass lets the row
        /// decide how many of those columns fit per breakpoint.
        /// </summary>
        private const string CredentialColumnClass = "col mb-4";
        private const string CredentialRowClass = "row row-cols-1 row-cols-sm-2 row-cols-md-2 row-col-lg-2 row-cols-xl-4 row-cols-xxl-5";
        /// <summary>
        /// Display format for every date picker on the page: two-digit day, two-digit month and
        /// four-digit year, separated by hyphens.
        /// </summary>
        private const string DateFormat = "dd-MM-yyyy";

        /// <summary>
        /// Three localizers serve different resource sets: locNav for the breadcrumb root,
        /// locCommon for shared labels and buttons, and localizer for account-specific text.
        /// </summary>
        [Inject]
        IStringLocalizer<ResourceNavMenu> locNav { get; set; }

        [Inject]
        IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        IStringLocalizer<ResourceMainAccount> localizer { get; set; }

        [Inject]
        IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Root of the tree: one EditForm whose model is employeeModel, so DataAnnotations
        /// validation and the field expressions below all resolve against that object.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<EditForm>(0);
            builder.AddAttribute(1, "Model", employeeModel);
            // OnValidSubmit fires only after the form's EditContext validates without errors, so
            // AddUpdateEmployee never runs while a ValidationMessage would still show an error.
            builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, AddUpdateEmployee));
            // The EditContext argument is ignored; the child content is the same RenderFormContent
            // fragment each time, and the fields bind to employeeModel directly.
            builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => RenderFormContent));
            builder.CloseComponent();
        }

        /// <summary>
        /// Places the validator first so that validation is attached to the EditContext before any
        /// input renders, then draws the header and the two cards, each in its own region.
        /// </summary>
        private void RenderFormContent(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DataAnnotationsValidator>(0);
            builder.CloseComponent();

            // Each region restarts sequence numbering, so RenderHeader, RenderEmployeeInformation
            // and RenderUserCredentials can each start at 0 without colliding in the diff.
            builder.OpenRegion(1);
            RenderHeader(builder);
            builder.CloseRegion();

            builder.OpenRegion(2);
            RenderEmployeeInformation(builder);
            builder.CloseRegion();

            builder.OpenRegion(3);
            RenderUserCredentials(builder);
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the breadcrumb, the page title with a back arrow, and the save and close buttons.
        /// Both the arrow and the close button call the base-class Close handler.
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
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
            builder.AddAttribute(12, "class", "breadcrumb-item");
            builder.AddContent(13, locNav["admin"].Value);
            builder.CloseElement();
            builder.OpenElement(14, "li");
            builder.AddAttribute(15, "class", "breadcrumb-item active");
            builder.AddAttribute(16, "aria-current", "page");
            builder.AddContent(17, localizer["manageEmployee"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "row pt-2 align-items-center");

            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", " col-lg-7 col-sm-6 col-12");
            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "heading");
            builder.OpenElement(24, "h3");
            builder.AddAttribute(25, "class", "fw-bold mb-0");
            builder.OpenElement(26, "a");
            builder.AddAttribute(27, "class", "text-green mr-2");
            // The back arrow is an anchor with an onclick callback, so it navigates through Close
            // instead of following an href.
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddMarkupContent(29, "<i class=\"bx bxs-left-arrow-circle bx-sm\"></i>");
            builder.CloseElement();
            builder.AddContent(30, " ");
            builder.AddContent(31, localizer["manageEmployee"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "col-lg-5 col-sm-6 col-12 text-sm-right");
            builder.OpenElement(34, "button");
            // type="submit" inside the EditForm makes this button trigger validation and, if that
            // passes, OnValidSubmit.
            builder.AddAttribute(35, "type", "submit");
            builder.AddAttribute(36, "class", "btn btn-green");
            builder.AddContent(37, locCommon["save"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(38, "\n");
            builder.OpenElement(39, "button");
            // type="button" keeps the close button from submitting the form, so leaving the page
            // skips validation and saving.
            builder.AddAttribute(40, "type", "button");
            builder.AddAttribute(41, "class", "btn btn-border");
            builder.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
            builder.AddContent(43, locCommon["close"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// While PageProcessing is true the card body shows the SmallLoading component instead of
        /// the fields. Sequence 8 and sequence 9 keep the two branches distinct frames for the
        /// diff.
        /// </summary>
        private void RenderEmployeeInformation(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mb-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header");
            builder.OpenElement(4, "h6");
            builder.AddContent(5, localizer["employeeinformation"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body");
            if (PageProcessing)
            {
                builder.OpenComponent<SmallLoading>(8);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "row lh-lg");
                builder.OpenRegion(11);
                RenderEmployeeFields(builder);
                builder.CloseRegion();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Each field sits in its own region numbered 0–6. Because of this, skipping a conditional
        /// block (regions 4–6) never shifts the sequence numbers of the fields around it. Every
        /// field pairs a label, an input bound to employeeModel and a ValidationMessage keyed by
        /// the same property expression.
        /// </summary>
        private void RenderEmployeeFields(RenderTreeBuilder builder)
        {
            builder.OpenRegion(0);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", EmployeeColumnClass);
            // The " * " required mark is only visual; whether the field is actually required
            // depends on the DataAnnotations on the model.
            AddLabel(builder, 2, "fw-500", localizer["firstname"].Value, " * ");
            AddTextBox(builder, 3, null, localizer["firstname"].Value, employeeModel.FirstName,
                value => employeeModel.FirstName = value, () => employeeModel.FirstName);
            AddValidationMessage(builder, 4, () => employeeModel.FirstName);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(1);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", EmployeeColumnClass);
            AddLabel(builder, 2, "fw-500", localizer["lastname"].Value, " * ");
            AddTextBox(builder, 3, "DriverFirstName", localizer["lastname"].Value, employeeModel.LastName,
                value => employeeModel.LastName = value, () => employeeModel.LastName);
            AddValidationMessage(builder, 4, () => employeeModel.LastName);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(2);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", EmployeeColumnClass);
            AddLabel(builder, 2, "fw-500", locCommon["mobilenumber"].Value, " * ");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex ");
            // The country-code dropdown binds to the page's contryCode field rather than to
            // employeeModel, so it has no ValidationMessage of its own. It uses Key and Value as
            // its text and value fields.
            AddDropDownList(builder, 5, null, "form-control bg-white mr-2 w-75", contryCodes, "Key", "Value", null,
                contryCode, EventCallback.Factory.Create<string>(this, value => contryCode = value), () => contryCode, false);
            // The mobile text box is the only input with a MaxLength, capped at 13 characters.
            AddTextBox(builder, 6, "FleetMobile", locCommon["mobilenumber"].Value, employeeModel.Mobile,
                value => employeeModel.Mobile = value, () => employeeModel.Mobile, 13);
            builder.CloseElement();
            AddValidationMessage(builder, 7, () => employeeModel.Mobile);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(3);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", EmployeeColumnClass);
            AddLabel(builder, 2, "fw-500", locCommon["emailAddress"].Value, "*");
            AddTextBox(builder, 3, "FleetEmail", locCommon["emailAddress"].Value, employeeModel.Email,
                value => employeeModel.Email = value, () => employeeModel.Email);
            AddValidationMessage(builder, 4, () => employeeModel.Email);
            builder.CloseElement();
            builder.CloseRegion();

            // The company, manager and designation dropdowns appear only when PricingModel is
            // exactly "Dynamic". Under any other value these fields are not rendered.
            if (PricingModel == "Dynamic")
            {
                // Client managers do not get the client dropdown, so employeeModel.CompanyId is
                // not editable on this page for them.
                if (!IsClientManager)
                {
                    builder.OpenRegion(4);
                    builder.OpenElement(0, "div");
                    builder.AddAttribute(1, "class", DynamicColumnClass);
                    AddLabel(builder, 2, null, localizer["ClientName"].Value, " * ");
                    // Unlike the other dropdowns, a client change goes through
                    // OnClientsByCompanyChange instead of assigning employeeModel.CompanyId
                    // directly. The EventCallback receiver makes the component re-render after
                    // that handler finishes.
                    AddDropDownList(builder, 3, null, "form-control", GetAllCompanyForDropDownResponse, "CompanyName", "Id",
                        locCommon["select"].Value, employeeModel.CompanyId,
                        EventCallback.Factory.Create<int?>(this, companyId => OnClientsByCompanyChange(companyId)),
                        () => employeeModel.CompanyId, true);
                    AddValidationMessage(builder, 4, () => employeeModel.CompanyId);
                    builder.CloseElement();
                    builder.CloseRegion();
                }

                builder.OpenRegion(5);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", DynamicColumnClass);
                AddLabel(builder, 2, null, localizer["Manager"].Value, " * ");
                // Manager options come from GetAllFleetManager. The shown text is each item's
                // Name, and the stored value is its AspnetUserId string, which goes into
                // employeeModel.ManagerId.
                AddDropDownList(builder, 3, null, "form-control", GetAllFleetManager, "Name", "AspnetUserId",
                    locCommon["select"].Value, employeeModel.ManagerId,
                    EventCallback.Factory.Create<string>(this, value => employeeModel.ManagerId = value),
                    () => employeeModel.ManagerId, true);
                AddValidationMessage(builder, 4, () => employeeModel.ManagerId);
                builder.CloseElement();
                builder.CloseRegion();

                builder.OpenRegion(6);
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", DynamicColumnClass);
                AddLabel(builder, 2, null, localizer["designation-name"].Value, " * ");
                // Designation options show DesignationTitle and store the item's Id as the
                // nullable CompanyDesignationId.
                AddDropDownList(builder, 3, null, "form-control", CompanyDesignationResponse, "DesignationTitle", "Id",
                    locCommon["select"].Value, employeeModel.CompanyDesignationId,
                    EventCallback.Factory.Create<int?>(this, value => employeeModel.CompanyDesignationId = value),
                    () => employeeModel.CompanyDesignationId, true);
                AddValidationMessage(builder, 4, () => employeeModel.CompanyDesignationId);
                builder.CloseElement();
                builder.CloseRegion();
            }
        }

        /// <summary>
        /// Mirrors RenderEmployeeInformation: a card header, then either the loading indicator or
        /// both credential sections, each in its own region.
        /// </summary>
        private void RenderUserCredentials(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mb-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-header");
            builder.OpenElement(4, "h6");
            builder.AddContent(5, locCommon["user-credentials"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card-body tab-pane fade show");
            if (PageProcessing)
            {
                builder.OpenComponent<SmallLoading>(8);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenRegion(9);
                RenderIdentificationCredentials(builder);
                builder.CloseRegion();
                builder.OpenRegion(10);
                RenderDriverLicenseCredentials(builder);
                builder.CloseRegion();
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders the personal identification section: ID type, card number, issue date, place of
        /// issue and expiry date. None of these labels carries a required mark.
        /// </summary>
        private void RenderIdentificationCredentials(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "p");
            builder.OpenElement(1, "b");
            builder.AddContent(2, locCommon["personal-identification-credentials"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", CredentialRowClass);

            builder.OpenRegion(5);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["Id-card-type"].Value, null);
            // Options come from IDTypes. DisplayValue is shown to the user and MetadataValue is
            // stored in employeeModel.IDtype. No popup height limits are passed here.
            AddDropDownList(builder, 3, "IDtype", "form-control date-time", IDTypes, "DisplayValue", "MetadataValue",
                locCommon["select"].Value, employeeModel.IDtype,
                EventCallback.Factory.Create<string>(this, value => employeeModel.IDtype = value),
                () => employeeModel.IDtype, false);
            // The line break below the dropdown places its validation message on its own line.
            builder.AddMarkupContent(4, "<br>");
            AddValidationMessage(builder, 5, () => employeeModel.IDtype);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(6);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["Id-card-number"].Value, null);
            AddTextBox(builder, 3, "IDcardNumber", locCommon["Id-card-number"].Value, employeeModel.IDcardNumber,
                value => employeeModel.IDcardNumber = value, () => employeeModel.IDcardNumber);
            AddValidationMessage(builder, 4, () => employeeModel.IDcardNumber);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(7);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["date-of-issue"].Value, null);
            // Date pickers bind nullable DateTime values, so a cleared picker writes null back
            // into the model.
            AddDatePicker(builder, 3, "form-control ", locCommon["date-of-issue"].Value, "DateOfIdissue", employeeModel.DateOfIdissue,
                value => employeeModel.DateOfIdissue = value, () => employeeModel.DateOfIdissue);
            AddValidationMessage(builder, 4, () => employeeModel.DateOfIdissue);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(8);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["place-of-issue"].Value, null);
            AddTextBox(builder, 3, "PlaceOfIssue", locCommon["place-of-issue"].Value, employeeModel.PlaceOfIssue,
                value => employeeModel.PlaceOfIssue = value, () => employeeModel.PlaceOfIssue);
            AddValidationMessage(builder, 4, () => employeeModel.PlaceOfIssue);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(9);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["valid-until"].Value, null);
            AddDatePicker(builder, 3, "form-control", locCommon["valid-until"].Value, "IDvalidUntilDate", employeeModel.IDvalidUntilDate,
                value => employeeModel.IDvalidUntilDate = value, () => employeeModel.IDvalidUntilDate);
            AddValidationMessage(builder, 4, () => employeeModel.IDvalidUntilDate);
            builder.CloseElement();
            builder.CloseRegion();

            builder.CloseElement();
        }

        /// <summary>
        /// Renders the driver licence section: licence number, issue date, licence class and
        /// control date. Its layout matches the identification section.
        /// </summary>
        private void RenderDriverLicenseCredentials(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "p");
            builder.AddAttribute(1, "class", " mt-4");
            builder.OpenElement(2, "b");
            builder.AddContent(3, locCommon["driver-license-credentials"].Value);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", CredentialRowClass);

            builder.OpenRegion(6);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["driver-license-number"].Value, null);
            AddTextBox(builder, 3, "DrivingLicenceNumber", locCommon["driver-license-number"].Value, employeeModel.DrivingLicenceNumber,
                value => employeeModel.DrivingLicenceNumber = value, () => employeeModel.DrivingLicenceNumber);
            AddValidationMessage(builder, 4, () => employeeModel.DrivingLicenceNumber);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(7);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["date-of-issue"].Value, null);
            AddDatePicker(builder, 3, "form-control ", locCommon["date-of-issue"].Value, "DateOfLicenseIssue", employeeModel.DateOfLicenseIssue,
                value => employeeModel.DateOfLicenseIssue = value, () => employeeModel.DateOfLicenseIssue);
            AddValidationMessage(builder, 4, () => employeeModel.DateOfLicenseIssue);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(8);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["driver-license-class"].Value, null);
            // Licence class options come from DriverLicenseClasses and use the same DisplayValue
            // and MetadataValue fields as the ID types.
            AddDropDownList(builder, 3, "IDtype", "form-control  date-time", DriverLicenseClasses, "DisplayValue", "MetadataValue",
                locCommon["select"].Value, employeeModel.LicenseClass,
                EventCallback.Factory.Create<string>(this, value => employeeModel.LicenseClass = value),
                () => employeeModel.LicenseClass, false);
            builder.AddMarkupContent(4, "<br>");
            AddValidationMessage(builder, 5, () => employeeModel.LicenseClass);
            builder.CloseElement();
            builder.CloseRegion();

            builder.OpenRegion(9);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", CredentialColumnClass);
            AddLabel(builder, 2, null, locCommon["Licensecontroldate"].Value, null);
            AddDatePicker(builder, 3, "form-control ", locCommon["Licensecontroldate"].Value, "IDvalidUntilDate", employeeModel.LicenseControlDate,
                value => employeeModel.LicenseControlDate = value, () => employeeModel.LicenseControlDate);
            AddValidationMessage(builder, 4, () => employeeModel.LicenseControlDate);
            builder.CloseElement();
            builder.CloseRegion();

            builder.CloseElement();
        }

        /// <summary>
        /// Emits a label element. A null cssClass leaves out the class attribute entirely, and a
        /// null requiredMark leaves out the red marker span.
        /// </summary>
        private static void AddLabel(RenderTreeBuilder builder, int sequence, string cssClass, string text, string requiredMark)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "label");
            if (cssClass != null)
            {
                builder.AddAttribute(1, "class", cssClass);
            }
            builder.AddContent(2, text);
            if (requiredMark != null)
            {
                builder.AddContent(3, " ");
                // requiredMark is inserted as raw markup, not as encoded text; every caller passes
                // a fixed string such as " * " or "*".
                builder.AddMarkupContent(4, "<span class=\"form-label text-danger\">" + requiredMark + "</span>");
            }
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Wraps a TelerikTextBox in its own region. Value plus ValueChanged form two-way binding
        /// to the model, and ValueExpression tells the EditContext which model property this input
        /// validates.
        /// </summary>
        private void AddTextBox(RenderTreeBuilder builder, int sequence, string id, string placeholder, string value,
            Action<string> setValue, Expression<Func<string>> valueExpression, int? maxLength = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikTextBox>(0);
            builder.AddAttribute(1, "Class", "form-control");
            // Id and MaxLength are added only when given. Their fixed sequence numbers (2 and 3)
            // stay stable whether or not the attributes appear.
            if (id != null)
            {
                builder.AddAttribute(2, "Id", id);
            }
            if (maxLength != null)
            {
                builder.AddAttribute(3, "MaxLength", maxLength);
            }
            builder.AddAttribute(4, "Placeholder", placeholder);
            builder.AddAttribute(5, "Value", value);
            // setValue is wrapped with this component as the receiver, so every keystroke-driven
            // value change also triggers a re-render of this page.
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.AddAttribute(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Generic wrapper around TelerikDropDownList. TItem is the type of the option objects and
        /// TValue the bound value type, both inferred from data and value. textField and valueField
        /// are property names on TItem, not values.
        /// </summary>
        private static void AddDropDownList<TItem, TValue>(RenderTreeBuilder builder, int sequence, string id, string cssClass,
            IEnumerable<TItem> data, string textField, string valueField, string defaultText, TValue value,
            EventCallback<TValue> valueChanged, Expression<Func<TValue>> valueExpression, bool withPopupSettings)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikDropDownList<TItem, TValue>>(0);
            if (id != null)
            {
                builder.AddAttribute(1, "Id", id);
            }
            builder.AddAttribute(2, "Class", cssClass);
            builder.AddAttribute(3, "Data", data);
            builder.AddAttribute(4, "TextField", textField);
            builder.AddAttribute(5, "ValueField", valueField);
            // defaultText is the hint shown while no value is selected. The country-code dropdown
            // passes null, so it has no hint.
            if (defaultText != null)
            {
                builder.AddAttribute(6, "DefaultText", defaultText);
            }
            builder.AddAttribute(7, "Value", value);
            builder.AddAttribute(8, "ValueChanged", valueChanged);
            builder.AddAttribute(9, "ValueExpression", valueExpression);
            // When requested, the popup height is limited through RenderPopupSettings. The
            // company, manager and designation dropdowns ask for this; the other dropdowns do not.
            if (withPopupSettings)
            {
                // The static method is cast to a RenderFragment so it can be passed as the
                // DropDownListSettings child content.
                builder.AddAttribute(10, "DropDownListSettings", (RenderFragment)RenderPopupSettings);
            }
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Limits the dropdown popup to between 50 and 150 pixels tall, so long option lists scroll
        /// instead of stretching the page.
        /// </summary>
        private static void RenderPopupSettings(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DropDownListPopupSettings>(0);
            builder.AddAttribute(1, "MinHeight", "50px");
            builder.AddAttribute(2, "MaxHeight", "150px");
            builder.CloseComponent();
        }

        /// <summary>
        /// Wraps a TelerikDatePicker for a nullable DateTime using the page-wide DateFormat. Unlike
        /// the text box, it always sets an Id, so callers must supply one.
        /// </summary>
        private void AddDatePicker(RenderTreeBuilder builder, int sequence, string cssClass, string placeholder, string id,
            DateTime? value, Action<DateTime?> setValue, Expression<Func<DateTime?>> valueExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<TelerikDatePicker<DateTime?>>(0);
            builder.AddAttribute(1, "Class", cssClass);
            builder.AddAttribute(2, "Format", DateFormat);
            builder.AddAttribute(3, "Placeholder", placeholder);
            builder.AddAttribute(4, "Id", id);
            builder.AddAttribute(5, "Value", value);
            builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, setValue));
            builder.AddAttribute(7, "ValueExpression", valueExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Shows the messages the EditContext holds for the field picked out by forExpression. The
        /// expression must point to the same model property as the input's ValueExpression, or the
        /// input's errors will not appear here.
        /// </summary>
        private static void AddValidationMessage<TValue>(RenderTreeBuilder builder, int sequence, Expression<Func<TValue>> forExpression)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<ValidationMessage<TValue>>(0);
            builder.AddAttribute(1, "For", forExpression);
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
