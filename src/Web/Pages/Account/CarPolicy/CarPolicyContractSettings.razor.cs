/*
 * Renders the contract-settings card as a hand-built Blazor render tree, bound to the inherited
 * contractSettingModel. The header shows either Confirm and Close buttons or a single Change
 * button, depending on IsChangeServices. The body shows a loading indicator while PageProcessing
 * is true. Otherwise it shows a numeric box for the approval-days value and a grid of
 * ServiceContractSettings rows. In change mode, rows are picked with checkboxes and the choice is
 * kept in SelectedItems; outside change mode, each row's IsSelected flag is shown as a disabled
 * checkbox. Submitting runs data-annotation validation first and calls UpdateDays only when the
 * model is valid.
 */
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Holds only markup; the data, flags and handlers it reads come from
    /// CarPolicyContractSettingsBase.
    /// </summary>
    public class CarPolicyContractSettings : CarPolicyContractSettingsBase
    {
        [Inject]
        private IStringLocalizer<ResourceMainBookings> locbooking { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals, one per source position, so Blazor's diff can match
        /// frames across renders. Each branch of an if uses its own numbers, so switching modes
        /// swaps whole subtrees instead of patching mismatched ones. When editing, keep numbers
        /// unique and never compute them at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<TelerikNotification>(0);
            builder.AddAttribute(1, "Class", "demo-notification");
            builder.AddAttribute(2, "HorizontalPosition", (object)NotificationHorizontalPosition.Right);
            builder.AddAttribute(3, "VerticalPosition", (object)NotificationVerticalPosition.Bottom);
            // The captured reference is set only after this component renders.
            // NotificationComponent stays null until the first render completes, so code that
            // shows notifications must run after that.
            builder.AddComponentReferenceCapture(4, component => NotificationComponent = (TelerikNotification)component);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "\r\n\r\n\r\n");

            // OnValidSubmit fires only after the DataAnnotationsValidator added below accepts the
            // model. With invalid input, UpdateDays is not called and the ValidationMessage shows
            // the error instead.
            builder.OpenComponent<EditForm>(6);
            builder.AddAttribute(7, "Model", (object)contractSettingModel);
            builder.AddAttribute(8, "id", "ContractSetting");
            builder.AddAttribute(9, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, UpdateDays));
            // The child content is a RenderFragment<EditContext>; the context argument is not used
            // because every binding below goes straight to contractSettingModel.
            builder.AddAttribute(10, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                form.OpenComponent<DataAnnotationsValidator>(11);
                form.CloseComponent();
                form.AddMarkupContent(12, "\r\n    ");

                form.OpenElement(13, "div");
                form.AddAttribute(14, "class", "card shadow border-0 mb-4");

                form.OpenElement(15, "div");
                form.AddAttribute(16, "class", "card-header");
                form.OpenElement(17, "div");
                form.AddAttribute(18, "class", "row");

                form.OpenElement(19, "div");
                form.AddAttribute(20, "class", "col-sm-6 heading align-items-center d-flex");
                form.OpenElement(21, "h6");
                form.AddAttribute(22, "class", "d-flex");
                form.AddContent(23, localizer["contractsettings"].Value);
                form.CloseElement();
                form.CloseElement();
                form.AddMarkupContent(24, "\r\n                ");

                form.OpenElement(25, "div");
                form.AddAttribute(26, "class", "col-sm-6 text-end");
                // In change mode the header holds a submit button and a Close link; otherwise it
                // holds a single Change link.
                if (IsChangeServices)
                {
                    form.OpenElement(27, "button");
                    form.AddAttribute(28, "type", "submit");
                    form.AddAttribute(29, "class", "btn btn-green");
                    // Links the button to the form through the id set on the EditForm, so clicking
                    // it triggers validation and then OnValidSubmit.
                    form.AddAttribute(30, "form", "ContractSetting");
                    // Blazor leaves the disabled attribute out entirely when IsButtonDisabled is
                    // false, and writes it when it is true.
                    form.AddAttribute(31, "disabled", IsButtonDisabled);
                    form.AddContent(32, locbooking["confirm"].Value);
                    form.CloseElement();
                    form.AddMarkupContent(33, "\r\n                        ");

                    form.OpenElement(34, "a");
                    form.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeServicesClose()));
                    form.AddAttribute(36, "class", "btn btn-border");
                    form.AddContent(37, locCommon["close"].Value);
                    form.CloseElement();
                }
                else
                {
                    form.OpenElement(38, "a");
                    form.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnChangeServices));
                    form.AddAttribute(40, "class", "btn btn-green");
                    form.AddContent(41, locbooking["change"].Value);
                    form.CloseElement();
                }
                form.CloseElement();

                form.CloseElement();
                form.CloseElement();
                form.AddMarkupContent(42, "\r\n        ");

                form.OpenElement(43, "div");
                form.AddAttribute(44, "class", "card-body");
                // While PageProcessing is true, only the loading indicator renders, so neither the
                // days box nor the grid is shown.
                if (PageProcessing)
                {
                    form.OpenComponent<SmallLoading>(45);
                    form.CloseComponent();
                }
                else
                {
                    form.OpenElement(46, "div");
                    form.AddAttribute(47, "class", "row mb-3");

                    form.OpenElement(48, "div");
                    form.AddAttribute(49, "class", "col-12 mb-2");
                    form.AddContent(50, localizer["setthenumberofdays"].Value);
                    form.CloseElement();
                    form.AddMarkupContent(51, "\r\n                    ");

                    form.OpenElement(52, "div");
                    form.AddAttribute(53, "class", "col-lg-3 col-md-3 col-sm-4 col-7 mb-3  ");
                    form.OpenElement(54, "div");
                    form.AddAttribute(55, "class", "d-flex align-items flex-nowrap");

                    form.OpenComponent<TelerikNumericTextBox<int?>>(56);
                    form.AddAttribute(57, "Class", "form-control");
                    // Min of 0 stops the widget from going below zero. The value is nullable, so
                    // an empty box binds as null rather than 0.
                    form.AddAttribute(58, "Min", (object)(int?)0);
                    form.AddAttribute(59, "Enabled", IsChangeEnabled);
                    form.AddAttribute(60, "Value", (object)contractSettingModel.NoOfDaysToMandateBookingApproval);
                    // Writes the new value straight into the model, which is the object validation
                    // and UpdateDays see on submit.
                    form.AddAttribute(61, "ValueChanged", EventCallback.Factory.Create<int?>(this, days =>
                    {
                        contractSettingModel.NoOfDaysToMandateBookingApproval = days;
                    }));
                    // ValueExpression tells the EditContext which model field this input edits;
                    // without it, field-level validation state cannot be tracked for the box.
                    form.AddAttribute(62, "ValueExpression", (Expression<Func<int?>>)(() => contractSettingModel.NoOfDaysToMandateBookingApproval));
                    form.CloseComponent();
                    form.AddMarkupContent(63, "\r\n                            ");

                    form.OpenComponent<ValidationMessage<int?>>(64);
                    // Must point at the same property as the ValueExpression above, or messages
                    // for this field will not appear here.
                    form.AddAttribute(65, "For", (Expression<Func<int?>>)(() => contractSettingModel.NoOfDaysToMandateBookingApproval));
                    form.CloseComponent();
                    form.AddMarkupContent(66, "\r\n                            ");

                    form.OpenElement(67, "label");
                    form.AddAttribute(68, "class", "pl-1 pt-1");
                    form.AddContent(69, localizer["days"].Value);
                    form.CloseElement();

                    form.CloseElement();
                    form.CloseElement();
                    form.CloseElement();
                    form.AddMarkupContent(70, "\r\n                ");

                    form.OpenElement(71, "div");
                    form.AddAttribute(72, "class", "row");
                    // Both grids bind the same ServiceContractSettings list; only the change-mode
                    // grid allows selection.
                    if (IsChangeServices)
                    {
                        form.OpenElement(73, "div");
                        form.AddAttribute(74, "class", "col-12");
                        form.OpenComponent<TelerikGrid<ServiceContractSettings>>(75);
                        form.AddAttribute(76, "Data", (object)contractSettingModel?.ServiceContractSettings);
                        form.AddAttribute(77, "PageSize", (object)ConstantVariables.PageSize);
                        form.AddAttribute(78, "SelectionMode", (object)GridSelectionMode.Multiple);
                        form.AddAttribute(79, "Pageable", true);
                        form.AddAttribute(80, "Height", "");
                        form.AddAttribute(81, "Sortable", true);
                        form.AddAttribute(82, "Resizable", false);
                        // SelectedItems is passed in and updated by the callback below, so the
                        // inherited property holds the checked rows and they survive re-renders.
                        form.AddAttribute(83, "SelectedItems", (object)SelectedItems);
                        form.AddAttribute(84, "SelectedItemsChanged", EventCallback.Factory.Create<IEnumerable<ServiceContractSettings>>(this, items =>
                        {
                            SelectedItems = items;
                        }));
                        form.AddAttribute(85, "GridColumns", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(86);
                            columns.AddAttribute(87, "Title", localizer["productgroups"].Value);
                            columns.AddAttribute(88, "Field", "ProductGroupName");
                            columns.AddAttribute(89, "Width", "200px");
                            columns.CloseComponent();
                            columns.AddMarkupContent(90, "\r\n                                    ");

                            columns.OpenComponent<GridCheckboxColumn>(91);
                            // With CheckBoxOnlySelection, clicking elsewhere in a row does not
                            // toggle it; only the checkbox selects.
                            columns.AddAttribute(92, "CheckBoxOnlySelection", true);
                            columns.AddAttribute(93, "Width", "300px");
                            // Replaces the checkbox column's default header with the localized
                            // "daysremaining" text, so the same label appears in both modes.
                            columns.AddAttribute(94, "HeaderTemplate", (RenderFragment)(header =>
                            {
                                header.AddContent(95, localizer["daysremaining"].Value);
                            }));
                            columns.CloseComponent();
                        }));
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    else
                    {
                        form.OpenElement(96, "div");
                        form.AddAttribute(97, "class", "col-12");
                        form.OpenComponent<TelerikGrid<ServiceContractSettings>>(98);
                        form.AddAttribute(99, "Data", (object)contractSettingModel?.ServiceContractSettings);
                        form.AddAttribute(100, "PageSize", (object)ConstantVariables.PageSize);
                        form.AddAttribute(101, "Pageable", true);
                        form.AddAttribute(102, "Height", "");
                        form.AddAttribute(103, "Sortable", true);
                        form.AddAttribute(104, "Resizable", false);
                        form.AddAttribute(105, "GridColumns", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(106);
                            columns.AddAttribute(107, "Title", localizer["productgroups"].Value);
                            columns.AddAttribute(108, "Field", "ProductGroupName");
                            columns.CloseComponent();
                            columns.AddMarkupContent(109, "\r\n                                    ");

                            columns.OpenComponent<GridColumn>(110);
                            columns.AddAttribute(111, "Title", localizer["daysremaining"].Value);
                            // Field names IsSelected as the bound property, so the column sorts by
                            // that flag while the Template controls what is displayed.
                            columns.AddAttribute(112, "Field", "IsSelected");
                            columns.AddAttribute(113, "Template", (RenderFragment<object>)(serviceContext => cell =>
                            {
                                // Telerik passes the row as object, so it is cast back to
                                // ServiceContractSettings to read its flag.
                                var service = serviceContext as ServiceContractSettings;
                                // The checkbox is disabled, so it only displays the flag and
                                // cannot change it outside change mode.
                                cell.OpenComponent<AntDesign.Checkbox>(114);
                                cell.AddAttribute(115, "Disabled", true);
                                // A null IsSelected becomes false, so rows with no value show as
                                // unchecked.
                                cell.AddAttribute(116, "Checked", service.IsSelected.GetValueOrDefault());
                                cell.CloseComponent();
                            }));
                            columns.CloseComponent();
                        }));
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    form.CloseElement();
                }
                form.CloseElement();

                form.CloseElement();
            }));
            builder.CloseComponent();
        }
    }
}
