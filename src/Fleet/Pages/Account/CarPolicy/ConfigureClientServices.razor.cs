/*
 * Renders a page where a signed-in user picks a client company from a dropdown, views or edits the
 * services enabled for it, and sees that company's dynamic pricing settings below. All state lives
 * in ViewModel and ValueStateManagement from the base class. This class only builds the render
 * tree and routes events to base handlers: OnClientsByCompanyChange, OnChangeServices,
 * OnChangeServicesClose, Save and ViewModel.UserResponse. While the page loader is set it shows
 * only a spinner. While ServiceLoader is set, a small loader replaces the services form and the
 * pricing block is hidden. Inside the form, IsChangeServices switches between a read-only grid of
 * selected services and a checkbox grid that feeds ViewModel.SelectedItems, which is submitted to
 * Save.
 */
using Application.Models;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using Fleet.Resources.Account;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy;

/// <summary>
/// Only authenticated users reach either route. The second route accepts only an integer CompanyId
/// segment, so a non-numeric segment matches neither route.
/// </summary>
[Authorize]
[Route("/configure-client-services")]
[Route("/configure-client-services/{CompanyId:int}")]
public class ConfigureClientServices : ConfigureClientServicesBase
{
    /// <summary>
    /// Three localizers read from separate resource sets: booking texts (confirm, change), common
    /// texts (select, close, Service) and account texts (ClientName, column title).
    /// </summary>
    [Inject] private IStringLocalizer<ResourceMainBookings> locbooking { get; set; }
    [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
    [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; }
    [Inject] private IProductEnvironment ProductEnvironment { get; set; }

    /// <summary>
    /// The sequence numbers are fixed constants that Blazor's diff uses to match frames between
    /// renders. The helper methods continue the same numbering, so a new frame needs a number
    /// unused anywhere in this class.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Attaches a hover tooltip, shown below its target, to any element on the page matching
        // the selector #hover-tooltip.
        builder.OpenComponent<TelerikTooltip>(0);
        builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
        builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
        builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
        builder.CloseComponent();
        builder.AddMarkupContent(4, "\r\n\r\n");

        builder.OpenComponent<DeleteConfirm>(5);
        // The confirm dialog reports the user's yes/no answer as a bool to ViewModel.UserResponse.
        // Its visibility follows IsDeleteConfirmDialogVisible on each render.
        builder.AddAttribute(6, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
        builder.AddAttribute(7, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
        builder.CloseComponent();
        builder.AddMarkupContent(8, "\r\n\r\n");

        builder.OpenElement(9, "section");
        builder.AddAttribute(10, "class", "pb-100");
        // While the page-level loader flag is set, the section contains only the Loading
        // component, with no dropdown, form or pricing settings.
        if (ValueStateManagement.Loader)
        {
            builder.OpenComponent<Loading>(11);
            builder.CloseComponent();
        }
        else
        {
            RenderClientSelection(builder);

            // While services for a client are loading, SmallLoading stands in for the whole
            // EditForm.
            if (ViewModel.ServiceLoader)
            {
                builder.OpenComponent<SmallLoading>(39);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<EditForm>(40);
                builder.AddAttribute(41, "Model", (object)ViewModel.SaveClientServicesCommandRequest);
                builder.AddAttribute(42, "id", "form-edit-work-information");
                builder.AddAttribute(43, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Save));
                // The EditContext argument is ignored. RenderServicesForm is used directly as the
                // form body, and validation still runs through the DataAnnotationsValidator it
                // adds.
                builder.AddAttribute(44, "ChildContent", (RenderFragment<EditContext>)(context => RenderServicesForm));
                builder.CloseComponent();
            }

            builder.OpenElement(115, "div");
            builder.AddAttribute(116, "class", "row");
            // Same ServiceLoader check as the form, so the pricing settings appear only once
            // services are loaded. They sit outside the EditForm and are not part of Save.
            if (!ViewModel.ServiceLoader)
            {
                builder.OpenComponent<DynamicPricingCompanySettings>(117);
                builder.AddAttribute(118, "CompanyId", ViewModel.SelectedClientId);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Builds a card with a localized heading and the client dropdown. It opens four elements
    /// around the dropdown and closes all four, so the caller's open section is left balanced.
    /// </summary>
    private void RenderClientSelection(RenderTreeBuilder builder)
    {
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "card shadow mb-4");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "card-header");
        builder.OpenElement(16, "h6");
        builder.AddContent(17, localizer["ClientName"].Value);
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(18, "\r\n            ");

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "card-body");
        builder.OpenElement(21, "div");
        builder.AddAttribute(22, "class", "row");
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "col-xxl-4 col-xl-6 col-lg-12");

        // The value type is int?, so a null SelectedClientId means no client is chosen and the
        // dropdown shows the localized "select" default text.
        builder.OpenComponent<TelerikDropDownList<GetAllCompanyForDropDownResponseModel, int?>>(25);
        builder.AddAttribute(26, "Class", "form-control");
        builder.AddAttribute(27, "Data", ViewModel.GetAllCompanyForDropDownResponse);
        builder.AddAttribute(28, "Filterable", true);
        builder.AddAttribute(29, "TextField", "CompanyName");
        builder.AddAttribute(30, "ValueField", "Id");
        builder.AddAttribute(31, "DefaultText", locCommon["select"].Value);
        // ValueExpression tells the dropdown which model field it represents, for example for
        // validation messages.
        builder.AddAttribute(32, "ValueExpression", (System.Linq.Expressions.Expression<Func<int?>>)(() => ViewModel.SelectedClientId));
        // The chosen id is not assigned here. It goes only to OnClientsByCompanyChange, so what
        // Value shows on the next render depends on what that handler does with SelectedClientId.
        builder.AddAttribute(33, "ValueChanged", EventCallback.Factory.Create<int?>(this, (int? CompanyId) => OnClientsByCompanyChange(CompanyId)));
        builder.AddAttribute(34, "Value", ViewModel.SelectedClientId);
        builder.AddAttribute(35, "DropDownListSettings", (RenderFragment)(settings =>
        {
            settings.OpenComponent<DropDownListPopupSettings>(36);
            settings.AddAttribute(37, "MinHeight", "50px");
            settings.AddAttribute(38, "MaxHeight", "150px");
            settings.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Body of the EditForm. It has a header with the client name plus either the Confirm/Close
    /// buttons or the Change button, and a body with one of two grids over the same service list.
    /// </summary>
    private void RenderServicesForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(45);
        builder.CloseComponent();
        builder.AddMarkupContent(46, "\r\n\r\n                ");

        builder.OpenElement(47, "div");
        builder.AddAttribute(48, "class", "card shadow mb-4");

        builder.OpenElement(49, "div");
        builder.AddAttribute(50, "class", "card-header");
        builder.OpenElement(51, "div");
        builder.AddAttribute(52, "class", "row");

        builder.OpenElement(53, "div");
        builder.AddAttribute(54, "class", "col-sm-6 heading align-items-center d-flex");
        builder.OpenElement(55, "h6");
        builder.AddAttribute(56, "class", "d-flex");
        // With no selected client the name part is empty, so the heading shows just the localized
        // "Service" text.
        builder.AddContent(57, $"{ViewModel.SelectedClient?.CompanyName} {locCommon["Service"]}");
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(58, "\r\n                            ");

        builder.OpenElement(59, "div");
        builder.AddAttribute(60, "class", "col-sm-6 text-end");
        // In change mode, Confirm is a submit button, so Save runs only if data-annotation
        // validation on SaveClientServicesCommandRequest passes. It is also disabled while
        // IsButtonDisabled is true. Close and Change are anchors that call the base handlers to
        // leave or enter this mode.
        if (ViewModel.IsChangeServices)
        {
            builder.OpenElement(61, "button");
            builder.AddAttribute(62, "type", "submit");
            builder.AddAttribute(63, "class", "btn btn-green");
            builder.AddAttribute(64, "disabled", ViewModel.IsButtonDisabled);
            builder.AddContent(65, locbooking["confirm"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(66, "\r\n                                    ");
            builder.OpenElement(67, "a");
            builder.AddAttribute(68, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnChangeServicesClose()));
            builder.AddAttribute(69, "class", "btn btn-border");
            builder.AddContent(70, locCommon["close"].Value);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(71, "a");
            builder.AddAttribute(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnChangeServices));
            builder.AddAttribute(73, "class", "btn btn-green");
            builder.AddContent(74, locbooking["change"].Value);
            builder.CloseElement();
        }
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(75, "\r\n                    ");

        builder.OpenElement(76, "div");
        builder.AddAttribute(77, "class", "card-body");
        builder.OpenElement(78, "div");
        builder.AddAttribute(79, "class", "row");
        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "col-12");

        // Shows Loading at the top of the grid area whenever ServiceLoader is true at the time
        // this fragment renders.
        if (ViewModel.ServiceLoader)
        {
            builder.OpenComponent<Loading>(82);
            builder.CloseComponent();
        }

        // Change mode lists every service for the company with multi-select checkboxes. View mode
        // lists only services whose IsSelected is true.
        if (ViewModel.IsChangeServices)
        {
            builder.OpenElement(83, "div");
            builder.AddAttribute(84, "class", "table-responsive");
            builder.OpenComponent<TelerikGrid<GetAllServicesByCompanyIdResponseModel>>(85);
            builder.AddAttribute(86, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(87, "Data", ViewModel.GetAllServicesByCompanyIdResponse);
            builder.AddAttribute(88, "SelectionMode", GridSelectionMode.Multiple);
            builder.AddAttribute(89, "Resizable", true);
            builder.AddAttribute(90, "Class", "without-checkbox v-scroll-0 table-auto-width-mob");
            builder.AddAttribute(91, "Sortable", true);
            // Paging is turned on only when the service list has at least one item.
            builder.AddAttribute(92, "Pageable", ViewModel.GetAllServicesByCompanyIdResponse.Count() > 0);
            builder.AddAttribute(93, "SelectedItems", ViewModel.SelectedItems);
            // Two-way binding: the grid pushes its current selection back into
            // ViewModel.SelectedItems, which is the selection it receives again on the next
            // render.
            builder.AddAttribute(94, "SelectedItemsChanged", EventCallback.Factory.Create<IEnumerable<GetAllServicesByCompanyIdResponseModel>>(this, value => ViewModel.SelectedItems = value));
            builder.AddAttribute(95, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridCheckboxColumn>(96);
                // Rows are selected or cleared only by clicking their checkbox, not by clicking
                // elsewhere in the row.
                columns.AddAttribute(97, "CheckBoxOnlySelection", true);
                columns.CloseComponent();
                columns.AddMarkupContent(98, "\r\n                                                ");
                columns.OpenComponent<GridColumn>(99);
                columns.AddAttribute(100, "Title", localizer["german-service-designation"].Value);
                columns.AddAttribute(101, "Field", "ServiceName");
                columns.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", "table-responsive");
            builder.OpenComponent<TelerikGrid<GetAllServicesByCompanyIdResponseModel>>(104);
            builder.AddAttribute(105, "PageSize", ConstantVariables.PageSize);
            // IsSelected is nullable, and GetValueOrDefault treats null as false, so services with
            // no flag are left out of the read-only grid.
            builder.AddAttribute(106, "Data", ViewModel.GetAllServicesByCompanyIdResponse.Where(x => x.IsSelected.GetValueOrDefault()));
            builder.AddAttribute(107, "Resizable", true);
            builder.AddAttribute(108, "Class", "without-checkbox v-scroll-0 table-auto-width-mob");
            builder.AddAttribute(109, "Sortable", true);
            // Pageable here checks the full list, not the filtered one. Paging is turned on
            // whenever the company has any services, even if none of them are selected.
            builder.AddAttribute(110, "Pageable", ViewModel.GetAllServicesByCompanyIdResponse.Count() > 0);
            builder.AddAttribute(111, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(112);
                columns.AddAttribute(113, "Title", localizer["german-service-designation"].Value);
                columns.AddAttribute(114, "Field", "ServiceName");
                columns.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }
}
