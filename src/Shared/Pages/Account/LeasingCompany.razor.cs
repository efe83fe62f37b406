/*
 * Renders the leasing-company administration page in C# through a RenderTreeBuilder. The page has
 * a breadcrumb and heading, a search card with a name text box and a leasing-mode drop-down, a
 * paged Telerik grid of leasing companies with edit and delete buttons on each row, and an
 * add/edit form. Apart from the tooltip position and the injected localizers, this class declares
 * no state. The search query, the visibility flags, the grid and notification references, and
 * every handler are inherited from LeasingCompanyBase. Typing into the filters only updates
 * searchLeasingCompanyQuery, and the grid gets its rows from ReadItems whenever it asks for data.
 */
using System;
using System.Linq.Expressions;
using Application.Models;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Services;
using Fleet.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Registers the component as a routable page, so navigating to /leasing-company renders it
    /// inside the app's router.
    /// </summary>
    [Route("/leasing-company")]
    public class LeasingCompany : LeasingCompanyBase
    {
        /// <summary>
        /// Placement passed to the shared tooltip below. It is a plain field, so a change shows
        /// only after the next render.
        /// </summary>
        TooltipPosition position = TooltipPosition.Top;
        [Inject]
        IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
        [Inject]
        IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
        [Inject]
        IStringLocalizer<Resources.Account.ResourceMainAccount> localizer { get; set; }
        [Inject]
        Environments.IProductEnvironment ProductEnvironment { get; set; }

        /// <summary>
        /// Each frame gets a fixed, literal sequence number so Blazor's diffing can match frames
        /// between renders, including the conditional Loading and form blocks. New frames need
        /// fresh constant numbers, never numbers computed at run time or reused. The nested lambdas
        /// receive their own builders for child fragments and continue the same numbering.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // One tooltip serves the whole page. It attaches to every element matching the
            // #hover-tooltip selector and shows that element's title text on hover.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", position);
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n");

            builder.OpenComponent<DeleteConfirm>(5);
            // Creating the callback with this as receiver makes Blazor re-render the page after
            // UserResponse runs. The bool it receives is the dialog's answer, and
            // IsDeleteConfirmDialogVisible decides whether the dialog shows.
            builder.AddAttribute(6, "UserResponse", EventCallback.Factory.Create<bool>(this, UserResponse));
            builder.AddAttribute(7, "Visible", IsDeleteConfirmDialogVisible);
            builder.CloseComponent();

            // The Loading overlay exists only while PageProcessing is true. Once the flag is
            // cleared and the page re-renders, the overlay component is removed from the tree.
            if (PageProcessing)
            {
                builder.OpenComponent<Loading>(8);
                builder.CloseComponent();
            }

            builder.OpenComponent<TelerikNotification>(9);
            builder.AddAttribute(10, "Class", "demo-notification");
            builder.AddAttribute(11, "HorizontalPosition", NotificationHorizontalPosition.Right);
            builder.AddAttribute(12, "VerticalPosition", NotificationVerticalPosition.Bottom);
            // NotificationComponent is assigned only after this frame has rendered, so it is still
            // null during the first render and during any code that runs before it.
            builder.AddComponentReferenceCapture(13, component => NotificationComponent = (TelerikNotification)component);
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n");

            // Grid view
            builder.OpenElement(15, "div");
            // The grid section and the form section are both always emitted and switched with the
            // CSS display value in ViewGrid and ViewForm. Hiding the grid this way keeps the grid
            // component and its paging state alive instead of disposing it.
            builder.AddAttribute(16, "style", "display:" + ViewGrid);

            builder.OpenElement(17, "section");
            builder.AddAttribute(18, "class", "pb-2");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class");

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "heading_top_section");
            builder.OpenElement(23, "nav");
            // The CSS custom property replaces the default breadcrumb separator with a '>'
            // character.
            builder.AddAttribute(24, "style", "--bs-breadcrumb-divider:'>';");
            builder.AddAttribute(25, "aria-label", "breadcrumb");
            builder.OpenElement(26, "ol");
            builder.AddAttribute(27, "class", "breadcrumb mb-0 custom-breadcurmb justify-content-md-start justify-content-start ");
            builder.OpenElement(28, "li");
            builder.AddAttribute(29, "class", "breadcrumb-item");
            builder.AddContent(30, locNav["admin"].Value);
            builder.CloseElement();
            builder.AddMarkupContent(31, "\r\n                        ");
            builder.OpenElement(32, "li");
            builder.AddAttribute(33, "class", "breadcrumb-item active");
            builder.AddAttribute(34, "aria-current", "page");
            // The same localized title appears as the active breadcrumb and as the h3 heading
            // below, so both change together when the resource text changes.
            builder.AddContent(35, localizer["leasingcompany"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(36, "\r\n            ");

            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "row pt-2 align-items-center");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "col-12");
            builder.OpenElement(41, "div");
            builder.AddAttribute(42, "class", "heading");
            builder.OpenElement(43, "h3");
            builder.AddAttribute(44, "class", "fw-bold mb-0");
            builder.AddContent(45, localizer["leasingcompany"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // These two closes end the inner div and the section opened at the top of the grid
            // view, leaving the outer display div open for the search and list cards.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(46, "\r\n\r\n    ");

            // Search filters
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "card shadow mt-3 mb-4");
            builder.OpenElement(49, "div");
            builder.AddAttribute(50, "class", "card-body");
            builder.OpenElement(51, "div");
            builder.AddAttribute(52, "class", "row");
            builder.OpenElement(53, "div");
            builder.AddAttribute(54, "class", "col-xl-9");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "row justify-content-end justify-content-xl-start ");

            builder.OpenElement(57, "div");
            builder.AddAttribute(58, "class", "col-xxl-4 col-lg-4 col-md-6 col-sm-6");
            builder.OpenComponent<TelerikFloatingLabel>(59);
            builder.AddAttribute(60, "Text", localizer["leasingcompanyname"].Value);
            builder.AddAttribute(61, "Class", "w-100");
            builder.AddAttribute(62, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(63, "span");
                // The keypress handler sits on a wrapping span. Key events from the text box's
                // input bubble up to it, so KeyHandlerTb receives keystrokes typed in the name
                // field.
                content.AddAttribute(64, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                content.OpenComponent<TelerikTextBox>(65);
                content.AddAttribute(66, "Class", "form-control");
                content.AddAttribute(67, "Value", searchLeasingCompanyQuery.leasingCompanyName);
                content.AddAttribute(68, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchLeasingCompanyQuery.leasingCompanyName = value));
                // Value, ValueChanged and ValueExpression together do what @bind-Value does in
                // markup. Each edit writes straight into
                // searchLeasingCompanyQuery.leasingCompanyName but does not search by itself.
                content.AddAttribute(69, "ValueExpression", (Expression<Func<string>>)(() => searchLeasingCompanyQuery.leasingCompanyName));
                content.CloseComponent();
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(70, "\r\n                        ");

            builder.OpenElement(71, "div");
            builder.AddAttribute(72, "class", "col-xxl-3 col-lg-4 col-md-6 col-sm-6");
            builder.OpenElement(73, "span");
            // Here the span wraps the whole floating label, not just the input, so keypresses
            // inside the drop-down also reach KeyHandlerTb.
            builder.AddAttribute(74, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
            builder.OpenComponent<TelerikFloatingLabel>(75);
            builder.AddAttribute(76, "Text", localizer["leasingmode"].Value);
            builder.AddAttribute(77, "Class", "w-100");
            builder.AddAttribute(78, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<TelerikDropDownList<MetaDataModel, string>>(79);
                content.AddAttribute(80, "Class", "form-control");
                content.AddAttribute(81, "Data", LeasingModeList);
                // TextField and ValueField are property names on MetaDataModel. The list shows
                // DisplayValue, and the selected MetadataValue string goes into
                // searchLeasingCompanyQuery.leasingMode.
                content.AddAttribute(82, "TextField", "DisplayValue");
                content.AddAttribute(83, "ValueField", "MetadataValue");
                content.AddAttribute(84, "Value", searchLeasingCompanyQuery.leasingMode);
                content.AddAttribute(85, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchLeasingCompanyQuery.leasingMode = value));
                content.AddAttribute(86, "ValueExpression", (Expression<Func<string>>)(() => searchLeasingCompanyQuery.leasingMode));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(87, "\r\n                        ");

            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", "col-xl-2 col-lg-2 col-md-12 col-sm-12 pt-4 text-end text-lg-start");
            builder.OpenElement(90, "button");
            builder.AddAttribute(91, "type", "button");
            builder.AddAttribute(92, "class", "btn btn-default mb-4 ml-0 p-2");
            builder.AddAttribute(93, "title", locCommon["search"].Value);
            builder.AddAttribute(94, "id", "hover-tooltip");
            // The search button runs LeasingCompanyFilterChanged with whatever the text box and
            // drop-down last wrote into the query. The clear button below runs Clear.
            builder.AddAttribute(95, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, LeasingCompanyFilterChanged));
            builder.AddMarkupContent(96, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();
            builder.AddMarkupContent(97, "\r\n                            ");
            builder.OpenElement(98, "button");
            builder.AddAttribute(99, "type", "button");
            builder.AddAttribute(100, "class", "btn btn-border mb-4 ml-1 p-2");
            builder.AddAttribute(101, "title", locCommon["clear"].Value);
            builder.AddAttribute(102, "id", "hover-tooltip");
            builder.AddAttribute(103, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddMarkupContent(104, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(105, "\r\n    ");

            // Leasing company list
            builder.OpenElement(106, "div");
            builder.AddAttribute(107, "class", "card shadow border-0 mt-3 mb-4");
            builder.OpenElement(108, "div");
            builder.AddAttribute(109, "class", "card-body");
            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "mb-4 text-right");
            builder.OpenElement(112, "button");
            builder.AddAttribute(113, "type", "submit");
            // AddLeasing handles this button click. Whatever that handler changes in tab, ViewGrid
            // or ViewForm decides whether the form section further down appears.
            builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddLeasing));
            builder.AddAttribute(115, "class", "btn btn-green");
            builder.AddMarkupContent(116, "<i class=\"bx bx-plus\"></i>  ");
            builder.AddContent(117, localizer["addleasingcompany"].Value);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(118, "\r\n            ");

            builder.OpenComponent<TelerikGrid<LeasingCompanyModel>>(119);
            // Because OnRead is set, the grid hands every data request to ReadItems, including the
            // first load, page changes and sort changes, and shows whatever that handler supplies.
            builder.AddAttribute(120, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(121, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(122, "Resizable", true);
            builder.AddAttribute(123, "Sortable", true);
            // The pager shows only when TotalRecord is above zero. This value is re-evaluated on
            // each render, so it follows the count known when the page last rendered.
            builder.AddAttribute(124, "Pageable", TotalRecord > 0);
            builder.AddAttribute(125, "GridColumns", (RenderFragment)(columns =>
            {
                columns.OpenComponent<GridColumn>(126);
                columns.AddAttribute(127, "Title", localizer["leasingcompanyname"].Value);
                // Field values are property names on LeasingCompanyModel, matched by string.
                // Renaming a model property without updating these strings breaks the binding.
                columns.AddAttribute(128, "Field", "Name");
                columns.CloseComponent();
                columns.AddMarkupContent(129, "\r\n                    ");

                columns.OpenComponent<GridColumn>(130);
                columns.AddAttribute(131, "Title", localizer["type"].Value);
                columns.AddAttribute(132, "Field", "LeasingModeValue");
                columns.CloseComponent();
                columns.AddMarkupContent(133, "\r\n                    ");

                columns.OpenComponent<GridColumn>(134);
                columns.AddAttribute(135, "Field", "Id");
                columns.AddAttribute(136, "Title", locCommon["action"].Value);
                columns.AddAttribute(137, "Filterable", false);
                // The template receives each row as object and casts it with as, so model is null
                // for any item that is not a LeasingCompanyModel. Each row's lambdas capture that
                // row's model, so the buttons act on the row they belong to.
                columns.AddAttribute(138, "Template", (RenderFragment<object>)(context => template =>
                {
                    var model = context as LeasingCompanyModel;

                    template.OpenElement(139, "button");
                    // Passes the literal 1 together with the row's Id to EditLeasingCompany.
                    template.AddAttribute(140, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditLeasingCompany(1, model.Id)));
                    template.AddAttribute(141, "id", "hover-tooltip");
                    template.AddAttribute(142, "title", locCommon["edit"].Value);
                    template.AddAttribute(143, "class", "btn fill-icon fill-green-icon");
                    template.AddMarkupContent(144, "<i class='bx bxs-pencil'></i>");
                    template.CloseElement();
                    template.AddMarkupContent(145, "\r\n                                ");

                    template.OpenElement(146, "button");
                    // Hands the whole row model to DeleateLeasingCompany. The confirm dialog's
                    // answer comes back separately through UserResponse.
                    template.AddAttribute(147, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleateLeasingCompany(model)));
                    template.AddAttribute(148, "id", "hover-tooltip");
                    template.AddAttribute(149, "title", locCommon["delete"].Value);
                    template.AddAttribute(150, "class", "btn fill-icon fill-red-icon");
                    template.AddMarkupContent(151, "<i class='bx bx-trash'></i>");
                    template.CloseElement();
                }));
                columns.CloseComponent();
            }));
            // Shown by the grid in place of rows when the data it received has no items.
            builder.AddAttribute(152, "NoDataTemplate", (RenderFragment)(noData =>
            {
                noData.OpenElement(153, "p");
                noData.AddContent(154, localizer["noDataDisplay"].Value);
                noData.CloseElement();
            }));
            // GridRef, like NotificationComponent, is filled in only after render. Inherited code
            // can use it to act on the grid from outside the markup.
            builder.AddComponentReferenceCapture(155, component => GridRef = (TelerikGrid<LeasingCompanyModel>)component);
            builder.CloseComponent();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(156, "\r\n");

            // Add / edit form
            builder.OpenElement(157, "div");
            builder.AddAttribute(158, "style", "display:" + ViewForm);
            // AddUpdateLeasingCompany is in the tree only while tab equals 1. When tab moves away,
            // the component is removed, and it is created again the next time tab returns to 1.
            // LeasingCompanyId is passed as its parameter, and it reports back through
            // UpdateClose.
            if (tab == 1)
            {
                builder.OpenComponent<AddUpdateLeasingCompany>(159);
                builder.AddAttribute(160, "LeasingCompanyId", LeasingCompanyId);
                builder.AddAttribute(161, "UpdateClose", EventCallback.Factory.Create(this, UpdateClose));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
    }
}
