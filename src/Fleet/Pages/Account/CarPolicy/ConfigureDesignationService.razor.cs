/*
 * Renders a page where the user picks a client company and then one of its designations, and then
 * views or edits which of the company's services apply to that designation. All state lives on the
 * inherited ViewModel and ValueStateManagement; this class only builds the render tree and routes
 * UI events to handlers on the base class or the view model. Three loader flags decide what shows:
 * a page-wide loader hides everything except the tooltip and the delete dialog, a designation
 * loader replaces the two drop-downs, and a service loader replaces the service grid. When the
 * service grid shows, ViewModel.IsChangeServices switches it between a read-only list of selected
 * services and a checkbox grid for changing them.
 */
#nullable enable
using System.Collections.Generic;
using System.Linq;
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// The page needs an authenticated user and can be reached with or without a company id
    /// segment; the :int constraint means a non-integer segment does not match this route.
    /// </summary>
    [Authorize]
    [Route("/configure-designation-services")]
    [Route("/configure-designation-services/{CompanyId:int}")]

    public class ConfigureDesignationService : ConfigureDesignationServiceBase
    {
        #region Parameters

        /// <summary>
        /// locbooking supplies the Confirm and Change button texts; locCommon supplies the shared
        /// labels such as the card title, select placeholder, designations suffix and Close.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceMainBookings> locbooking { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        /// <summary>
        /// Declared nullable but dereferenced with ! at every use, so rendering assumes the
        /// localizer was injected.
        /// </summary>
        [Inject] private IStringLocalizer<ResourceMainAccount>? localizer { get; set; }
        [Inject] private Environments.IProductEnvironment? ProductEnvironment { get; set; }

        #endregion

        /// <summary>
        /// Sequence numbers are constant literals in source order, and Blazor's diff matches frames
        /// by them across renders, so a new frame needs its own unused number and numbers must
        /// never be computed at runtime.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The tooltip attaches on hover to elements matching #hover-tooltip and opens below
            // them; it sits before the loader check, so it is rendered in every state.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            // The delete dialog is also rendered outside the loader check; its visibility comes
            // from the view model and the user's yes/no answer goes to ViewModel.UserResponse,
            // with this component as the callback receiver so it re-renders afterwards.
            builder.OpenComponent<DeleteConfirm>(5);
            builder.AddAttribute(6, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
            builder.AddAttribute(7, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n\r\n");

            builder.OpenElement(9, "section");
            builder.AddAttribute(10, "class", "pb-100");
            // While the page-wide loader is on, only the spinner appears inside the section and
            // neither the drop-downs nor the services form are built.
            if (ValueStateManagement.Loader)
            {
                builder.OpenComponent<Loading>(11);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "card shadow mb-4");
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "card-header");
                builder.OpenElement(16, "h6");
                // The cast uses LocalizedString's implicit conversion to its value, which is the
                // key itself when the resource has no entry.
                builder.AddContent(17, (string)locCommon["configure-service"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(18, "\r\n            ");

                builder.OpenElement(19, "div");
                builder.AddAttribute(20, "class", "card-body");
                // The designation loader replaces only the two drop-downs; the services form below
                // is still rendered.
                if (ViewModel.DesignationLoader)
                {
                    builder.OpenComponent<Loading>(21);
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenElement(22, "div");
                    builder.AddAttribute(23, "class", "row");

                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "col-xxl-4 col-lg-6 mb-3");
                    builder.OpenElement(26, "label");
                    builder.AddContent(27, (string)localizer!["ClientName"]);
                    builder.CloseElement();
                    builder.AddMarkupContent(28, "\r\n                            ");
                    // Value and ValueChanged are wired by hand rather than with a binding, so
                    // ValueExpression has to be supplied; the callback does not assign
                    // SelectedClientId, so the shown selection is whatever
                    // ViewModel.SelectedClientId holds after OnClientsByCompanyChange runs, and
                    // null shows the select placeholder.
                    builder.OpenComponent<TelerikDropDownList<GetAllCompanyForDropDownResponseModel, int?>>(29);
                    builder.AddAttribute(30, "Class", "form-control");
                    builder.AddAttribute(31, "Data", ViewModel.GetAllCompanyForDropDownResponse);
                    builder.AddAttribute(32, "Filterable", true);
                    builder.AddAttribute(33, "TextField", "CompanyName");
                    builder.AddAttribute(34, "ValueField", "Id");
                    builder.AddAttribute(35, "DefaultText", (string)locCommon["select"]);
                    builder.AddAttribute(36, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<int?>>)(() => ViewModel.SelectedClientId));
                    builder.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<int?>(this, companyId => OnClientsByCompanyChange(companyId)));
                    builder.AddAttribute(38, "Value", ViewModel.SelectedClientId);
                    // Limits the client list popup to between 50px and 150px high.
                    builder.AddAttribute(39, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(40);
                        settings.AddAttribute(41, "MinHeight", "50px");
                        settings.AddAttribute(42, "MaxHeight", "150px");
                        settings.CloseComponent();
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.AddMarkupContent(43, "\r\n                        ");

                    builder.OpenElement(44, "div");
                    builder.AddAttribute(45, "class", "col-xxl-4 col-lg-6 mb-3");
                    builder.OpenElement(46, "label");
                    // The null-conditional means that with no client selected the label shows only
                    // a space and the localized designations word.
                    builder.AddContent(47, ViewModel.SelectedClient?.CompanyName);
                    builder.AddContent(48, " ");
                    builder.AddContent(49, (string)locCommon["designations"]);
                    builder.CloseElement();
                    builder.AddMarkupContent(50, "\r\n                            ");
                    builder.OpenElement(51, "div");
                    builder.AddAttribute(52, "class", "h-drop");
                    // Same manual value wiring as the client list: the picked id goes to
                    // OnDesignationChange, and the shown value follows
                    // ViewModel.SelectedDesignationId after that handler runs.
                    builder.OpenComponent<TelerikDropDownList<CompanyDesignationResponseModel, int?>>(53);
                    builder.AddAttribute(54, "Class", "form-control");
                    builder.AddAttribute(55, "Data", ViewModel.CompanyDesignationResponse);
                    builder.AddAttribute(56, "Filterable", true);
                    builder.AddAttribute(57, "TextField", "DesignationTitle");
                    builder.AddAttribute(58, "ValueField", "Id");
                    builder.AddAttribute(59, "DefaultText", (string)locCommon["select"]);
                    builder.AddAttribute(60, "ValueExpression", (System.Linq.Expressions.Expression<System.Func<int?>>)(() => ViewModel.SelectedDesignationId));
                    builder.AddAttribute(61, "ValueChanged", EventCallback.Factory.Create<int?>(this, designationId => OnDesignationChange(designationId)));
                    builder.AddAttribute(62, "Value", ViewModel.SelectedDesignationId);
                    builder.AddAttribute(63, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(64);
                        settings.AddAttribute(65, "MinHeight", "200px");
                        settings.AddAttribute(66, "MaxHeight", "150px");
                        settings.CloseComponent();
                    }));
                    builder.CloseComponent();
                    builder.CloseElement();
                    builder.CloseElement();

                    builder.CloseElement();
                }
                // These two closes end the card-body and the outer card opened before the
                // designation-loader check, so they run in both branches.
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(67, "\r\n        ");

                // The form model is the save request on the view model; OnValidSubmit calls Save
                // only after the DataAnnotationsValidator inside the form finds no errors.
                builder.OpenComponent<EditForm>(68);
                builder.AddAttribute(69, "Model", (object)ViewModel.SaveClientDesignationServiceCommandRequest);
                builder.AddAttribute(70, "id", "form-edit-work-information");
                builder.AddAttribute(71, "class", "h-100");
                builder.AddAttribute(72, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
                // The EditContext passed to the child content is not used; the content is built
                // with its own builder, named form.
                builder.AddAttribute(73, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenComponent<DataAnnotationsValidator>(74);
                    form.CloseComponent();
                    form.AddMarkupContent(75, "\r\n\r\n            ");

                    form.OpenElement(76, "div");
                    form.AddAttribute(77, "class", "card shadow h-100");
                    form.OpenElement(78, "div");
                    form.AddAttribute(79, "class", "card-header");
                    form.OpenElement(80, "div");
                    form.AddAttribute(81, "class", "row");
                    form.OpenElement(82, "div");
                    form.AddAttribute(83, "class", "col-sm-6 heading align-items-center d-flex");
                    form.OpenElement(84, "h6");
                    form.AddAttribute(85, "class", "d-flex");
                    // Interpolating a LocalizedString uses its value; when no designation is
                    // selected, the header is just the localized prefix and a trailing space.
                    form.AddContent(86, $"{localizer!["service-for"]} {ViewModel.SelectedDesignation?.DesignationTitle}");
                    form.CloseElement();
                    form.CloseElement();
                    form.AddMarkupContent(87, "\r\n                        ");
                    form.OpenElement(88, "div");
                    form.AddAttribute(89, "class", "col-sm-6 text-end");
                    // In edit mode the header offers Confirm and Close; otherwise it shows a
                    // single Change link that calls OnChangeServices.
                    if (ViewModel.IsChangeServices)
                    {
                        form.OpenElement(90, "button");
                        form.AddAttribute(91, "type", "submit");
                        form.AddAttribute(92, "class", "btn btn-green");
                        // A false bool makes Blazor leave the disabled attribute off, so the
                        // button is enabled unless ViewModel.IsButtonDisabled is true.
                        form.AddAttribute(93, "disabled", ViewModel.IsButtonDisabled);
                        form.AddContent(94, (string)locbooking["confirm"]);
                        form.CloseElement();
                        form.AddMarkupContent(95, "\r\n                                ");
                        form.OpenElement(96, "a");
                        // Close is an anchor rather than a button, so clicking it calls
                        // OnChangeServicesClose without submitting the form.
                        form.AddAttribute(97, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeServicesClose()));
                        form.AddAttribute(98, "class", "btn btn-border");
                        form.AddContent(99, (string)locCommon["close"]);
                        form.CloseElement();
                    }
                    else
                    {
                        form.OpenElement(100, "a");
                        form.AddAttribute(101, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnChangeServices));
                        form.AddAttribute(102, "class", "btn btn-green");
                        form.AddContent(103, (string)locbooking["change"]);
                        form.CloseElement();
                    }
                    form.CloseElement();
                    form.CloseElement();
                    form.CloseElement();
                    form.AddMarkupContent(104, "\r\n                ");

                    form.OpenElement(105, "div");
                    form.AddAttribute(106, "class", "card-body");
                    // The service loader takes precedence over edit mode, so while services load
                    // neither grid is shown.
                    if (ViewModel.ServiceLoader)
                    {
                        form.OpenComponent<Loading>(107);
                        form.CloseComponent();
                    }
                    else if (ViewModel.IsChangeServices)
                    {
                        form.OpenElement(108, "div");
                        form.AddAttribute(109, "class", "row");
                        // The edit grid lists every service of the company and allows several
                        // selections, all held in ViewModel.SelectedItems.
                        form.OpenComponent<TelerikGrid<GetAllServicesByCompanyIdResponseModel>>(110);
                        form.AddAttribute(111, "PageSize", ConstantVariables.PageSize);
                        form.AddAttribute(112, "Data", ViewModel.GetAllServicesByCompanyIdResponse);
                        form.AddAttribute(113, "SelectionMode", GridSelectionMode.Multiple);
                        form.AddAttribute(114, "Resizable", true);
                        form.AddAttribute(115, "Class", "without-checkbox v-scroll-0 table-auto-width-mob");
                        form.AddAttribute(116, "Sortable", true);
                        // Count() walks the whole sequence on each render; the pager is shown only
                        // when there is at least one service.
                        form.AddAttribute(117, "Pageable", ViewModel.GetAllServicesByCompanyIdResponse.Count() > 0);
                        form.AddAttribute(118, "SelectedItems", ViewModel.SelectedItems);
                        // Each selection change replaces ViewModel.SelectedItems with the grid's
                        // full current selection rather than adding to it.
                        form.AddAttribute(119, "SelectedItemsChanged", EventCallback.Factory.Create<IEnumerable<GetAllServicesByCompanyIdResponseModel>>(this, items => ViewModel.SelectedItems = items));
                        form.AddAttribute(120, "GridColumns", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridCheckboxColumn>(121);
                            // Rows are selected only through their checkbox; a click elsewhere on
                            // a row does not change the selection.
                            columns.AddAttribute(122, "CheckBoxOnlySelection", true);
                            columns.CloseComponent();
                            columns.AddMarkupContent(123, "\r\n                                        ");
                            columns.OpenComponent<GridColumn>(124);
                            columns.AddAttribute(125, "Title", (string)localizer!["servicename"]);
                            columns.AddAttribute(126, "Field", "ServiceName");
                            columns.CloseComponent();
                        }));
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    else
                    {
                        form.OpenElement(127, "div");
                        form.AddAttribute(128, "class", "row");
                        form.OpenComponent<TelerikGrid<GetAllServicesByCompanyIdResponseModel>>(129);
                        form.AddAttribute(130, "PageSize", ConstantVariables.PageSize);
                        // The read-only grid shows only services whose IsSelected is true; a null
                        // IsSelected counts as false through GetValueOrDefault.
                        form.AddAttribute(131, "Data", ViewModel.GetAllServicesByCompanyIdResponse.Where(x => x.IsSelected.GetValueOrDefault()));
                        form.AddAttribute(132, "Resizable", true);
                        form.AddAttribute(133, "Class", "without-checkbox v-scroll-0");
                        form.AddAttribute(134, "Sortable", true);
                        // Pageable is decided from the full, unfiltered service list, not from the
                        // filtered rows shown.
                        form.AddAttribute(135, "Pageable", ViewModel.GetAllServicesByCompanyIdResponse.Count() > 0);
                        form.AddAttribute(136, "GridColumns", (RenderFragment)(columns =>
                        {
                            columns.OpenComponent<GridColumn>(137);
                            columns.AddAttribute(138, "Title", (string)localizer!["servicename"]);
                            columns.AddAttribute(139, "Field", "ServiceName");
                            columns.CloseComponent();
                        }));
                        form.CloseComponent();
                        form.CloseElement();
                    }
                    form.CloseElement();
                    form.CloseElement();
                }));
                builder.CloseComponent();
            }
            // Closes the section in both the loader and the content branch.
            builder.CloseElement();
        }
    }
}
