// A stand-in for Telerik UI for Blazor, which no registry serves; it does the real work in plain HTML.
// This file: notification, dialog, window, file select, panel bar, tab strip, buttons, split button,
// tooltip and icon, each in plain HTML with no script of its own.
using System.Collections;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Internal;

namespace Telerik.Blazor.Components
{
    public class NotificationModel
    {
        public string Text { get; set; }
        public string ThemeColor { get; set; }
        /// <summary>Milliseconds until the message closes by itself; 0 keeps it until closed.</summary>
        public int CloseAfter { get; set; }
    }

    /// <summary>Shows messages given to Show(...), and its Template while Visible.</summary>
    public class TelerikNotification : ComponentBase
    {
        [Parameter] public string Class { get; set; }
        [Parameter] public NotificationHorizontalPosition HorizontalPosition { get; set; } = NotificationHorizontalPosition.Right;
        [Parameter] public NotificationVerticalPosition VerticalPosition { get; set; } = NotificationVerticalPosition.Bottom;
        [Parameter] public bool Visible { get; set; }
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public bool Closable { get; set; } = true;
        [Parameter] public RenderFragment Template { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private readonly List<NotificationModel> messages = new();
        private bool attached;

        protected override void OnInitialized() => attached = true;

        public void Show(NotificationModel model)
        {
            if (model == null) return;
            Update(() => messages.Add(model));
            // A model whose CloseAfter is never set stays until it is closed here, because the
            // property starts at 0. In Telerik's NotificationModel it starts at 5000 ms, so such a
            // message closes by itself.
            if (model.CloseAfter > 0) _ = CloseLater(model);
        }

        private async Task CloseLater(NotificationModel model)
        {
            await Task.Delay(model.CloseAfter);
            Update(() => messages.Remove(model));
        }

        private void Update(Action change)
        {
            if (!attached) { change(); return; }
            _ = InvokeAsync(() => { change(); StateHasChanged(); });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", Css.Join("k-notification-group", Class,
                $"k-pos-{HorizontalPosition.ToString().ToLowerInvariant()}-{VerticalPosition.ToString().ToLowerInvariant()}"));
            if (Width != null) b.AddAttribute(2, "style", $"width:{Width}");
            b.AddMultipleAttributes(3, AdditionalAttributes);
            foreach (var message in messages.ToList())
            {
                b.OpenElement(4, "div");
                b.SetKey(message);
                b.AddAttribute(5, "class", Css.Join("k-notification", message.ThemeColor, message.ThemeColor == null ? null : "k-notification-" + message.ThemeColor));
                b.AddAttribute(6, "role", "alert");
                b.OpenElement(7, "span");
                b.AddAttribute(8, "class", "k-notification-content");
                b.AddContent(9, message.Text);
                b.CloseElement();
                if (Closable) CloseButton(b, () => messages.Remove(message));
                b.CloseElement();
            }
            if (Visible && Template != null)
            {
                b.OpenElement(20, "div");
                b.AddAttribute(21, "class", "k-notification");
                b.AddAttribute(22, "role", "alert");
                b.AddContent(23, Template);
                if (Closable) CloseButton(b, async () => { Visible = false; await VisibleChanged.InvokeAsync(false); });
                b.CloseElement();
            }
            b.CloseElement();
        }

        private void CloseButton(RenderTreeBuilder b, Func<Task> close)
        {
            b.OpenElement(30, "button");
            b.AddAttribute(31, "type", "button");
            b.AddAttribute(32, "class", "k-notification-close");
            b.AddAttribute(33, "aria-label", "Close");
            b.AddAttribute(34, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, close));
            b.AddContent(35, "×");
            b.CloseElement();
        }

        private void CloseButton(RenderTreeBuilder b, Action close) => CloseButton(b, () => { close(); return Task.CompletedTask; });
    }

    /// <summary>Shared frame of the dialog and the window: a titled box shown only while Visible.</summary>
    public abstract class TelerikPopupBase : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected void Frame(RenderTreeBuilder b, string kind, RenderFragment title, RenderFragment content, RenderFragment buttons, string buttonsClass, Func<Task> close)
        {
            if (!Visible) return;
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", "k-dialog-wrapper");
            b.OpenElement(2, "div");
            b.AddAttribute(3, "class", "k-overlay");
            b.CloseElement();
            b.OpenElement(4, "div");
            b.AddAttribute(5, "class", Css.Join("k-window", kind, Class));
            b.AddAttribute(6, "role", "dialog");
            b.AddAttribute(7, "aria-modal", "true");
            b.AddMultipleAttributes(8, AdditionalAttributes);
            b.OpenElement(9, "div");
            b.AddAttribute(10, "class", "k-window-titlebar");
            b.OpenElement(11, "span");
            b.AddAttribute(12, "class", "k-window-title");
            b.AddContent(13, title);
            b.CloseElement();
            if (close != null)
            {
                b.OpenElement(14, "button");
                b.AddAttribute(15, "type", "button");
                b.AddAttribute(16, "class", "k-window-titlebar-action");
                b.AddAttribute(17, "aria-label", "Close");
                b.AddAttribute(18, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, close));
                b.AddContent(19, "×");
                b.CloseElement();
            }
            b.CloseElement();
            b.OpenElement(20, "div");
            b.AddAttribute(21, "class", "k-window-content");
            b.AddContent(22, content);
            b.CloseElement();
            if (buttons != null)
            {
                b.OpenElement(23, "div");
                b.AddAttribute(24, "class", buttonsClass);
                b.AddContent(25, buttons);
                b.CloseElement();
            }
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class TelerikDialog : TelerikPopupBase
    {
        [Parameter] public EventCallback<bool> VisibleChanged { get; set; }
        [Parameter] public DialogButtonsLayout ButtonsLayout { get; set; }
        [Parameter] public bool ShowCloseButton { get; set; } = true;
        [Parameter] public RenderFragment DialogTitle { get; set; }
        [Parameter] public RenderFragment DialogContent { get; set; }
        [Parameter] public RenderFragment DialogButtons { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b) =>
            Frame(b, "k-dialog", DialogTitle, DialogContent, DialogButtons,
                "k-actions k-actions-" + ButtonsLayout.ToString().ToLowerInvariant(),
                ShowCloseButton ? async () => { Visible = false; await VisibleChanged.InvokeAsync(false); } : null);
    }

    public class TelerikWindow : TelerikPopupBase
    {
        [Parameter] public bool Draggable { get; set; }
        [Parameter] public RenderFragment WindowTitle { get; set; }
        [Parameter] public RenderFragment WindowContent { get; set; }

        /// <summary>
        /// Draggable is accepted and ignored, and Frame always draws the overlay and aria-modal, so
        /// this window is a fixed modal box. Telerik's window can be dragged by its title bar, and
        /// it is modal only when its Modal parameter is set.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder b) =>
            Frame(b, null, WindowTitle, WindowContent, null, null, null);
    }

    public class FileSelectFileInfo
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public long Size { get; set; }
        public string Extension { get; set; }
        /// <summary>The file's bytes, read from the browser into memory.</summary>
        public Stream Stream { get; set; }
    }

    public class FileSelectEventArgs : EventArgs
    {
        public List<FileSelectFileInfo> Files { get; set; } = new List<FileSelectFileInfo>();
    }

    /// <summary>A file input; hands each chosen file's bytes to OnSelect, and lists them with a remove button.</summary>
    public class TelerikFileSelect : ComponentBase
    {
        private const long MaxFileSize = 50L * 1024 * 1024;
        private const int MaxFiles = 100;

        [Parameter] public List<string> AllowedExtensions { get; set; }
        [Parameter] public bool Multiple { get; set; } = true;
        [Parameter] public string Class { get; set; }
        [Parameter] public EventCallback<FileSelectEventArgs> OnSelect { get; set; }
        [Parameter] public EventCallback<FileSelectEventArgs> OnRemove { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private readonly List<FileSelectFileInfo> files = new();

        private async Task Selected(InputFileChangeEventArgs e)
        {
            var chosen = new List<FileSelectFileInfo>();
            foreach (var file in Multiple ? e.GetMultipleFiles(MaxFiles) : new[] { e.File })
            {
                // This stub drops files over 50 MB without any notice. AllowedExtensions only
                // fills the input's accept list, which the browser's picker can be told to ignore.
                // Telerik's file select keeps such files in its list and marks them as invalid.
                if (file.Size > MaxFileSize) continue;
                var bytes = new MemoryStream();
                await using (var stream = file.OpenReadStream(MaxFileSize)) await stream.CopyToAsync(bytes);
                bytes.Position = 0;
                chosen.Add(new FileSelectFileInfo
                {
                    Id = Guid.NewGuid().ToString(), Name = file.Name, Size = file.Size,
                    Extension = Path.GetExtension(file.Name), Stream = bytes
                });
            }
            if (!Multiple) files.Clear();
            files.AddRange(chosen);
            if (chosen.Count > 0) await OnSelect.InvokeAsync(new FileSelectEventArgs { Files = chosen });
        }

        private Task Remove(FileSelectFileInfo file)
        {
            files.Remove(file);
            return OnRemove.InvokeAsync(new FileSelectEventArgs { Files = new List<FileSelectFileInfo> { file } });
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var input = new Dictionary<string, object> { ["class"] = "k-input" };
            if (Multiple) input["multiple"] = true;
            if (AllowedExtensions?.Count > 0)
                input["accept"] = string.Join(",", AllowedExtensions.Select(x => x.StartsWith('.') ? x : "." + x));
            foreach (var pair in AdditionalAttributes ?? new()) input[pair.Key] = pair.Value;

            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", Css.Join("k-upload", Class));
            b.OpenComponent<InputFile>(2);
            b.AddAttribute(3, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, Selected));
            b.AddAttribute(4, "AdditionalAttributes", input);
            b.CloseComponent();
            if (files.Count > 0)
            {
                b.OpenElement(5, "ul");
                b.AddAttribute(6, "class", "k-upload-files");
                foreach (var file in files)
                {
                    b.OpenElement(7, "li");
                    b.SetKey(file);
                    b.AddAttribute(8, "class", "k-file");
                    b.AddContent(9, $"{file.Name} ({file.Size:N0} bytes) ");
                    b.OpenElement(10, "button");
                    b.AddAttribute(11, "type", "button");
                    b.AddAttribute(12, "class", "k-upload-action");
                    b.AddAttribute(13, "aria-label", "Remove " + file.Name);
                    b.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Remove(file)));
                    b.AddContent(15, "×");
                    b.CloseElement();
                    b.CloseElement();
                }
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    /// <summary>How a panel bar level reads its items; the panel bar reads these parameters.</summary>
    public class PanelBarBinding : ComponentBase
    {
        [Parameter] public int? Level { get; set; }
        [Parameter] public string TextField { get; set; } = "Text";
        [Parameter] public string UrlField { get; set; } = "Url";
        [Parameter] public string IdField { get; set; } = "Id";
        [Parameter] public string ParentIdField { get; set; } = "ParentId";
        [Parameter] public string HasChildrenField { get; set; } = "HasChildren";
        [Parameter] public string ItemsField { get; set; } = "Items";
        [Parameter] public RenderFragment<object> ItemTemplate { get; set; }
        [Parameter] public RenderFragment<object> HeaderTemplate { get; set; }
        [Parameter] public RenderFragment<object> ContentTemplate { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) { }
    }

    /// <summary>
    /// A nested list of its Data: flat data (items with a ParentId) or nested data (items with Items).
    /// An item with a url is a link; an item with children or content expands and collapses
    /// (a collapsed item's children are rendered with the hidden attribute).
    /// </summary>
    public class TelerikPanelBar : ComponentBase
    {
        [Parameter] public IEnumerable<object> Data { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public IEnumerable<object> ExpandedItems { get; set; }
        [Parameter] public EventCallback<IEnumerable<object>> ExpandedItemsChanged { get; set; }
        [Parameter] public RenderFragment PanelBarBindings { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private List<PanelBarBinding> bindings = new();
        private List<object> all = new();
        private bool flat, attached;

        protected override void OnInitialized() => attached = true;

        public void Rebind()
        {
            if (attached) _ = InvokeAsync(StateHasChanged);
        }

        private PanelBarBinding For(int level) =>
            bindings.FirstOrDefault(x => x.Level == level) ?? bindings.FirstOrDefault(x => x.Level == null) ?? new PanelBarBinding();

        private List<object> Children(object item, int level)
        {
            if (flat)
            {
                var id = Reflect.Get(item, For(level).IdField);
                return id == null ? new List<object>() : all.Where(x => Conv.Same(Reflect.Get(x, For(level + 1).ParentIdField), id)).ToList();
            }
            return (Reflect.Get(item, For(level).ItemsField) as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
        }

        private bool IsExpanded(object item) => ExpandedItems?.Contains(item) == true;

        private Task Toggle(object item)
        {
            var list = (ExpandedItems ?? Enumerable.Empty<object>()).Where(x => x != null).ToList();
            if (!list.Remove(item)) list.Add(item);
            ExpandedItems = list;
            return ExpandedItemsChanged.InvokeAsync(list);
        }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            bindings = Declarations.Read<PanelBarBinding>(PanelBarBindings);
            all = Data?.Where(x => x != null).ToList() ?? new List<object>();
            flat = all.Any(x => Reflect.Has(x, For(0).ParentIdField));
            var roots = flat ? all.Where(x => Reflect.Get(x, For(0).ParentIdField) == null).ToList() : all;
            Group(b, roots, 0, Css.Join("k-panelbar", Class), AdditionalAttributes);
        }

        private void Group(RenderTreeBuilder b, List<object> items, int level, string cls, Dictionary<string, object> attributes)
        {
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", cls);
            b.AddMultipleAttributes(2, attributes);
            foreach (var item in items) Item(b, item, level);
            b.CloseElement();
        }

        private void Item(RenderTreeBuilder b, object item, int level)
        {
            var binding = For(level);
            var url = Reflect.Get(item, binding.UrlField) as string;
            var children = Children(item, level);
            var expands = children.Count > 0 || binding.ContentTemplate != null || Reflect.Get(item, binding.HasChildrenField) is true;
            var open = expands && IsExpanded(item);
            RenderFragment header = binding.ItemTemplate?.Invoke(item) ?? binding.HeaderTemplate?.Invoke(item)
                ?? (t => t.AddContent(0, Reflect.Get(item, binding.TextField)?.ToString()));

            b.OpenElement(10, "li");
            b.SetKey(item);
            b.AddAttribute(11, "class", Css.Join("k-panelbar-item", open ? "k-expanded" : null));
            if (!string.IsNullOrEmpty(url))
            {
                b.OpenElement(12, "a");
                b.AddAttribute(13, "class", "k-link");
                b.AddAttribute(14, "href", url);
            }
            else
            {
                b.OpenElement(15, "button");
                b.AddAttribute(16, "type", "button");
                b.AddAttribute(17, "class", "k-link");
                if (expands)
                {
                    b.AddAttribute(18, "aria-expanded", open ? "true" : "false");
                    b.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Toggle(item)));
                }
            }
            b.AddContent(20, header);
            b.CloseElement();
            if (open && binding.ContentTemplate != null)
            {
                b.OpenElement(21, "div");
                b.AddAttribute(22, "class", "k-panelbar-content");
                b.AddContent(23, binding.ContentTemplate, item);
                b.CloseElement();
            }
            // Child items stay in the page while collapsed, hidden, so their links are always there.
            if (children.Count > 0) Group(b, children, level + 1, "k-panelbar-group", open ? null : new Dictionary<string, object> { ["hidden"] = true });
            b.CloseElement();
        }
    }

    /// <summary>A tab declaration; the tab strip reads its parameters.</summary>
    public class TabStripTab : ComponentBase
    {
        /// <summary>
        /// Telerik's tab declares a Title parameter for a plain text header, but this stub does
        /// not. A Title given here is captured among the unmatched attributes, and the header stays
        /// empty unless HeaderTemplate is set.
        /// </summary>
        [Parameter] public RenderFragment HeaderTemplate { get; set; }
        [Parameter] public RenderFragment Content { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder) { }
    }

    /// <summary>Tab headers as buttons; the chosen tab's Content below.</summary>
    public class TelerikTabStrip : ComponentBase
    {
        [Parameter] public string Class { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        /// <summary>
        /// The chosen tab lives only in this field, and the strip takes no parameter to set or bind
        /// it. Telerik's tab strip lets a page choose the active tab and listen for changes to it.
        /// </summary>
        private int active;

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var tabs = Declarations.Read<TabStripTab>(ChildContent);
            active = Math.Clamp(active, 0, Math.Max(0, tabs.Count - 1));
            b.OpenElement(0, "div");
            b.AddAttribute(1, "class", Css.Join("k-tabstrip", Class));
            b.AddMultipleAttributes(2, AdditionalAttributes);
            b.OpenElement(3, "ul");
            b.AddAttribute(4, "class", "k-tabstrip-items");
            b.AddAttribute(5, "role", "tablist");
            for (var i = 0; i < tabs.Count; i++)
            {
                var index = i;
                var attributes = tabs[i].AdditionalAttributes ?? new Dictionary<string, object>();
                b.OpenElement(6, "li");
                b.AddAttribute(7, "class", Css.Join("k-item", attributes.GetValueOrDefault("class")?.ToString(), i == active ? "k-active" : null));
                b.AddAttribute(8, "role", "tab");
                b.AddAttribute(9, "aria-selected", i == active ? "true" : "false");
                b.OpenElement(10, "button");
                b.AddAttribute(11, "type", "button");
                b.AddAttribute(12, "class", "k-link");
                b.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => active = index));
                b.AddContent(14, tabs[i].HeaderTemplate);
                b.CloseElement();
                b.CloseElement();
            }
            b.CloseElement();
            if (tabs.Count > 0)
            {
                b.OpenElement(15, "div");
                b.SetKey(active);
                b.AddAttribute(16, "class", "k-tabstrip-content k-active");
                b.AddAttribute(17, "role", "tabpanel");
                b.AddContent(18, tabs[active].Content);
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    public class TelerikButton : ComponentBase
    {
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        [Parameter] public string ThemeColor { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "button");
            b.AddAttribute(1, "type", "button");
            b.AddAttribute(2, "class", Css.Join("k-button", ThemeColor == null ? null : "k-button-solid-" + ThemeColor, Class));
            b.AddMultipleAttributes(3, AdditionalAttributes);
            b.AddAttribute(4, "onclick", OnClick);
            b.AddContent(5, ChildContent);
            b.CloseElement();
        }
    }

    /// <summary>A menu of item buttons that opens from a summary arrow (a &lt;details&gt; element).</summary>
    public class TelerikSplitButton : ComponentBase
    {
        [Parameter] public string Class { get; set; }
        [Parameter] public RenderFragment SplitButtonItems { get; set; }
        /// <summary>Popup settings; taken and not shown.</summary>
        [Parameter] public RenderFragment SplitButtonSettings { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        /// <summary>
        /// Only the arrow and its menu are drawn. Telerik's split button also shows a main button
        /// with its own content and click handler, and this stub takes neither of them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "details");
            b.AddAttribute(1, "class", Css.Join("k-split-button", Class));
            b.AddMultipleAttributes(2, AdditionalAttributes);
            b.OpenElement(3, "summary");
            b.AddAttribute(4, "class", "k-button k-split-button-arrow");
            b.AddAttribute(5, "aria-label", "More actions");
            b.AddContent(6, "⋮");
            b.CloseElement();
            b.OpenElement(7, "ul");
            b.AddAttribute(8, "class", "k-menu-group k-popup");
            b.AddContent(9, SplitButtonItems);
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class SplitButtonItem : ComponentBase
    {
        [Parameter] public object Icon { get; set; }
        [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "li");
            b.AddAttribute(1, "class", "k-menu-item");
            b.OpenElement(2, "button");
            b.AddAttribute(3, "type", "button");
            b.AddAttribute(4, "class", "k-link k-menu-link");
            b.AddMultipleAttributes(5, AdditionalAttributes);
            b.AddAttribute(6, "onclick", OnClick);
            Icons.Render(b, 7, Icon);
            b.AddContent(9, ChildContent);
            b.CloseElement();
            b.CloseElement();
        }
    }

    public class SplitButtonPopupSettings : ComponentBase
    {
        [Parameter] public string Height { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
    }

    /// <summary>
    /// Tooltips for the elements TargetSelector names. Without script a page cannot attach to other
    /// elements, so this renders nothing: those elements' own title attributes give the browser's tooltip.
    /// </summary>
    public class TelerikTooltip : ComponentBase
    {
        [Parameter] public string TargetSelector { get; set; }
        [Parameter] public TooltipShowEvent ShowOn { get; set; }
        [Parameter] public TooltipPosition Position { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
    }
}

namespace Telerik.Blazor.Components.Common.Icon
{
    public class TelerikIcon : ComponentBase
    {
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        /// <summary>
        /// An empty span is always drawn, and an Icon value ends up among the captured attributes
        /// instead of choosing a glyph. Telerik's icon component draws the icon it is given.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", "k-icon");
            b.AddMultipleAttributes(2, AdditionalAttributes);
            b.CloseElement();
        }
    }
}
