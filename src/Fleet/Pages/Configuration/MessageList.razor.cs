/*
 * Renders a message log page by hand-building its render tree: a search card whose filter inputs
 * write into searchMessageModelQuery, a Telerik grid of AllEmailLogResponseModel rows loaded
 * through ReadItems, and a detail panel. The state it reads, such as PageProcessing, ViewGrid,
 * ViewForm, tab, Id, TotalRecord and PricingModel, lives in MessageListBase and is read again on
 * every render. The search and clear buttons call searchforMessages and clear. Each row's details
 * button calls ViewInfo(1, id), and the panel renders CompanyEmailView while tab is 1. The grid
 * area and the detail panel are switched by CSS display values, so the grid stays in the render
 * tree while hidden.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System;
using System.Linq.Expressions;
using System.Net.Http;
using Telerik.Blazor;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration;
/// <summary>
/// The page is served at this path. Its markup comes from BuildRenderTree below instead of a .razor
/// template.
/// </summary>
[Route("/configuration/message-list")]
public class MessageList : MessageListBase
{
    /// <summary>
    /// Each localizer resolves keys from a different resource set. Casting to string yields the
    /// localized text, or the key itself when the key is not found.
    /// </summary>
    [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
    [Inject] IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }
    [Inject] IStringLocalizer<ResourceMainAccount> Mainlocalizer { get; set; }
    [Inject] private Environments.IProductEnvironment ProductEnvironment { get; set; }

    /// <summary>
    /// Every sequence number is a fixed literal tied to its call site, so the diffing algorithm can
    /// match frames between renders. Blocks that appear only on some renders keep their own
    /// numbers, so toggling them does not shift the numbers of the frames around them.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Both action buttons carry the id "hover-tooltip", so this one tooltip shows each
        // button's title on hover.
        builder.OpenComponent<TelerikTooltip>(0);
        builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
        builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
        builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
        builder.CloseComponent();

        // The spinner is added above the content; it does not replace it, so the search card and
        // grid still render beneath it while PageProcessing is true.
        if (PageProcessing)
        {
            builder.OpenComponent<Loading>(4);
            builder.CloseComponent();
            builder.AddMarkupContent(5, "<br><br><br><br><br><br><br><br>");
        }

        // ViewGrid is appended directly after "display:". For example, "none" gives
        // "display:none", which hides the search card and grid without removing them.
        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "style", "display:" + ViewGrid);
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "card shadow mb-4");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "card-body");
        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "row justify-content-start");

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "col-xl-2 col-lg-3 col-md-6 col-sm-6");
        builder.OpenComponent<TelerikFloatingLabel>(16);
        builder.AddAttribute(17, "Text", (string)locCommon["bookingno"]);
        builder.AddAttribute(18, "Class", "w-100");
        // Each filter wraps its input in a span with an onkeypress handler. Key presses bubble
        // from the inner input to the span, so every filter feeds the same KeyHandlerTb.
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.OpenElement(20, "span");
            labelBuilder.AddAttribute(21, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
            labelBuilder.OpenComponent<TelerikTextBox>(22);
            labelBuilder.AddAttribute(23, "Class", "form-control w-100");
            // Value, ValueChanged and ValueExpression together form a manual two-way binding.
            // Typing only updates the query model; no search runs until a handler acts on it.
            labelBuilder.AddAttribute(24, "Value", searchMessageModelQuery.BookingNo);
            labelBuilder.AddAttribute(25, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchMessageModelQuery.BookingNo = value));
            labelBuilder.AddAttribute(26, "ValueExpression", (Expression<Func<string>>)(() => searchMessageModelQuery.BookingNo));
            labelBuilder.CloseComponent();
            labelBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "col-xxl-2 col-lg-3 col-md-6 col-sm-6");
        builder.OpenComponent<TelerikFloatingLabel>(30);
        builder.AddAttribute(31, "Text", (string)localizer["subject"]);
        builder.AddAttribute(32, "Class", "w-100");
        builder.AddAttribute(33, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.OpenElement(34, "span");
            labelBuilder.AddAttribute(35, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
            labelBuilder.OpenComponent<TelerikTextBox>(36);
            labelBuilder.AddAttribute(37, "Class", "form-control w-100");
            labelBuilder.AddAttribute(38, "Value", searchMessageModelQuery.Subject);
            labelBuilder.AddAttribute(39, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchMessageModelQuery.Subject = value));
            labelBuilder.AddAttribute(40, "ValueExpression", (Expression<Func<string>>)(() => searchMessageModelQuery.Subject));
            labelBuilder.CloseComponent();
            labelBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "col-xxl-2 col-lg-3 col-md-6 col-sm-6");
        builder.OpenComponent<TelerikFloatingLabel>(44);
        builder.AddAttribute(45, "Text", (string)localizer["createdDate"]);
        builder.AddAttribute(46, "Class", "w-100");
        builder.AddAttribute(47, "ChildContent", (RenderFragment)(labelBuilder =>
        {
            labelBuilder.OpenElement(48, "span");
            labelBuilder.AddAttribute(49, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
            // The picker uses nullable DateTime, so clearing it sets CreatedDate to null. The
            // format shapes the display only, showing a two-digit day, two-digit month and
            // four-digit year separated by dashes.
            labelBuilder.OpenComponent<TelerikDatePicker<DateTime?>>(50);
            labelBuilder.AddAttribute(51, "Class", "form-control");
            labelBuilder.AddAttribute(52, "Format", "dd-MM-yyyy");
            labelBuilder.AddAttribute(53, "Value", searchMessageModelQuery.CreatedDate);
            labelBuilder.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => searchMessageModelQuery.CreatedDate = value));
            labelBuilder.AddAttribute(55, "ValueExpression", (Expression<Func<DateTime?>>)(() => searchMessageModelQuery.CreatedDate));
            labelBuilder.CloseComponent();
            labelBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.CloseElement();

        // The comparison is exact and case-sensitive. For any other value, including null, the
        // client filter is left out and ClientId keeps whatever value it already had.
        if (PricingModel == "Dynamic")
        {
            builder.OpenElement(56, "div");
            builder.AddAttribute(57, "class", "col-xl-2 col-lg-3 col-md-6 col-sm-6");
            builder.OpenComponent<TelerikFloatingLabel>(58);
            builder.AddAttribute(59, "Text", (string)Mainlocalizer["ClientName"]);
            builder.AddAttribute(60, "Class", "w-100");
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(labelBuilder =>
            {
                labelBuilder.OpenElement(62, "span");
                labelBuilder.AddAttribute(63, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                // Items come from GetAllCompanyForDropDownResponse, using CompanyName as the
                // display text and Id as the value. Because the value type is int?, choosing the
                // default "select" entry leaves ClientId null.
                labelBuilder.OpenComponent<TelerikDropDownList<GetAllCompanyForDropDownResponseModel, int?>>(64);
                labelBuilder.AddAttribute(65, "Class", "form-control");
                labelBuilder.AddAttribute(66, "Data", GetAllCompanyForDropDownResponse);
                labelBuilder.AddAttribute(67, "TextField", "CompanyName");
                labelBuilder.AddAttribute(68, "ValueField", "Id");
                labelBuilder.AddAttribute(69, "DefaultText", (string)locCommon["select"]);
                labelBuilder.AddAttribute(70, "Value", searchMessageModelQuery.ClientId);
                labelBuilder.AddAttribute(71, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => searchMessageModelQuery.ClientId = value));
                labelBuilder.AddAttribute(72, "ValueExpression", (Expression<Func<int?>>)(() => searchMessageModelQuery.ClientId));
                // The popup is limited to between 50px and 150px in height, so long company lists
                // scroll inside it.
                labelBuilder.AddAttribute(73, "DropDownListSettings", (RenderFragment)(settingsBuilder =>
                {
                    settingsBuilder.OpenComponent<DropDownListPopupSettings>(74);
                    settingsBuilder.AddAttribute(75, "MinHeight", "50px");
                    settingsBuilder.AddAttribute(76, "MaxHeight", "150px");
                    settingsBuilder.CloseComponent();
                }));
                labelBuilder.CloseComponent();
                labelBuilder.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        builder.OpenElement(77, "div");
        builder.AddAttribute(78, "class", "col-xl-2 col-lg-12 pt-4 text-xl-left text-right");
        builder.OpenElement(79, "button");
        builder.AddAttribute(80, "type", "button");
        builder.AddAttribute(81, "class", "btn btn-default mb-4 ml-0 p-2");
        builder.AddAttribute(82, "title", (string)locCommon["search"]);
        builder.AddAttribute(83, "id", "hover-tooltip");
        // The search and clear buttons contain only icons. Their localized title attributes supply
        // the text that the tooltip shows.
        builder.AddAttribute(84, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, searchforMessages));
        builder.AddMarkupContent(85, "<i class='bx bx-search d-flex'></i>");
        builder.CloseElement();
        builder.OpenElement(87, "button");
        builder.AddAttribute(88, "type", "button");
        builder.AddAttribute(89, "class", "btn btn-border mb-4 ml-1 p-2");
        builder.AddAttribute(90, "title", (string)locCommon["clear"]);
        builder.AddAttribute(91, "id", "hover-tooltip");
        builder.AddAttribute(92, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, clear));
        builder.AddMarkupContent(93, "<i class='bx bx-x d-flex'></i>");
        builder.CloseElement();
        builder.CloseElement();

        // These close the row, card-body and card of the search area, in reverse order of opening.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(95, "div");
        builder.AddAttribute(96, "class", "card shadow mb-3");
        builder.OpenElement(97, "div");
        builder.AddAttribute(98, "class", "card-body");
        builder.OpenElement(99, "div");
        builder.AddAttribute(100, "class", "table-responsive");
        // OnRead makes the grid request each page or sort through ReadItems instead of binding a
        // Data collection. The page size is ConstantVariables.PageSize.
        builder.OpenComponent<TelerikGrid<AllEmailLogResponseModel>>(101);
        builder.AddAttribute(102, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
        builder.AddAttribute(103, "PageSize", ConstantVariables.PageSize);
        builder.AddAttribute(104, "Resizable", true);
        builder.AddAttribute(105, "Sortable", true);
        // The pager appears only when TotalRecord is above zero. With no records, NoDataTemplate's
        // message shows without a pager.
        builder.AddAttribute(106, "Pageable", TotalRecord > 0);
        builder.AddAttribute(107, "GridColumns", (RenderFragment)(columnsBuilder =>
        {
            columnsBuilder.OpenComponent<GridColumn>(108);
            columnsBuilder.AddAttribute(109, "Field", "NotificationType");
            columnsBuilder.AddAttribute(110, "Title", (string)localizer["type"]);
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(112);
            columnsBuilder.AddAttribute(113, "Field", "Subject");
            columnsBuilder.AddAttribute(114, "Title", (string)localizer["subject"]);
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(116);
            columnsBuilder.AddAttribute(117, "Field", "Name");
            columnsBuilder.AddAttribute(118, "Title", (string)localizer["name"]);
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(120);
            columnsBuilder.AddAttribute(121, "Field", "BookingNo");
            columnsBuilder.AddAttribute(122, "Title", (string)locCommon["bookingno"]);
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(124);
            columnsBuilder.AddAttribute(125, "Title", (string)localizer["date"]);
            columnsBuilder.AddAttribute(126, "Width", "250px");
            // This column has no Field and builds its cell from the row's CreatedDate converted
            // from UTC to local time, then a space, then the localized "oclock" text.
            columnsBuilder.AddAttribute(127, "Template", (RenderFragment<object>)(context => cellBuilder =>
            {
                cellBuilder.AddContent(128, ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekday((context as AllEmailLogResponseModel).CreatedDate));
                cellBuilder.AddContent(129, " ");
                cellBuilder.AddContent(130, (string)locCommon["oclock"]);
            }));
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<GridColumn>(132);
            columnsBuilder.AddAttribute(133, "Title", (string)locCommon["action"]);
            columnsBuilder.AddAttribute(134, "Filterable", false);
            columnsBuilder.AddAttribute(135, "Template", (RenderFragment<object>)(context => cellBuilder =>
            {
                var model = context as AllEmailLogResponseModel;
                cellBuilder.OpenElement(136, "button");
                // The lambda captures this row's model, so each button passes its own Id. The
                // value 1 matches the tab == 1 check that renders CompanyEmailView below.
                cellBuilder.AddAttribute(137, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ViewInfo(1, model.Id); }));
                cellBuilder.AddAttribute(138, "class", "btn btn-border pt-2 pb-2 p-3");
                cellBuilder.AddContent(139, (string)localizer["ShowDetails"]);
                cellBuilder.CloseElement();
            }));
            columnsBuilder.CloseComponent();
        }));
        builder.AddAttribute(140, "NoDataTemplate", (RenderFragment)(noDataBuilder =>
        {
            noDataBuilder.OpenElement(141, "p");
            noDataBuilder.AddContent(142, (string)localizer["noDataDisplay"]);
            noDataBuilder.CloseElement();
        }));
        // After rendering, the live grid instance is stored in GridRef for any code that reads
        // that field.
        builder.AddComponentReferenceCapture(143, grid => GridRef = (TelerikGrid<AllEmailLogResponseModel>)grid);
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(145, "div");
        // ViewForm works like ViewGrid, so the detail panel's visibility is set separately from
        // the grid area's.
        builder.AddAttribute(146, "style", "display:" + ViewForm);
        // CompanyEmailView exists only while tab is 1; for any other tab value the panel renders
        // as an empty div. It receives the selected Id and a Close callback that the component can
        // invoke.
        if (tab == 1)
        {
            builder.OpenComponent<CompanyEmailView>(147);
            builder.AddAttribute(148, "Id", Id);
            builder.AddAttribute(149, "Close", EventCallback.Factory.Create(this, Close));
            builder.CloseComponent();
        }
        builder.CloseElement();
    }
}
