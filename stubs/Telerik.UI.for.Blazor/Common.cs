// A stand-in for Telerik UI for Blazor, which no registry serves; it does the real work in plain HTML.
// This file: the option enums, the icon types, and the small helpers the components share.
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.RenderTree;

namespace Telerik.Blazor
{
    /// <summary>
    /// Only Hover is defined in this stub, whereas Telerik's TooltipShowEvent also has Click.
    /// </summary>
    public enum TooltipShowEvent { Hover }
    public enum TooltipPosition { Top, Bottom, Left, Right }
    public enum RadioGroupLayout { Horizontal, Vertical }
    public enum RadioGroupLabelPosition { After, Before, Right }
    public enum NotificationHorizontalPosition { Left, Center, Right }
    public enum NotificationVerticalPosition { Top, Middle, Bottom }
    public enum DialogButtonsLayout { End, Stretched }
    public enum GridFilterMode { None, FilterRow, FilterMenu }
    public enum GridSelectionMode { None, Single, Multiple }

    // The dialogs a TelerikRootComponent cascades; the project only receives it.
    public class DialogFactory { }
}

namespace Telerik.SvgIcons
{
    public interface ISvgIcon
    {
        string Name { get; }
    }

    /// <summary>
    /// This stub defines only FileExcel, whereas Telerik's SvgIcon class has a member for every
    /// icon in its set.
    /// </summary>
    public static class SvgIcon
    {
        private sealed class Named : ISvgIcon
        {
            public Named(string name) => Name = name;
            public string Name { get; }
        }

        public static ISvgIcon FileExcel { get; } = new Named("file-excel");
    }
}

namespace Telerik.FontIcons
{
    /// <summary>Font icons; the project names them by number only, so the values are open.</summary>
    public enum FontIcon
    {
    }
}

namespace Telerik.Blazor.Internal
{
    /// <summary>Reads (dotted) property paths by reflection.</summary>
    internal static class Reflect
    {
        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> Cache = new();

        public static PropertyInfo Prop(Type type, string name) =>
            string.IsNullOrEmpty(name) ? null : Cache.GetOrAdd((type, name), k => k.Item1.GetProperty(k.Item2,
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase));

        public static Type PathType(Type type, string path)
        {
            foreach (var part in (path ?? "").Split('.'))
                type = type == null ? null : Prop(type, part)?.PropertyType;
            return type;
        }

        public static bool Has(object item, string name) => item != null && Prop(item.GetType(), name) != null;

        public static object Get(object item, string path)
        {
            if (item == null || string.IsNullOrEmpty(path)) return null;
            foreach (var part in path.Split('.'))
            {
                if (item == null) return null;
                var prop = Prop(item.GetType(), part);
                if (prop == null) return null;
                item = prop.GetValue(item);
            }
            return item;
        }
    }

    /// <summary>Value conversions shared by the inputs, the drop-downs and the filters.</summary>
    internal static class Conv
    {
        public static readonly IComparer<object> Comparer = Comparer<object>.Create(Compare);

        public static string Text(object value) => value switch
        {
            null => string.Empty,
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()
        };

        public static bool Same(object a, object b)
        {
            if (a == null || b == null) return a == null && b == null;
            if (a.Equals(b)) return true;
            return string.Equals(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }

        public static int Compare(object a, object b)
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is IComparable c && a.GetType() == b.GetType()) return c.CompareTo(b);
            return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Converts <paramref name="value"/> to <paramref name="type"/>; null when it cannot.</summary>
        public static object To(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || (value is string s0 && s0.Length == 0 && target != typeof(string)))
                return null;
            if (target.IsInstanceOfType(value)) return value;
            try
            {
                if (target.IsEnum) return value is string es ? Enum.Parse(target, es, true) : Enum.ToObject(target, value);
                if (target == typeof(Guid)) return Guid.Parse(Text(value));
                if (target == typeof(DateTime) && value is string ds)
                    return DateTime.Parse(ds, CultureInfo.InvariantCulture);
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException or InvalidCastException or OverflowException or ArgumentException)
            {
                return null;
            }
        }

        public static T To<T>(object value) => To(value, typeof(T)) is T t ? t : default;
    }

    /// <summary>Icon values (a css class string, a font icon or an svg icon) as a css class.</summary>
    internal static class Icons
    {
        public static string Css(object icon) => icon switch
        {
            null => null,
            string s => s,
            Telerik.SvgIcons.ISvgIcon svg => "k-icon k-svg-icon k-svg-i-" + svg.Name,
            Enum e => "k-icon k-font-icon k-i-" + Kebab(e.ToString()),
            _ => icon.ToString()
        };

        private static string Kebab(string name) =>
            string.Concat(name.Select((c, i) => char.IsUpper(c) && i > 0 ? "-" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));

        /// <summary>
        /// An SVG icon comes out here as an empty span that carries only its CSS classes, with no
        /// drawing inside, whereas Telerik renders the icon's SVG markup.
        /// </summary>
        public static void Render(RenderTreeBuilder b, int seq, object icon)
        {
            if (icon == null) return;
            b.OpenElement(seq, "span");
            b.AddAttribute(seq + 1, "class", Css(icon));
            b.CloseElement();
        }
    }

    /// <summary>
    /// Reads the child declarations (grid columns, tabs, panel bar bindings, export settings) out of a
    /// render fragment in their written order, as parameter dictionaries, without rendering them.
    /// </summary>
    internal static class Declarations
    {
        public static List<T> Read<T>(RenderFragment fragment) where T : IComponent, new()
        {
            var found = new List<T>();
            if (fragment == null) return found;
            using var builder = new RenderTreeBuilder();
            fragment(builder);
            var frames = builder.GetFrames();
            for (var i = 0; i < frames.Count; i++)
            {
                ref var frame = ref frames.Array[i];
                if (frame.FrameType != RenderTreeFrameType.Component || !typeof(T).IsAssignableFrom(frame.ComponentType))
                    continue;
                var values = new Dictionary<string, object>();
                for (var j = i + 1; j < i + frame.ComponentSubtreeLength && frames.Array[j].FrameType == RenderTreeFrameType.Attribute; j++)
                    values[frames.Array[j].AttributeName] = frames.Array[j].AttributeValue;
                var declared = (T)Activator.CreateInstance(frame.ComponentType);
                ParameterView.FromDictionary(values).SetParameterProperties(declared);
                found.Add(declared);
            }
            return found;
        }
    }

    /// <summary>Css classes joined, empty parts left out.</summary>
    internal static class Css
    {
        public static string Join(params string[] parts) =>
            string.Join(" ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim()));
    }
}
