// A stand-in for Telerik UI for Blazor, which no registry serves; it does the real work in plain HTML.
// This file: the editors (text box, text area, numeric, date pickers, check box, radio group,
// drop-down list, combo box, HTML editor, floating label), each a plain <input>/<select>/<textarea>
// that supports @bind-Value (Value, ValueChanged, ValueExpression) and tells the EditForm of changes.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Internal;

namespace Telerik.Blazor.Components
{
    /// <summary>What every editor here shares: the bound value, Enabled, Id, Class, extra attributes.</summary>
    public abstract class TelerikInputBase<TValue> : ComponentBase
    {
        [CascadingParameter] private EditContext CascadedEditContext { get; set; }

        [Parameter] public TValue Value { get; set; }
        [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
        [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public string Id { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        private FieldIdentifier? Field
        {
            get
            {
                if (ValueExpression == null) return null;
                try { return FieldIdentifier.Create(ValueExpression); }
                catch (ArgumentException) { return null; }
            }
        }

        /// <summary>Class plus the EditForm's valid/invalid/modified class for the bound field.</summary>
        protected string CssClass(string own)
        {
            var state = CascadedEditContext != null && Field is { } f ? CascadedEditContext.FieldCssClass(f) : null;
            return Css.Join(own, Class, state);
        }

        /// <summary>Sets the value, raises ValueChanged, tells the EditForm, then runs <see cref="OnValueSet"/>.</summary>
        protected async Task SetValueAsync(TValue value)
        {
            var changed = !EqualityComparer<TValue>.Default.Equals(value, Value);
            Value = value;
            if (changed)
            {
                await ValueChanged.InvokeAsync(value);
                if (CascadedEditContext != null && Field is { } f) CascadedEditContext.NotifyFieldChanged(f);
            }
            await OnValueSet(value, changed);
        }

        protected virtual Task OnValueSet(TValue value, bool changed) => Task.CompletedTask;

        protected void OpenInput(RenderTreeBuilder b, string element, string type, string ownClass)
        {
            b.OpenElement(0, element);
            if (type != null) b.AddAttribute(1, "type", type);
            b.AddAttribute(2, "id", Id);
            b.AddAttribute(3, "class", CssClass(ownClass));
            b.AddAttribute(4, "disabled", !Enabled);
            b.AddMultipleAttributes(5, AdditionalAttributes);
        }

        protected EventCallback<ChangeEventArgs> OnText(Func<string, Task> set) =>
            EventCallback.Factory.Create<ChangeEventArgs>(this, e => set(e.Value?.ToString()));
    }

    public class TelerikTextBox : TelerikInputBase<string>
    {
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public int? MaxLength { get; set; }
        [Parameter] public int? TabIndex { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public EventCallback OnBlur { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenInput(b, "input", "text", "k-textbox k-input");
            b.AddAttribute(10, "value", Value);
            b.AddAttribute(11, "placeholder", Placeholder);
            if (MaxLength > 0) b.AddAttribute(12, "maxlength", MaxLength.Value);
            if (TabIndex.HasValue) b.AddAttribute(13, "tabindex", TabIndex.Value);
            if (Width != null) b.AddAttribute(14, "style", $"width:{Width}");
            b.AddAttribute(15, "oninput", OnText(SetValueAsync));
            b.AddAttribute(16, "onchange", OnText(SetValueAsync));
            if (OnBlur.HasDelegate) b.AddAttribute(17, "onblur", EventCallback.Factory.Create<FocusEventArgs>(this, () => OnBlur.InvokeAsync()));
            b.CloseElement();
        }
    }

    public class TelerikTextArea : TelerikInputBase<string>
    {
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// AutoSize only adds the k-textarea-autosize class and no script resizes the box, unlike
        /// Telerik, whose auto-size text area grows with its content.
        /// </summary>
        [Parameter] public bool AutoSize { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenInput(b, "textarea", null, Css.Join("k-textarea k-input", AutoSize ? "k-textarea-autosize" : null));
            b.AddAttribute(10, "value", Value);
            b.AddAttribute(11, "placeholder", Placeholder);
            b.AddAttribute(12, "oninput", OnText(SetValueAsync));
            b.AddAttribute(13, "onchange", OnText(SetValueAsync));
            b.CloseElement();
        }
    }

    public class TelerikNumericTextBox<T> : TelerikInputBase<T>
    {
        [Parameter] public T Min { get; set; }
        [Parameter] public T Max { get; set; }
        [Parameter] public int? Decimals { get; set; }
        [Parameter] public string Placeholder { get; set; }
        [Parameter] public string Width { get; set; }
        [Parameter] public string Label { get; set; }

        private static readonly Type Underlying = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        private bool hasMin, hasMax;

        public override Task SetParametersAsync(ParameterView parameters)
        {
            hasMin = parameters.TryGetValue<object>(nameof(Min), out var min) && min != null;
            hasMax = parameters.TryGetValue<object>(nameof(Max), out var max) && max != null;
            return base.SetParametersAsync(parameters);
        }
        private static bool Whole => Underlying == typeof(int) || Underlying == typeof(long) || Underlying == typeof(short);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            if (Label != null)
            {
                b.OpenElement(20, "label");
                b.AddAttribute(21, "class", "k-label");
                b.AddAttribute(22, "for", Id);
                b.AddContent(23, Label);
                b.CloseElement();
            }
            OpenInput(b, "input", "number", "k-numerictextbox k-input");
            b.AddAttribute(10, "value", Conv.Text(Value));
            b.AddAttribute(11, "placeholder", Placeholder);
            b.AddAttribute(12, "step", Whole ? "1" : Decimals is > 0 ? Math.Pow(10, -Decimals.Value).ToString(CultureInfo.InvariantCulture) : "any");
            if (hasMin) b.AddAttribute(13, "min", Conv.Text(Min));
            if (hasMax) b.AddAttribute(14, "max", Conv.Text(Max));
            if (Width != null) b.AddAttribute(15, "style", $"width:{Width}");
            b.AddAttribute(16, "onchange", OnText(Parse));
            b.CloseElement();
        }

        private Task Parse(string text)
        {
            object value = null;
            if (decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
            {
                if (Decimals.HasValue) number = Math.Round(number, Decimals.Value);
                if (hasMin && number < Convert.ToDecimal(Min, CultureInfo.InvariantCulture)) number = Convert.ToDecimal(Min, CultureInfo.InvariantCulture);
                if (hasMax && number > Convert.ToDecimal(Max, CultureInfo.InvariantCulture)) number = Convert.ToDecimal(Max, CultureInfo.InvariantCulture);
                value = Conv.To(Whole ? Math.Round(number) : number, typeof(T));
            }
            else if (!string.IsNullOrWhiteSpace(text))
            {
                return Task.CompletedTask; // not a number: keep the value it had
            }
            return SetValueAsync(value is T t ? t : default);
        }
    }

    public class TelerikDatePicker<T> : TelerikInputBase<T>
    {
        [Parameter] public DateTime Min { get; set; } = new DateTime(1900, 1, 1);
        [Parameter] public DateTime Max { get; set; } = new DateTime(2099, 12, 31);
        /// <summary>
        /// Format is only put in the title attribute and the shown text is the browser's own date
        /// format, unlike Telerik, which displays and parses the date with this format string.
        /// </summary>
        [Parameter] public string Format { get; set; }
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// Disabled dates still show as selectable in the native picker; the stub only refuses them
        /// when the change arrives, unlike Telerik, which greys them out in its calendar popup.
        /// </summary>
        [Parameter] public List<DateTime> DisabledDates { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenInput(b, "input", "date", "k-datepicker k-input");
            b.AddAttribute(10, "value", Value is DateTime d ? d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : null);
            b.AddAttribute(11, "min", Min.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            b.AddAttribute(12, "max", Max.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            b.AddAttribute(13, "placeholder", Placeholder);
            b.AddAttribute(14, "title", Format);
            b.AddAttribute(15, "onchange", OnText(Parse));
            b.CloseElement();
        }

        private Task Parse(string text)
        {
            if (string.IsNullOrEmpty(text)) return SetValueAsync(default);
            if (!DateTime.TryParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                || date < Min.Date || date > Max.Date || DisabledDates?.Any(x => x.Date == date) == true)
            {
                StateHasChanged(); // refused: show the old value again
                return Task.CompletedTask;
            }
            return SetValueAsync((T)(object)date);
        }
    }

    public class TelerikDateTimePicker<T> : TelerikInputBase<T>
    {
        [Parameter] public DateTime Max { get; set; } = new DateTime(2099, 12, 31, 23, 59, 0);
        /// <summary>
        /// Format is only set as a title here and the browser's datetime-local field shows its own
        /// format, unlike Telerik, which formats the shown date and time with it.
        /// </summary>
        [Parameter] public string Format { get; set; }
        [Parameter] public string Width { get; set; }

        private const string Html = "yyyy-MM-ddTHH:mm";

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenInput(b, "input", "datetime-local", "k-datetimepicker k-input");
            b.AddAttribute(10, "value", Value is DateTime d ? d.ToString(Html, CultureInfo.InvariantCulture) : null);
            b.AddAttribute(11, "max", Max.ToString(Html, CultureInfo.InvariantCulture));
            b.AddAttribute(12, "title", Format);
            if (Width != null) b.AddAttribute(13, "style", $"width:{Width}");
            b.AddAttribute(14, "onchange", OnText(text =>
            {
                if (string.IsNullOrEmpty(text)) return SetValueAsync(default);
                if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var when) || when > Max)
                {
                    StateHasChanged();
                    return Task.CompletedTask;
                }
                return SetValueAsync((T)(object)when);
            }));
            b.CloseElement();
        }
    }

    public class TelerikCheckBox<TValue> : TelerikInputBase<TValue>
    {
        [Parameter] public EventCallback<object> OnChange { get; set; }

        protected override Task OnValueSet(TValue value, bool changed) => OnChange.InvokeAsync(value);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenInput(b, "input", "checkbox", "k-checkbox");
            b.AddAttribute(10, "checked", Value is true);
            b.AddAttribute(11, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                SetValueAsync(Conv.To<TValue>(e.Value is bool on ? on : string.Equals(e.Value?.ToString(), "true", StringComparison.OrdinalIgnoreCase) || e.Value?.ToString() == "on"))));
            b.CloseElement();
        }
    }

    /// <summary>Reads an item's text and value through TextField/ValueField (or the item itself).</summary>
    internal sealed class ListFields<TItem, TValue>
    {
        private readonly string text, value;

        public ListFields(string textField, string valueField)
        {
            text = textField ?? "Text";
            value = valueField ?? "Value";
        }

        public object ValueOf(TItem item) => Reflect.Has(item, value) ? Reflect.Get(item, value) : item;
        public string TextOf(TItem item) => Conv.Text(Reflect.Has(item, text) ? Reflect.Get(item, text) : item);
        public string Key(TItem item) => Conv.Text(ValueOf(item));

        public TValue FromKey(IEnumerable<TItem> data, string key)
        {
            foreach (var item in data ?? Enumerable.Empty<TItem>())
                if (Key(item) == key)
                    return ValueOf(item) is TValue v ? v : Conv.To<TValue>(ValueOf(item));
            return default;
        }
    }

    public class TelerikRadioGroup<TItem, TValue> : TelerikInputBase<TValue>
    {
        [Parameter] public IEnumerable<TItem> Data { get; set; }
        [Parameter] public string TextField { get; set; }
        [Parameter] public string ValueField { get; set; }
        [Parameter] public RadioGroupLabelPosition LabelPosition { get; set; }
        [Parameter] public RadioGroupLayout Layout { get; set; }
        [Parameter] public bool ReadOnly { get; set; }
        [Parameter] public EventCallback<object> OnChange { get; set; }

        private readonly string name = "radio-" + Guid.NewGuid().ToString("N");

        protected override Task OnValueSet(TValue value, bool changed) => OnChange.InvokeAsync(value);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var fields = new ListFields<TItem, TValue>(TextField, ValueField);
            b.OpenElement(0, "ul");
            b.AddAttribute(1, "class", CssClass(Layout == RadioGroupLayout.Horizontal ? "k-radio-list k-list-horizontal" : "k-radio-list k-list-vertical"));
            b.AddMultipleAttributes(2, AdditionalAttributes);
            var index = 0;
            foreach (var item in Data ?? Enumerable.Empty<TItem>())
            {
                var key = fields.Key(item);
                var inputId = $"{name}-{index++}";
                b.OpenElement(3, "li");
                b.AddAttribute(4, "class", "k-radio-list-item");
                if (LabelPosition == RadioGroupLabelPosition.Before) Label(b, inputId, fields.TextOf(item));
                b.OpenElement(10, "input");
                b.AddAttribute(11, "type", "radio");
                b.AddAttribute(12, "class", "k-radio");
                b.AddAttribute(13, "id", inputId);
                b.AddAttribute(14, "name", name);
                b.AddAttribute(15, "value", key);
                b.AddAttribute(16, "checked", Value != null && Conv.Same(Conv.Text(Value), key));
                b.AddAttribute(17, "disabled", !Enabled || ReadOnly);
                b.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => SetValueAsync(fields.FromKey(Data, key))));
                b.CloseElement();
                if (LabelPosition != RadioGroupLabelPosition.Before) Label(b, inputId, fields.TextOf(item));
                b.CloseElement();
            }
            b.CloseElement();
        }

        private static void Label(RenderTreeBuilder b, string inputId, string text)
        {
            b.OpenElement(5, "label");
            b.AddAttribute(6, "class", "k-radio-label");
            b.AddAttribute(7, "for", inputId);
            b.AddContent(8, text);
            b.CloseElement();
        }
    }

    public class TelerikDropDownList<TItem, TValue> : TelerikInputBase<TValue>
    {
        [Parameter] public IEnumerable<TItem> Data { get; set; }
        [Parameter] public string TextField { get; set; }
        [Parameter] public string ValueField { get; set; }
        [Parameter] public string DefaultText { get; set; }
        [Parameter] public string Placeholder { get; set; }
        /// <summary>
        /// Filterable is taken and ignored, unlike Telerik, where it shows a filter box in the
        /// popup to narrow the listed items.
        /// </summary>
        [Parameter] public bool Filterable { get; set; }
        [Parameter] public EventCallback<object> OnChange { get; set; }
        /// <summary>Popup settings; there is no popup here, so they are taken and not shown.</summary>
        [Parameter] public RenderFragment DropDownListSettings { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override Task OnValueSet(TValue value, bool changed) => OnChange.InvokeAsync(value);

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            var fields = new ListFields<TItem, TValue>(TextField, ValueField);
            var current = Value == null ? null : Conv.Text(Value);
            OpenInput(b, "select", null, "k-dropdownlist k-picker");
            b.AddAttribute(9, "value", current ?? "");
            b.AddAttribute(10, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e =>
                SetValueAsync(fields.FromKey(Data, e.Value?.ToString()))));
            var prompt = DefaultText ?? Placeholder;
            var selectedFound = false;
            foreach (var item in Data ?? Enumerable.Empty<TItem>())
                selectedFound |= current != null && fields.Key(item) == current;
            if (prompt != null || !selectedFound)
            {
                b.OpenElement(11, "option");
                b.AddAttribute(12, "value", "");
                b.AddAttribute(13, "selected", !selectedFound);
                b.AddContent(14, prompt);
                b.CloseElement();
            }
            foreach (var item in Data ?? Enumerable.Empty<TItem>())
            {
                var key = fields.Key(item);
                b.OpenElement(15, "option");
                b.AddAttribute(16, "value", key);
                b.AddAttribute(17, "selected", selectedFound && key == current);
                b.AddContent(18, fields.TextOf(item));
                b.CloseElement();
            }
            b.CloseElement();
        }
    }

    /// <summary>
    /// The combo box is the plain select of the drop-down list, so the user can neither type into
    /// it nor enter a custom value, unlike Telerik, whose combo box has an editable text input.
    /// </summary>
    public class TelerikComboBox<TItem, TValue> : TelerikDropDownList<TItem, TValue>
    {
    }

    /// <summary>Popup settings for a drop-down; nothing pops up here, so they are only taken.</summary>
    public class DropDownListPopupSettings : ComponentBase
    {
        [Parameter] public string MinHeight { get; set; }
        [Parameter] public string MaxHeight { get; set; }
        [Parameter] public string Height { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }
    }

    /// <summary>The HTML editor, as a plain textarea holding the HTML.</summary>
    public class TelerikEditor : TelerikInputBase<string>
    {
        /// <summary>
        /// Tools is taken and never used and no toolbar is rendered, unlike Telerik, whose editor
        /// draws these tools in a toolbar over a rich-text editing area.
        /// </summary>
        [Parameter] public List<string> Tools { get; set; }
        [Parameter] public string Height { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            OpenInput(b, "textarea", null, "k-editor");
            b.AddAttribute(10, "value", Value);
            if (Height != null) b.AddAttribute(11, "style", $"height:{Height}");
            b.AddAttribute(12, "oninput", OnText(SetValueAsync));
            b.AddAttribute(13, "onchange", OnText(SetValueAsync));
            b.CloseElement();
        }
    }

    public class TelerikFloatingLabel : ComponentBase
    {
        [Parameter] public string Text { get; set; }
        [Parameter] public string Class { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> AdditionalAttributes { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder b)
        {
            b.OpenElement(0, "span");
            b.AddAttribute(1, "class", Css.Join("k-floating-label-container", Class));
            b.AddMultipleAttributes(2, AdditionalAttributes);
            b.AddContent(3, ChildContent);
            b.OpenElement(4, "label");
            b.AddAttribute(5, "class", "k-floating-label");
            b.AddContent(6, Text);
            b.CloseElement();
            b.CloseElement();
        }
    }
}

namespace Telerik.Blazor.Components.Editor
{
    public static class EditorToolSets
    {
        public static List<string> All => new List<string>
        {
            "Bold", "Italic", "Underline", "Strikethrough", "AlignLeft", "AlignCenter", "AlignRight", "AlignJustify",
            "BulletedList", "NumberedList", "Indent", "Outdent", "CreateLink", "Unlink", "InsertImage", "InsertTable",
            "FontFamily", "FontSize", "Format", "ViewHtml"
        };
    }
}
