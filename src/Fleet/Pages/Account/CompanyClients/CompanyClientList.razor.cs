/*
 * Renders the company's client list page by building its Blazor render tree by hand instead of
 * from Razor markup. BuildRenderTree emits a delete-confirmation dialog, a hover tooltip and an
 * optional loading overlay, then calls the header, search-card and grid helpers in that order. The
 * search fields write what the user types straight into ViewModel.GetClientsByCompanyQueryRequest,
 * and the search and clear buttons call Search and Clear on the base class. The Telerik grid pulls
 * its rows through ReadItems, and each row gets edit and delete buttons that call Navigate and
 * Delete. State shared with the base class includes ViewModel, ValueStateManagement and CompanyId.
 */
namespace Fleet.Pages.Account.CompanyClients
{
    using System;
    using System.Linq.Expressions;
    using Application.Models;
    using Fleet.Constants.CommonProperty;
    using Fleet.Resources.Account;
    using Fleet.Resources.Common;
    using Fleet.Resources.Shared;
    using Microsoft.AspNetCore.Authorization;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Localization;
    using Telerik.Blazor;
    using Telerik.Blazor.Components;
    using Telerik.SvgIcons;

    /// <summary>
    /// ASP.NET Core authorization requires an authenticated user before this routed page renders.
    /// </summary>
    [Authorize]
    [Route("/compnay-client-list")]
    public class CompanyClientList : CompanyClientListBase
    {
        /// <summary>
        /// Text comes from three localizers: locNav for the breadcrumb and heading, locCommon for
        /// shared labels such as email, search, edit and delete, and localizer for account-specific
        /// labels such as client name and the grid column titles.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceNavMenu> locNav { get; set; }

        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject] private IStringLocalizer<ResourceMainAccount> localizer { get; set; } = default!;
        [Inject] private Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// The top-level frames use fixed literal sequence numbers 0 to 10, which Blazor's diff
        /// relies on to match frames between renders, so a new frame needs its own unused literal.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The dialog is always in the tree and only shows while
            // ViewModel.IsDeleteConfirmDialogVisible is true. Its bool answer goes back through
            // the UserResponse callback to ViewModel.UserResponse.
            builder.OpenComponent<Fleet.Shared.DeleteConfirm>(0);
            builder.AddAttribute(1, "UserResponse", EventCallback.Factory.Create<bool>(this, ViewModel.UserResponse));
            builder.AddAttribute(2, "Visible", ViewModel.IsDeleteConfirmDialogVisible);
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n");

            // A single tooltip serves every element whose id is hover-tooltip. It shows that
            // element's title attribute below it on hover, which is why the search, clear, edit
            // and delete buttons all carry that id.
            builder.OpenComponent<TelerikTooltip>(4);
            builder.AddAttribute(5, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(6, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(7, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            // The loader frame keeps the fixed sequence 8 whether present or not, so the diff can
            // insert and remove it cleanly as ValueStateManagement.Loader changes.
            if (ValueStateManagement.Loader)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(8);
                builder.CloseComponent();
            }

            // Each helper wraps its output in a region, so its sequence numbers can start again at
            // 0 without colliding with the ones used here.
            BuildHeader(builder);
            builder.AddMarkupContent(9, "\r\n");
            BuildSearchCard(builder);
            builder.AddMarkupContent(10, "\r\n");
            BuildGridSection(builder);
        }

        private void BuildHeader(RenderTreeBuilder builder)
        {
            // The region gives the header its own sequence-number scope. Every element opened
            // inside must be closed before CloseRegion.
            builder.OpenRegion(0);

            builder.OpenElement(1, "section");
            builder.AddAttribute(2, "class", "pb-2");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "heading_top_section");
            builder.OpenElement(7, "nav");
            // The CSS custom property sets the Bootstrap breadcrumb divider to a '>' character.
            builder.AddAttribute(8, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(9, "aria-label", "breadcrumb");
            builder.OpenElement(10, "ol");
            builder.AddAttribute(11, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(12, "li");
            builder.AddAttribute(13, "class", "breadcrumb-item");
            builder.AddContent(14, locNav["admin"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(15, "\r\n");
            builder.OpenElement(16, "li");
            builder.AddAttribute(17, "class", "breadcrumb-item active");
            builder.OpenElement(18, "a");
            builder.AddContent(19, locNav["my-clients"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(20, "\r\n");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "row pt-2 align-items-center");
            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "col-12");
            builder.OpenElement(25, "div");
            builder.AddAttribute(26, "class", "heading");
            builder.OpenElement(27, "h3");
            builder.AddAttribute(28, "class", "fw-bold mb-0");
            // The page heading uses the same my-clients text as the active breadcrumb item.
            builder.AddContent(29, locNav["my-clients"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the outer div and the section opened at the start of the
            // method, after the breadcrumb block and the heading row.
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseRegion();
        }

        private void BuildSearchCard(RenderTreeBuilder builder)
        {
            builder.OpenRegion(0);

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "card shadow mb-4 mt-3");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "row");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "col-xxl-10 col-sm-12");
            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "row align-items-start");

            // The client-name field passes the current CompanyName, a setter and an expression for
            // the same property. The typed text therefore lives on the query request object, not
            // in a field of this page.
            BuildSearchField(
                builder,
                "col-xl-3 col-lg-3 col-sm-5 ",
                "w-100 ",
                localizer["ClientName"].Value,
                ViewModel.GetClientsByCompanyQueryRequest.CompanyName,
                value => ViewModel.GetClientsByCompanyQueryRequest.CompanyName = value,
                () => ViewModel.GetClientsByCompanyQueryRequest.CompanyName);
            builder.AddMarkupContent(11, "\r\n");

            // The email field binds to CompanyEmail on the same request object in the same way.
            BuildSearchField(
                builder,
                "col-xl-3 col-lg-3 col-sm-4",
                "w-100",
                locCommon["email"].Value,
                ViewModel.GetClientsByCompanyQueryRequest.CompanyEmail,
                value => ViewModel.GetClientsByCompanyQueryRequest.CompanyEmail = value,
                () => ViewModel.GetClientsByCompanyQueryRequest.CompanyEmail);
            builder.AddMarkupContent(12, "\r\n");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "col-xl-3 col-lg-3 col-sm-3 pl-1 pt-4 text-right text-sm-left");

            builder.OpenElement(15, "button");
            builder.AddAttribute(16, "type", "button");
            builder.AddAttribute(17, "class", "btn btn-default mb-4 ml-0 p-2");
            builder.AddAttribute(18, "title", locCommon["search"].Value);
            builder.AddAttribute(19, "id", "hover-tooltip");
            // The search button calls the base class's Search. Its title is the tooltip text.
            builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Search()));
            builder.AddMarkupContent(21, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();
            builder.AddMarkupContent(22, "\r\n");

            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "type", "button");
            builder.AddAttribute(25, "class", "btn btn-border mb-4 ml-1 p-2");
            builder.AddAttribute(26, "title", locCommon["clear"].Value);
            builder.AddAttribute(27, "id", "hover-tooltip");
            // The clear button calls the base class's Clear.
            builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Clear()));
            builder.AddMarkupContent(29, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();

            // Six closes match the six divs opened in this method, from the card to the button
            // column. The two buttons were already closed.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Renders one floating-label text box inside a column div. Callers supply the layout
        /// classes, the label text, and the value, setter and expression of the property to bind.
        /// </summary>
        private void BuildSearchField(
            RenderTreeBuilder builder,
            string columnClass,
            string labelClass,
            string label,
            string value,
            Action<string> setValue,
            Expression<Func<string>> valueExpression)
        {
            builder.OpenRegion(0);

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", columnClass);
            builder.OpenComponent<TelerikFloatingLabel>(3);
            builder.AddAttribute(4, "Text", label);
            builder.AddAttribute(5, "Class", labelClass);

            // The child-content fragment closes over this call's label, value and setter, so each
            // field built by this helper binds to its own property.
            RenderFragment content = inner =>
            {
                inner.OpenElement(0, "span");
                // Key presses from the inner text box bubble to this span and reach KeyHandlerTb
                // on the base class, for both search fields.
                inner.AddAttribute(1, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                inner.OpenComponent<TelerikTextBox>(2);
                inner.AddAttribute(3, "Placeholder", label);
                inner.AddAttribute(4, "Class", "form-control");
                // Value, ValueChanged and ValueExpression together are the manual form of two-way
                // binding: ValueChanged runs the setter on each change, and ValueExpression
                // identifies the bound property.
                inner.AddAttribute(5, "Value", value);
                inner.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
                inner.AddAttribute(7, "ValueExpression", valueExpression);
                inner.CloseComponent();
                inner.CloseElement();
            };
            builder.AddAttribute(6, "ChildContent", content);

            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the card that holds the add-client link and the Telerik grid. The grid's
        /// toolbar, export settings and columns are built as separate render fragments and passed
        /// in as component parameters.
        /// </summary>
        private void BuildGridSection(RenderTreeBuilder builder)
        {
            builder.OpenRegion(0);

            builder.OpenElement(1, "section");
            builder.AddAttribute(2, "class", "card shadow");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "card-body");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "text-end mb-3");
            builder.OpenElement(7, "a");
            // The add link goes to the client tab page with only the company id. The edit button
            // in each row adds the client's id as a second segment.
            builder.AddAttribute(8, "href", $"/company-client-tab/{CompanyId}");
            builder.AddAttribute(9, "class", "btn btn-green");
            builder.AddMarkupContent(10, "<i class=\"bx bx-plus\"></i> ");
            builder.AddContent(11, localizer["addclient"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(12, "\r\n");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "table-responsive tab-btn-inline table-scroll");

            RenderFragment toolbar = inner =>
            {
                // The built-in ExcelExport command button triggers the grid's export, which uses
                // the GridExcelExport settings below.
                inner.OpenComponent<GridCommandButton>(0);
                inner.AddAttribute(1, "Command", "ExcelExport");
                inner.AddAttribute(2, "Icon", (object)SvgIcon.FileExcel);
                RenderFragment label = text => text.AddContent(0, locCommon["export-to-excel"].Value);
                inner.AddAttribute(3, "ChildContent", label);
                inner.CloseComponent();
            };

            RenderFragment export = inner =>
            {
                inner.OpenComponent<GridExcelExport>(0);
                inner.AddAttribute(1, "FileName", "company-client-list");
                // AllPages makes the export include every record, not just the page currently
                // shown, and FileName sets the base name of the downloaded file.
                inner.AddAttribute(2, "AllPages", true);
                inner.CloseComponent();
            };

            // Each Field string must match a property name on GetAllCompanyClientsResponseModel,
            // because the grid binds columns by name. Renaming a property means updating the
            // string here too.
            RenderFragment columns = inner =>
            {
                inner.OpenComponent<GridColumn>(0);
                inner.AddAttribute(1, "Title", localizer["ClientName"].Value);
                inner.AddAttribute(2, "Field", "CompanyName");
                inner.AddAttribute(3, "Editable", false);
                inner.AddAttribute(4, "Filterable", true);
                inner.AddAttribute(5, "Locked", false);
                inner.CloseComponent();
                inner.AddMarkupContent(6, "\r\n");

                inner.OpenComponent<GridColumn>(7);
                inner.AddAttribute(8, "Title", localizer["Clientnumber"].Value);
                inner.AddAttribute(9, "Field", "CompanyNo");
                inner.AddAttribute(10, "Editable", false);
                inner.AddAttribute(11, "Filterable", true);
                inner.CloseComponent();
                inner.AddMarkupContent(12, "\r\n");

                inner.OpenComponent<GridColumn>(13);
                inner.AddAttribute(14, "Title", localizer["contactPerson"].Value);
                inner.AddAttribute(15, "Field", "ContactPersonName");
                inner.AddAttribute(16, "Editable", false);
                inner.AddAttribute(17, "Filterable", true);
                inner.CloseComponent();
                inner.AddMarkupContent(18, "\r\n");

                inner.OpenComponent<GridColumn>(19);
                inner.AddAttribute(20, "Title", localizer["noofvehicles"].Value);
                inner.AddAttribute(21, "Field", "TotalVehicles");
                inner.AddAttribute(22, "Editable", false);
                inner.AddAttribute(23, "Filterable", true);
                inner.CloseComponent();
                inner.AddMarkupContent(24, "\r\n");

                // The action column is bound to Id but renders through a template and has
                // filtering turned off, so it shows buttons instead of the raw id.
                inner.OpenComponent<GridColumn>(25);
                inner.AddAttribute(26, "Title", locCommon["action"].Value);
                inner.AddAttribute(27, "Field", "Id");
                inner.AddAttribute(28, "Filterable", false);
                inner.AddAttribute(29, "Locked", false);
                // The grid passes each row item as the template context. It is cast back to the
                // model and rendered into the cell's own builder by BuildActionButtons.
                RenderFragment<object> actions = context => cell => BuildActionButtons(cell, context as GetAllCompanyClientsResponseModel);
                inner.AddAttribute(30, "Template", actions);
                inner.CloseComponent();
            };

            builder.OpenComponent<TelerikGrid<GetAllCompanyClientsResponseModel>>(15);
            // With OnRead, the grid does not hold a data list. It asks ReadItems for each page,
            // sort or filter change through GridReadEventArgs.
            builder.AddAttribute(16, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(17, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(18, "Resizable", true);
            builder.AddAttribute(19, "Sortable", true);
            // The pager appears only once ViewModel.TotalRecord is above zero. With zero records,
            // the grid has no paging controls.
            builder.AddAttribute(20, "Pageable", ViewModel.TotalRecord > 0);
            builder.AddAttribute(21, "GridToolBarTemplate", toolbar);
            builder.AddAttribute(22, "GridExport", export);
            builder.AddAttribute(23, "GridColumns", columns);
            // The captured grid instance is stored on the view model so code outside this render
            // method can reach the grid.
            builder.AddComponentReferenceCapture(24, grid => ViewModel.GridRef = (TelerikGrid<GetAllCompanyClientsResponseModel>)grid);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseRegion();
        }

        /// <summary>
        /// Writes the edit and delete buttons for one row into the cell fragment's own builder, so
        /// its sequence numbers start at 0 without a region.
        /// </summary>
        private void BuildActionButtons(RenderTreeBuilder builder, GetAllCompanyClientsResponseModel model)
        {
            builder.OpenElement(0, "button");
            // The edit button navigates to the client tab page for this company and this row's
            // client id, for example /company-client-tab/5/12 for CompanyId 5 and model.Id 12.
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigate($"/company-client-tab/{CompanyId}/{model.Id}")));
            builder.AddAttribute(2, "class", "btn fill-icon fill-green-icon");
            builder.AddAttribute(3, "title", locCommon["edit"].Value);
            builder.AddAttribute(4, "id", "hover-tooltip");
            builder.AddMarkupContent(5, "<i class='bx bxs-pencil'></i>");
            builder.CloseElement();
            builder.AddMarkupContent(6, "\r\n");

            builder.OpenElement(7, "button");
            // The delete button passes the whole row model to Delete on the base class. The dialog
            // rendered at the top of the page carries its outcome back to the view model.
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Delete(model)));
            builder.AddAttribute(9, "class", "btn fill-icon fill-red-icon");
            builder.AddAttribute(10, "title", locCommon["delete"].Value);
            builder.AddAttribute(11, "id", "hover-tooltip");
            builder.AddMarkupContent(12, "<i class='bx bx-trash'></i>");
            builder.CloseElement();
        }
    }
}
