// A stand-in for Telerik UI for Blazor, which no registry serves; it does the real work in plain HTML.
// This file: the grid, a <table> of its rows and declared columns that sorts, filters, pages,
// selects, shows detail rows, calls OnRead when set, and exports its rows as a CSV download.
using System.Collections;
using System.ComponentModel;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Internal;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Telerik.Blazor.Components
{
    public class GridReadEventArgs : EventArgs
    {
        public DataSourceRequest Request { get; set; }
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
    }

    public class GridRowClickEventArgs : EventArgs
    {
        public object Item { get; set; }
    }

    /// <summary>A grid's state; SetStateAsync(null) clears paging, sorting and filtering.</summary>
    public class GridState<TItem>
    {
    }

    /// <summary>A column declaration; the grid reads its parameters, it renders nothing itself.</summary>
    public class GridColumn : ComponentBase
    {
        [Parameter] public string Field { get; set; }
        [Parameter] public string Title { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool Filterable { get; set; } = true;
        [Parameter] public bool Sortable { get; set; } = true;
        /// <summary>
        /// Nothing here reads Editable or Locked. In Telerik's grid, a locked column stays in view
        /// while the other columns scroll sideways, and Editable takes part in row editing, which
        /// this grid does not offer.
        /// </summary>
        [Parameter] public bool Editable { get; set; } = true;
        [Parameter] public bool Locked { get; set; }
        [Parameter] public RenderFragment<object> Template { get; set; }
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) { }
    }

    /// <summary>A column of check boxes that select rows.</summary>
    public class GridCheckboxColumn : GridColumn
    {
        /// <summary>
        /// Only the check boxes select rows here: a row click never selects, so
        /// CheckBoxOnlySelection changes nothing. In Telerik's grid, clicking a row also selects it
        /// unless this flag is set.
        /// </summary>
        [Parameter] public bool CheckBoxOnlySelection { get; set; }
    }

    /// <summary>Export settings declarations, read by the grid.</summary>
    public class GridExcelExport : ComponentBase
    {
        [Parameter] public string FileName { get; set; }
        [Parameter] public bool AllPages { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
    }

    /// <summary>
    /// These settings are read by nothing here, and a "PdfExport" command button renders with no
    /// handler. Telerik's grid uses them to produce a PDF file.
    /// </summary>
    public class GridPdfExport : ComponentBase
    {
        [Parameter] public string FileName { get; set; }
        [Parameter] public bool AllPages { get; set; }
        [Parameter] public string Margin { get; set; }
        [Parameter] public double Scale { get; set; } = 1;
        [Parameter] public string PaperSize { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
    }

    internal interface IGridExport
    {
        string CsvFileName { get; }
        string CsvText();
    }

    /// <summary>A tool bar button; Command "ExcelExport" is a link that downloads the grid's rows as CSV.</summary>
    public class GridCommandButton : ComponentBase
    {
        [CascadingParameter] internal IGridExport Grid { get; set; }
        [Parameter] public string Command { get; set; }
        [Parameter] public object Icon { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            // Telerik's ExcelExport command builds an Excel workbook when the button is clicked.
            // Here the link carries a CSV of the rows, built at render time. Any other command
            // gives a plain button with no handler, where Telerik's grid would run the named
            // command.
            var export = Command == "ExcelExport" && Grid != null;
            b.OpenElement(0, export ? "a" : "button");
            if (export)
            {
                b.AddAttribute(1, "download", Grid.CsvFileName);
                b.AddAttribute(2, "href", "data:text/csv;charset=utf-8," + Uri.EscapeDataString(Grid.CsvText()));
            }
            else b.AddAttribute(3, "type", "button");
            b.AddAttribute(4, "class", "k-button k-grid-" + Command?.ToLowerInvariant());
            b.AddMultipleAttributes(5, AdditionalAttributes);
            Icons.Render(b, 6, Icon);
            b.AddContent(8, ChildContent);
            b.CloseElement();
        }
    }

    public class TelerikGrid<TItem> : ComponentBase, IGridExport
    {
        [Parameter] public IEnumerable<TItem> Data { get; set; }
        [Parameter] public EventCallback<GridReadEventArgs> OnRead { get; set; }
        [Parameter] public int PageSize { get; set; } = 10;
        [Parameter] public bool Pageable { get; set; }
        [Parameter] public bool Sortable { get; set; }
        [Parameter] public GridFilterMode FilterMode { get; set; }
        /// <summary>
        /// Resizable, Reorderable, Groupable and ShowColumnMenu are accepted and ignored. Telerik's
        /// grid uses them to let users resize and drag columns, group rows and open a column menu.
        /// </summary>
        [Parameter] public bool Resizable { get; set; }
        [Parameter] public bool Reorderable { get; set; }
        [Parameter] public bool Groupable { get; set; }
        [Parameter] public bool ShowColumnMenu { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter] public GridSelectionMode SelectionMode { get; set; }
        [Parameter] public IEnumerable<TItem> SelectedItems { get; set; }
        [Parameter] public EventCallback<IEnumerable<TItem>> SelectedItemsChanged { get; set; }
        [Parameter] public EventCallback<GridRowClickEventArgs> OnRowClick { get; set; }
        [Parameter] public RenderFragment GridColumns { get; set; }
        [Parameter] public RenderFragment<TItem> DetailTemplate { get; set; }
        [Parameter] public RenderFragment NoDataTemplate { get; set; }
        [Parameter] public RenderFragment NoRecordsTemplate { get; set; }
        [Parameter] public RenderFragment GridToolBarTemplate { get; set; }
        [Parameter] public RenderFragment GridExport { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private int page = 1;
        private readonly List<SortDescriptor> sorts = new();
        private readonly Dictionary<string, string> filterTexts = new();
        private readonly HashSet<TItem> expanded = new();
        private List<TItem> readData = new();
        private int readTotal;
        private bool attached, initialRead;

        protected override void OnInitialized() => attached = true;

        protected override async Task OnParametersSetAsync()
        {
            if (OnRead.HasDelegate && !initialRead)
            {
                initialRead = true;
                await ReadAsync();
            }
        }

        /// <summary>Reads the data again (OnRead) or shows the Data again.</summary>
        public Task Rebind()
        {
            if (!attached) return Task.CompletedTask;
            return InvokeAsync(async () =>
            {
                try { await RefreshAsync(); }
                catch (Exception e) { await DispatchExceptionAsync(e); }
            });
        }

        /// <summary>
        /// The state passed in is ignored. Every call resets the grid to page 1 with no sorts,
        /// filters or open detail rows. Telerik's grid applies the state it is given.
        /// </summary>
        public Task SetStateAsync(GridState<TItem> state = null)
        {
            page = 1;
            sorts.Clear();
            filterTexts.Clear();
            expanded.Clear();
            return attached ? InvokeAsync(RefreshAsync) : Task.CompletedTask;
        }

        private async Task RefreshAsync()
        {
            if (OnRead.HasDelegate) await ReadAsync();
            else StateHasChanged();
        }

        private async Task ReadAsync()
        {
            var args = new GridReadEventArgs { Request = Request(Pageable) };
            await OnRead.InvokeAsync(args);
            readData = args.Data?.OfType<TItem>().ToList() ?? new List<TItem>();
            readTotal = args.Total > 0 ? args.Total : readData.Count;
            if (attached) StateHasChanged();
        }

        private DataSourceRequest Request(bool paged) => new DataSourceRequest
        {
            Page = page,
            PageSize = paged ? PageSize : 0,
            Sorts = sorts.ToList(),
            Filters = filterTexts.Where(f => !string.IsNullOrWhiteSpace(f.Value)).Select(f => (IFilterDescriptor)Filter(f.Key, f.Value)).ToList()
        };

        private static CompositeFilterDescriptor Filter(string member, string text)
        {
            var type = Reflect.PathType(typeof(TItem), member) ?? typeof(string);
            var single = new FilterDescriptor { Member = member, MemberType = type, Operator = FilterOperator.Contains, Value = text.Trim() };
            if (type != typeof(string))
            {
                single.Operator = FilterOperator.IsEqualTo;
                single.Value = Conv.To(text.Trim(), type) ?? text.Trim();
            }
            return new CompositeFilterDescriptor { LogicalOperator = FilterCompositionLogicalOperator.And, FilterDescriptors = { single } };
        }

        private (List<TItem> Rows, int Total) Current()
        {
            if (OnRead.HasDelegate) return (readData, readTotal);
            var result = (Data ?? Enumerable.Empty<TItem>()).ToDataSourceResult(Request(Pageable));
            if (Pageable && page > 1 && !result.Data.Cast<object>().Any() && result.Total > 0)
            {
                page = Pages(result.Total);
                result = Data.ToDataSourceResult(Request(true));
            }
            return (result.Data.Cast<TItem>().ToList(), result.Total);
        }

        private int Pages(int total) => PageSize > 0 ? Math.Max(1, (total + PageSize - 1) / PageSize) : 1;

        private Task Changed()
        {
            expanded.Clear();
            return OnRead.HasDelegate ? ReadAsync() : Task.CompletedTask;
        }

        private Task GoTo(int target)
        {
            page = target;
            return Changed();
        }

        private Task SortBy(string field)
        {
            var old = sorts.FirstOrDefault(s => s.Member == field);
            sorts.Clear();
            if (old == null) sorts.Add(new SortDescriptor { Member = field, SortDirection = ListSortDirection.Ascending });
            else if (old.SortDirection == ListSortDirection.Ascending) sorts.Add(new SortDescriptor { Member = field, SortDirection = ListSortDirection.Descending });
            return Changed();
        }

        private Task FilterBy(string field, string text)
        {
            filterTexts[field] = text;
            page = 1;
            return Changed();
        }

        private Task Select(IEnumerable<TItem> items, bool on)
        {
            var selected = (SelectedItems ?? Enumerable.Empty<TItem>()).ToList();
            foreach (var item in items)
            {
                selected.Remove(item);
                if (on)
                {
                    if (SelectionMode == GridSelectionMode.Single) selected.Clear();
                    selected.Add(item);
                }
            }
            SelectedItems = selected;
            return SelectedItemsChanged.InvokeAsync(selected);
        }

        private bool IsSelected(TItem item) => SelectedItems?.Contains(item) == true;

        private static bool Checked(ChangeEventArgs e) => e.Value is true || e.Value?.ToString() is "true" or "True" or "on";

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var columns = Declarations.Read<GridColumn>(GridColumns).Where(c => c.Visible).ToList();
            var (rows, total) = Current();
            var span = columns.Count + (DetailTemplate != null ? 1 : 0);

            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", Css.Join("k-grid", Class));
            if (Height != null) b.AddAttribute(2, "style", $"height:{Height};overflow:auto");
            b.AddMultipleAttributes(3, AdditionalAttributes);

            if (GridToolBarTemplate != null)
            {
                b.OpenElement(4, "div");
                b.AddAttribute(5, "class", "k-toolbar k-grid-toolbar");
                b.OpenComponent<CascadingValue<IGridExport>>(6);
                b.AddAttribute(7, "Value", this);
                b.AddAttribute(8, "IsFixed", true);
                b.AddAttribute(9, "ChildContent", GridToolBarTemplate);
                b.CloseComponent();
                b.CloseElement();
            }

            b.OpenElement(10, "table");
            b.AddAttribute(11, "class", "k-grid-table");
            b.OpenElement(12, "thead");
            b.OpenElement(13, "tr");
            if (DetailTemplate != null) Cell(b, "th", "k-hierarchy-cell", null);
            foreach (var column in columns) Header(b, column, rows);
            b.CloseElement();
            if (FilterMode != GridFilterMode.None)
            {
                b.OpenElement(14, "tr");
                b.AddAttribute(15, "class", "k-filter-row");
                if (DetailTemplate != null) Cell(b, "td", "k-hierarchy-cell", null);
                foreach (var column in columns) FilterCell(b, column);
                b.CloseElement();
            }
            b.CloseElement();

            b.OpenElement(20, "tbody");
            if (rows.Count == 0)
            {
                b.OpenElement(21, "tr");
                b.AddAttribute(22, "class", "k-grid-norecords");
                b.OpenElement(23, "td");
                b.AddAttribute(24, "colspan", Math.Max(1, span));
                b.AddContent(25, NoDataTemplate ?? NoRecordsTemplate ?? (t => t.AddContent(0, "No records available.")));
                b.CloseElement();
                b.CloseElement();
            }
            foreach (var row in rows) Row(b, row, columns);
            b.CloseElement();
            b.CloseElement();

            if (Pageable) Pager(b, total);
            b.CloseElement();
        }

        private static void Cell(RenderTreeBuilder b, string tag, string cls, RenderFragment content)
        {
            b.OpenElement(30, tag);
            b.AddAttribute(31, "class", cls);
            b.AddContent(32, content);
            b.CloseElement();
        }

        private void Header(RenderTreeBuilder b, GridColumn column, List<TItem> rows)
        {
            b.OpenElement(40, "th");
            b.AddAttribute(41, "class", "k-header");
            if (column.Width != null) b.AddAttribute(42, "style", $"width:{column.Width}");
            if (column.HeaderTemplate != null) b.AddContent(43, column.HeaderTemplate);
            else if (column is GridCheckboxColumn)
            {
                if (SelectionMode == GridSelectionMode.Multiple)
                {
                    b.OpenElement(44, "input");
                    b.AddAttribute(45, "type", "checkbox");
                    b.AddAttribute(46, "class", "k-checkbox");
                    b.AddAttribute(47, "checked", rows.Count > 0 && rows.All(IsSelected));
                    b.AddAttribute(48, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => Select(rows, Checked(e))));
                    b.CloseElement();
                }
            }
            else if (Sortable && column.Sortable && column.Field != null)
            {
                var sort = sorts.FirstOrDefault(s => s.Member == column.Field);
                b.OpenElement(50, "button");
                b.AddAttribute(51, "type", "button");
                b.AddAttribute(52, "class", "k-link");
                b.AddAttribute(53, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SortBy(column.Field)));
                b.AddContent(54, column.Title ?? column.Field);
                if (sort != null) b.AddContent(55, sort.SortDirection == ListSortDirection.Ascending ? " ▲" : " ▼");
                b.CloseElement();
            }
            else b.AddContent(56, column.Title ?? column.Field);
            b.CloseElement();
        }

        private void FilterCell(RenderTreeBuilder b, GridColumn column)
        {
            b.OpenElement(60, "td");
            if (column is not GridCheckboxColumn && column.Field != null && column.Filterable)
            {
                var field = column.Field;
                b.OpenElement(61, "input");
                b.AddAttribute(62, "type", "text");
                b.AddAttribute(63, "class", "k-input k-filter");
                b.AddAttribute(64, "aria-label", "Filter " + (column.Title ?? field));
                b.AddAttribute(65, "value", filterTexts.GetValueOrDefault(field));
                b.AddAttribute(66, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => FilterBy(field, e.Value?.ToString())));
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void Row(RenderTreeBuilder b, TItem row, List<GridColumn> columns)
        {
            b.OpenElement(70, "tr");
            b.AddAttribute(71, "class", IsSelected(row) ? "k-master-row k-selected" : "k-master-row");
            if (OnRowClick.HasDelegate) b.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnRowClick.InvokeAsync(new GridRowClickEventArgs { Item = row })));
            if (DetailTemplate != null)
            {
                var open = expanded.Contains(row);
                b.OpenElement(72, "td");
                b.AddAttribute(73, "class", "k-hierarchy-cell");
                b.OpenElement(74, "button");
                b.AddAttribute(75, "type", "button");
                b.AddAttribute(76, "class", "k-link");
                b.AddAttribute(77, "aria-expanded", open ? "true" : "false");
                b.AddAttribute(78, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { if (!expanded.Remove(row)) expanded.Add(row); }));
                b.AddContent(79, open ? "−" : "+");
                b.CloseElement();
                b.CloseElement();
            }
            foreach (var column in columns)
            {
                b.OpenElement(80, "td");
                if (column is GridCheckboxColumn)
                {
                    b.OpenElement(81, "input");
                    b.AddAttribute(82, "type", "checkbox");
                    b.AddAttribute(83, "class", "k-checkbox");
                    b.AddAttribute(84, "checked", IsSelected(row));
                    b.AddAttribute(85, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => Select(new[] { row }, Checked(e))));
                    b.CloseElement();
                }
                else if (column.Template != null) b.AddContent(86, column.Template, (object)row);
                else b.AddContent(87, Reflect.Get(row, column.Field)?.ToString());
                b.CloseElement();
            }
            b.CloseElement();
            if (DetailTemplate != null && expanded.Contains(row))
            {
                b.OpenElement(90, "tr");
                b.AddAttribute(91, "class", "k-detail-row");
                b.OpenElement(92, "td");
                b.CloseElement();
                b.OpenElement(93, "td");
                b.AddAttribute(94, "colspan", columns.Count);
                b.AddContent(95, DetailTemplate, row);
                b.CloseElement();
                b.CloseElement();
            }
        }

        private void Pager(RenderTreeBuilder b, int total)
        {
            var pages = Pages(total);
            var first = Math.Max(1, Math.Min(page - 4, pages - 9));
            b.OpenElement(100, "div");
            b.AddAttribute(101, "class", "k-pager");
            PagerButton(b, "‹", page - 1, page <= 1, "Previous page");
            for (var p = first; p <= Math.Min(pages, first + 9); p++)
                PagerButton(b, p.ToString(), p, false, "Page " + p, p == page);
            PagerButton(b, "›", page + 1, page >= pages, "Next page");
            b.OpenElement(102, "span");
            b.AddAttribute(103, "class", "k-pager-info");
            b.AddContent(104, total == 0 ? "No items to display" : $"{(page - 1) * PageSize + 1} - {Math.Min(total, page * PageSize)} of {total} items");
            b.CloseElement();
            b.CloseElement();
        }

        private void PagerButton(RenderTreeBuilder b, string text, int target, bool disabled, string label, bool current = false)
        {
            b.OpenElement(110, "button");
            b.AddAttribute(111, "type", "button");
            b.AddAttribute(112, "class", current ? "k-link k-selected" : "k-link");
            b.AddAttribute(113, "title", label);
            b.AddAttribute(114, "disabled", disabled);
            b.AddAttribute(115, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoTo(target)));
            b.AddContent(116, text);
            b.CloseElement();
        }

        string IGridExport.CsvFileName =>
            (Declarations.Read<GridExcelExport>(GridExport).FirstOrDefault()?.FileName ?? "export") + ".csv";

        string IGridExport.CsvText()
        {
            var settings = Declarations.Read<GridExcelExport>(GridExport).FirstOrDefault();
            var columns = Declarations.Read<GridColumn>(GridColumns).Where(c => c.Visible && c.Field != null && c is not GridCheckboxColumn).ToList();
            var rows = settings?.AllPages == true && !OnRead.HasDelegate
                ? (Data ?? Enumerable.Empty<TItem>()).ToDataSourceResult(Request(false)).Data.Cast<TItem>().ToList()
                : Current().Rows;
            static string Quote(object v) => "\"" + (v?.ToString() ?? "").Replace("\"", "\"\"") + "\"";
            var csv = new StringBuilder();
            csv.AppendLine(string.Join(",", columns.Select(c => Quote(c.Title ?? c.Field))));
            foreach (var row in rows)
                csv.AppendLine(string.Join(",", columns.Select(c => Quote(Reflect.Get(row, c.Field)))));
            return csv.ToString();
        }
    }
}
