/*
 * Renders a designation list page as a hand-built Blazor render tree containing a delete
 * confirmation dialog, a hover tooltip, a loading spinner shown while ViewModel.Loader is set, a
 * create link, and a paged, sortable Telerik grid. The grid fetches its rows through the inherited
 * ReadItems handler. Each row's action cell sends edit clicks to Navigate and delete clicks to
 * Delete, passing that row's model. State shared with the base class lives on ViewModel: the
 * dialog visibility, the loader flag, the UserResponse handler and the captured grid reference.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants.CommonProperty;
using Fleet.Resources.Common;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

        namespace Fleet.Pages.Account.CompanyClients.Designation
{
    [Authorize]
    [Route("/designation-list")]
    [Route("/designation-list/{ParentCompanyId:int}/{CompanyClientId:int}")]
    public class DesignationList : DesignationListBase
    {
        #region DI
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<Resources.Account.ResourceMainAccount> localizer { get; set; }
        [Inject] Environments.IProductEnvironment ProductEnvironment { get; set; }
        #endregion

        /// <summary>
        /// Sequence numbers are literal constants because Blazor's diffing matches frames by them,
        /// so they must stay fixed per source position when the markup is edited.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<DeleteConfirm>(0);
            // Creating the callback with this as receiver makes the component re-render after the
            // dialog's answer is handled.
            builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
            builder.AddAttribute(2, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");

            builder.OpenComponent<TelerikTooltip>(4);
            builder.AddAttribute(5, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(6, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(7, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            // The spinner is added alongside the card rather than replacing it, so the grid stays
            // mounted while loading.
            if (ViewModel.Loader)
            {
                builder.OpenComponent<Loading>(8);
                builder.CloseComponent();
            }

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "card shadow");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "card-body");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "text-end mb-3");
            builder.OpenElement(15, "a");
            // With ParentCompanyId 5 and CompanyClientId 7 this yields /designation-edit/5/7,
            // while the row edit button appends the row Id, e.g. /designation-edit/5/7/12.
            builder.AddAttribute(16, "href", $"/designation-edit/{ParentCompanyId}/{CompanyClientId}");
            builder.AddAttribute(17, "class", "btn btn-green");
            builder.AddMarkupContent(18, "<i class=\"bx bx-plus\"></i> ");
            builder.AddContent(19, localizer["create-new-designation"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n   \r\n        ");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "table-responsive tab-btn-inline table-scroll");
            builder.OpenComponent<TelerikGrid<CompanyDesignationResponseModel>>(23);
            // OnRead makes the grid request each page and sort state from ReadItems instead of
            // holding a full data list.
            builder.AddAttribute(24, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(25, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(26, "Resizable", true);
            builder.AddAttribute(27, "Sortable", true);
            builder.AddAttribute(28, "Pageable", true);
            builder.AddAttribute(29, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(30);
                columns.AddAttribute(31, "Title", localizer["designation-name"].Value);
                columns.AddAttribute(32, "Field", "DesignationTitle");
                columns.CloseComponent();
                columns.AddMarkupContent(33, "\r\n\r\n                    ");

                columns.OpenComponent<GridColumn>(34);
                columns.AddAttribute(35, "Title", locCommon["action"].Value);
                columns.AddAttribute(36, "Field", "Id");
                columns.AddAttribute(37, "Filterable", false);
                // The template receives the row as object, so it is cast back to the grid's item
                // type before its Id is used.
                columns.AddAttribute(38, "Template", (RenderFragment<object>)(context => cell =>
                {
                    var model = context as CompanyDesignationResponseModel;

                    cell.OpenElement(39, "button");
                    // Each lambda captures its own row's model, so every button acts on the row it
                    // was rendered in.
                    cell.AddAttribute(40, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate($"/designation-edit/{ParentCompanyId}/{CompanyClientId}/{model.Id}")));
                    cell.AddAttribute(41, "class", "btn fill-icon fill-green-icon");
                    cell.AddAttribute(42, "title", locCommon["edit"].Value);
                    // This id is what the tooltip's TargetSelector matches, so hovering shows the
                    // button's title text.
                    cell.AddAttribute(43, "id", "hover-tooltip");
                    cell.AddMarkupContent(44, "<i class='bx bxs-pencil'></i>");
                    cell.CloseElement();
                    cell.AddMarkupContent(45, "\r\n                                ");

                    cell.OpenElement(46, "button");
                    cell.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Delete(model)));
                    cell.AddAttribute(48, "class", "btn fill-icon fill-red-icon");
                    cell.AddAttribute(49, "title", locCommon["delete"].Value);
                    cell.AddAttribute(50, "id", "hover-tooltip");
                    cell.AddMarkupContent(51, "<i class='bx bx-trash'></i>");
                    cell.CloseElement();
                }));
                columns.CloseComponent();
            }));
            // Capturing the instance into ViewModel.GridRef lets code outside this render method
            // reach the live grid; the capture must sit inside the grid component before it is
            // closed.
            builder.AddComponentReferenceCapture(52, value => ViewModel.GridRef = (TelerikGrid<CompanyDesignationResponseModel>)value);
            builder.CloseComponent();
            builder.CloseElement();

            // These close the card-body and card divs opened at the top of the page markup.
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
