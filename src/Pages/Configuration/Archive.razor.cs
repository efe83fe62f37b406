/*
 * Renders the archive page as a hand-built Blazor render tree over state and handlers inherited
 * from ArchiveBase: a filter card, a server-read Telerik grid and a details panel. Filter inputs
 * write straight into searchCimmunicationArchiveQuery, and the search and clear buttons hand off
 * to ArchiveFilterChanged and Clear. The grid pulls its rows through ReadItems, and each row's
 * button calls ViewInfo with the row id. The ViewGrid and ViewForm strings decide which of the two
 * containers is visible. Helper methods open their own render regions, so each can number its
 * frames from zero.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Application.Models;
using Fleet.Constants.CommonProperty;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Microsoft.Extensions.Primitives;
using System.Security.Authentication;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Environments;
using System.Net.Http;

namespace Fleet.Pages.Configuration
{
    [Route("/archive")]
    public class Archive : ArchiveBase
    {
        #region "Declarations"
        /// <summary>
        /// Localizer for configuration-page labels such as column titles and filter captions.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<ResourceMainConfiguration> localizer { get; set; }
        /// <summary>
        /// Used only for the client-name filter caption.
        /// </summary>
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<ResourceMainAccount> Mainlocalizer { get; set; }
        [Inject] private Microsoft.Extensions.Localization.IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }

        #endregion

        /// <summary>
        /// Sequence numbers here are fixed literals so Blazor's diff can match frames between
        /// renders; a conditional block keeps its numbers whether or not it is emitted.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // One tooltip serves every element matching the selector; the search and clear buttons
            // below both carry the hover-tooltip id.
            builder.OpenComponent<TelerikTooltip>(0);
            builder.AddAttribute(1, "TargetSelector", "#hover-tooltip");
            builder.AddAttribute(2, "ShowOn", TooltipShowEvent.Hover);
            builder.AddAttribute(3, "Position", TooltipPosition.Bottom);
            builder.CloseComponent();

            // While loading, the spinner and line breaks are rendered above the containers, which
            // are still emitted.
            if (PageProcessing)
            {
                builder.OpenComponent<Fleet.Shared.Loading>(4);
                builder.CloseComponent();
                builder.AddMarkupContent(5, "<br><br><br><br><br><br><br><br>");
            }

            builder.OpenElement(6, "div");
            // Both containers are always in the tree; only the CSS display value taken from
            // ViewGrid or ViewForm hides one of them.
            builder.AddAttribute(7, "style", "display:" + ViewGrid);
            BuildFilterCard(builder, 8);
            BuildGridCard(builder, 9);
            builder.CloseElement();

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "style", "display:" + ViewForm);
            // ArchiveDetails is only created when tab is 1, so leaving that state removes the
            // component rather than just hiding it.
            if (tab == 1)
            {
                builder.OpenComponent<ArchiveDetails>(12);
                builder.AddAttribute(13, "ArchiveId", ArchiveId);
                // Close is the base handler the details component invokes to return to the grid.
                builder.AddAttribute(14, "Close", EventCallback.Factory.Create(this, Close));
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        /// <summary>
        /// sequence is the slot in the parent tree; everything inside the region restarts numbering
        /// at 0.
        /// </summary>
        private void BuildFilterCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "row align-items-start justify-content-start justify-content-xl-start");

            // Each text filter gets the current query value plus a setter and an expression for
            // the same property, so the textbox both shows and updates that field.
            AddFilterField(builder, 6, localizer["serviceName"].Value,
                TextEditor(searchCimmunicationArchiveQuery.ServiceName,
                    value => searchCimmunicationArchiveQuery.ServiceName = value,
                    () => searchCimmunicationArchiveQuery.ServiceName));

            AddFilterField(builder, 7, localizer["employeename"].Value,
                TextEditor(searchCimmunicationArchiveQuery.EmployeeName,
                    value => searchCimmunicationArchiveQuery.EmployeeName = value,
                    () => searchCimmunicationArchiveQuery.EmployeeName));

            AddFilterField(builder, 8, localizer["type"].Value,
                TextEditor(searchCimmunicationArchiveQuery.TemplateKeyName,
                    value => searchCimmunicationArchiveQuery.TemplateKeyName = value,
                    () => searchCimmunicationArchiveQuery.TemplateKeyName));

            // The date filter binds a nullable date, so clearing the picker stores null in
            // CreatedDate; the display format is day-month-year with dashes.
            AddFilterField(builder, 9, localizer["createdDate"].Value, editor =>
            {
                editor.OpenComponent<TelerikDatePicker<DateTime?>>(0);
                editor.AddAttribute(1, "Class", "form-control");
                editor.AddAttribute(2, "Format", "dd-MM-yyyy");
                editor.AddAttribute(3, "Value", searchCimmunicationArchiveQuery.CreatedDate);
                editor.AddAttribute(4, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this,
                    value => searchCimmunicationArchiveQuery.CreatedDate = value));
                // ValueExpression names the bound property for the Telerik input, alongside Value
                // and ValueChanged.
                editor.AddAttribute(5, "ValueExpression", (Expression<Func<DateTime?>>)(() => searchCimmunicationArchiveQuery.CreatedDate));
                editor.CloseComponent();
            });

            // The client filter exists only under the Dynamic pricing model; it keeps slot 10
            // either way, so toggling it does not shift the buttons' numbering.
            if (PricingModel == "Dynamic")
            {
                AddFilterField(builder, 10, Mainlocalizer["ClientName"].Value, editor =>
                {
                    // Items are GetAllCompanyForDropDownResponseModel entries, showing CompanyName
                    // and storing Id into a nullable int, so the "select" default text corresponds
                    // to a null ClientId.
                    editor.OpenComponent<TelerikDropDownList<GetAllCompanyForDropDownResponseModel, int?>>(0);
                    editor.AddAttribute(1, "Class", "form-control");
                    editor.AddAttribute(2, "Data", GetAllCompanyForDropDownResponse);
                    editor.AddAttribute(3, "TextField", "CompanyName");
                    editor.AddAttribute(4, "ValueField", "Id");
                    editor.AddAttribute(5, "DefaultText", locCommon["select"].Value);
                    editor.AddAttribute(6, "Value", searchCimmunicationArchiveQuery.ClientId);
                    editor.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<int?>(this,
                        value => searchCimmunicationArchiveQuery.ClientId = value));
                    editor.AddAttribute(8, "ValueExpression", (Expression<Func<int?>>)(() => searchCimmunicationArchiveQuery.ClientId));
                    // Popup height is bounded between 50px and 150px, so long company lists scroll
                    // inside the popup.
                    editor.AddAttribute(9, "DropDownListSettings", (RenderFragment)(settings =>
                    {
                        settings.OpenComponent<DropDownListPopupSettings>(0);
                        settings.AddAttribute(1, "MinHeight", "50px");
                        settings.AddAttribute(2, "MaxHeight", "150px");
                        settings.CloseComponent();
                    }));
                    editor.CloseComponent();
                });
            }

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "col-xl-2 col-lg-3 col-md-4 col-sm-6 pt-4 text-sm-left text-right");

            builder.OpenElement(13, "button");
            builder.AddAttribute(14, "type", "button");
            builder.AddAttribute(15, "class", "btn btn-default mb-4 ml-0 p-2");
            builder.AddAttribute(16, "title", locCommon["search"].Value);
            builder.AddAttribute(17, "id", "hover-tooltip");
            // The search button runs the base filter handler; the query object has already been
            // updated by the editors' ValueChanged callbacks.
            builder.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ArchiveFilterChanged));
            builder.AddMarkupContent(19, "<i class='bx bx-search d-flex'></i>");
            builder.CloseElement();

            builder.OpenElement(20, "button");
            builder.AddAttribute(21, "type", "button");
            builder.AddAttribute(22, "class", "btn btn-border mb-4 ml-1 p-2");
            builder.AddAttribute(23, "title", locCommon["clear"].Value);
            builder.AddAttribute(24, "id", "hover-tooltip");
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Clear));
            builder.AddMarkupContent(26, "<i class='bx bx-x d-flex'></i>");
            builder.CloseElement();

            // Closes the button column, row, card-body and card divs in reverse order of opening.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Builds the card holding the notification host and the data grid, inside its own region.
        /// </summary>
        private void BuildGridCard(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "card shadow mt-4 mb-4");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "card-body");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "notification-parent");
            builder.OpenComponent<TelerikNotification>(6);
            builder.AddAttribute(7, "Class", "demo-notification");
            builder.AddAttribute(8, "HorizontalPosition", NotificationHorizontalPosition.Right);
            builder.AddAttribute(9, "VerticalPosition", NotificationVerticalPosition.Bottom);
            // Stores the rendered notification instance in NotificationComponent, the base-class
            // field.
            builder.AddComponentReferenceCapture(10, component => NotificationComponent = (TelerikNotification)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "table-responsive");
            builder.OpenComponent<TelerikGrid<ArchiveModel>>(13);
            builder.AddAttribute(14, "PageSize", ConstantVariables.PageSize);
            builder.AddAttribute(15, "Sortable", true);
            // Paging controls appear only once TotalRecord is above zero, so an empty result shows
            // no pager.
            builder.AddAttribute(16, "Pageable", TotalRecord > 0);
            // OnRead makes the grid ask ReadItems for each page or sort change instead of holding
            // a data collection.
            builder.AddAttribute(17, "OnRead", EventCallback.Factory.Create<GridReadEventArgs>(this, ReadItems));
            builder.AddAttribute(18, "GridColumns", (RenderFragment)BuildGridColumns);
            // GridRef holds the live grid instance after render; it is null before the first
            // render completes.
            builder.AddComponentReferenceCapture(19, component => GridRef = (TelerikGrid<ArchiveModel>)component);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Columns appear in call order: four plain field columns, the formatted send-time column,
        /// then the action button.
        /// </summary>
        private void BuildGridColumns(RenderTreeBuilder columns)
        {
            AddFieldColumn(columns, 0, "ServiceName", localizer["serviceName"].Value);
            AddFieldColumn(columns, 1, "ToUserName", localizer["employeename"].Value);
            AddFieldColumn(columns, 2, "Subject", localizer["subject"].Value);
            AddFieldColumn(columns, 3, "TemplateKeyName", localizer["type"].Value);

            columns.OpenComponent<GridColumn>(4);
            columns.AddAttribute(5, "Title", localizer["dateandtimesent"].Value);
            columns.AddAttribute(6, "Width", "250px");
            // The template receives the row as object and casts it to ArchiveModel; CreatedDate is
            // converted from UTC to a local long date string, then a space and the localized
            // "oclock" word are appended.
            columns.AddAttribute(7, "Template", (RenderFragment<object>)(context => cell =>
            {
                var item = context as ArchiveModel;
                cell.AddContent(0, Fleet.Helper.ConvertToDatetime.ConvertUtcToLocalDateInLongStringWithoutWeekday(item.CreatedDate));
                cell.AddContent(1, " ");
                cell.AddContent(2, locCommon["oclock"].Value);
            }));
            columns.CloseComponent();

            columns.OpenComponent<GridColumn>(8);
            columns.AddAttribute(9, "Title", locCommon["action"].Value);
            columns.AddAttribute(10, "Filterable", false);
            // Filtering is turned off for this column because it holds a button rather than data.
            columns.AddAttribute(11, "Template", (RenderFragment<object>)(context => cell =>
            {
                var model = context as ArchiveModel;
                cell.OpenElement(0, "button");
                // Each row's lambda captures its own model, so the click passes that row's Id; the
                // 1 matches the tab value BuildRenderTree tests before showing ArchiveDetails.
                cell.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Action(() => ViewInfo(1, model.Id))));
                cell.AddAttribute(2, "class", "btn btn-border  edit pr-2 pl-2");
                cell.AddContent(3, localizer["showemail"].Value);
                cell.CloseElement();
            }));
            columns.CloseComponent();
        }

        /// <summary>
        /// Static because it uses only its arguments; the region lets each call reuse sequence
        /// numbers 0 to 2.
        /// </summary>
        private static void AddFieldColumn(RenderTreeBuilder columns, int sequence, string field, string title)
        {
            columns.OpenRegion(sequence);
            columns.OpenComponent<GridColumn>(0);
            columns.AddAttribute(1, "Field", field);
            columns.AddAttribute(2, "Title", title);
            columns.CloseComponent();
            columns.CloseRegion();
        }

        /// <summary>
        /// Wraps any editor fragment in a grid column and floating label, so every filter shares
        /// the same layout.
        /// </summary>
        private void AddFilterField(RenderTreeBuilder builder, int sequence, string label, RenderFragment editor)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col-xl-2 col-lg-3 col-md-4 col-sm-6");
            builder.OpenComponent<TelerikFloatingLabel>(2);
            builder.AddAttribute(3, "Text", label);
            builder.AddAttribute(4, "Class", "w-100");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "span");
                // The span catches key presses bubbling up from the inner editor and routes them
                // to KeyHandlerTb.
                content.AddAttribute(1, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyHandlerTb));
                content.AddContent(2, editor);
                content.CloseElement();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// The value is captured when the fragment is created, so a fresh fragment is built on each
        /// render to show the query's current text.
        /// </summary>
        private RenderFragment TextEditor(string value, Action<string> setValue, Expression<Func<string>> valueExpression) => editor =>
        {
            editor.OpenComponent<TelerikTextBox>(0);
            editor.AddAttribute(1, "Class", "form-control");
            editor.AddAttribute(2, "Value", value);
            // The setter runs through EventCallback with this component as receiver, so a change
            // re-renders the page.
            editor.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            editor.AddAttribute(4, "ValueExpression", valueExpression);
            editor.CloseComponent();
        };
    }
}
