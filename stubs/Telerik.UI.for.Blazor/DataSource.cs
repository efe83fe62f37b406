// A stand-in for Telerik UI for Blazor, which no registry serves; it does the real work in plain HTML.
// This file: the data-source request/result types and ToDataSourceResult, which really filters, sorts and pages.
using System.Collections;
using System.ComponentModel;
using Telerik.Blazor.Internal;

namespace Telerik.DataSource
{
    public interface IFilterDescriptor
    {
    }

    /// <summary>
    /// This stub has only three operators, while the Telerik enum also offers comparisons such as
    /// IsNotEqualTo, IsLessThan and StartsWith. A filter needing any of those cannot be written
    /// against this stub.
    /// </summary>
    public enum FilterOperator
    {
        IsEqualTo,
        Contains,
        IsNotNull
    }

    public enum FilterCompositionLogicalOperator
    {
        And,
        Or
    }

    public class FilterDescriptor : IFilterDescriptor
    {
        public string Member { get; set; }
        public Type MemberType { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
    }

    public class CompositeFilterDescriptor : IFilterDescriptor
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public List<IFilterDescriptor> FilterDescriptors { get; set; } = new List<IFilterDescriptor>();
    }

    public class SortDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Unlike Telerik's DataSourceRequest, this request has no Groups or Aggregates.
    /// ToDataSourceResult here therefore only filters, sorts and pages, and never groups or
    /// aggregates.
    /// </summary>
    public class DataSourceRequest
    {
        public int Page { get; set; } = 1;
        public int PageSize { get; set; }
        public List<IFilterDescriptor> Filters { get; set; } = new List<IFilterDescriptor>();
        public List<SortDescriptor> Sorts { get; set; } = new List<SortDescriptor>();
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }
        public int Total { get; set; }
    }
}

namespace Telerik.DataSource.Extensions
{
    public static class DataSourceExtensions
    {
        /// <summary>Filters, sorts and pages <paramref name="source"/> as the request asks.</summary>
        public static DataSourceResult ToDataSourceResult(this IEnumerable source, DataSourceRequest request)
        {
            request ??= new DataSourceRequest();
            IEnumerable<object> items = (source ?? Array.Empty<object>()).Cast<object>();
            foreach (var filter in request.Filters ?? new List<IFilterDescriptor>())
            {
                var f = filter;
                items = items.Where(i => Matches(f, i));
            }
            IOrderedEnumerable<object> ordered = null;
            foreach (var sort in request.Sorts ?? new List<SortDescriptor>())
            {
                var s = sort;
                Func<object, object> key = i => Reflect.Get(i, s.Member);
                var desc = s.SortDirection == ListSortDirection.Descending;
                ordered = ordered == null
                    ? (desc ? items.OrderByDescending(key, Conv.Comparer) : items.OrderBy(key, Conv.Comparer))
                    : (desc ? ordered.ThenByDescending(key, Conv.Comparer) : ordered.ThenBy(key, Conv.Comparer));
            }
            var list = (ordered ?? items).ToList();
            var total = list.Count;
            if (request.PageSize > 0)
            {
                var page = Math.Max(1, request.Page);
                list = list.Skip((page - 1) * request.PageSize).Take(request.PageSize).ToList();
            }
            // Hand the page back as a list of the source's own element type, so callers may cast it.
            var elementType = source?.GetType().GetInterfaces().Append(source.GetType())
                .FirstOrDefault(t => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(IEnumerable<>))
                ?.GetGenericArguments()[0] ?? typeof(object);
            var data = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (var item in list) data.Add(item);
            return new DataSourceResult { Data = data, Total = total };
        }

        private static bool Matches(IFilterDescriptor filter, object item)
        {
            if (filter is CompositeFilterDescriptor composite)
            {
                var parts = composite.FilterDescriptors ?? new List<IFilterDescriptor>();
                return parts.Count == 0 || (composite.LogicalOperator == FilterCompositionLogicalOperator.And
                    ? parts.All(f => Matches(f, item))
                    : parts.Any(f => Matches(f, item)));
            }
            if (filter is not FilterDescriptor single) return true;
            var actual = Reflect.Get(item, single.Member);
            switch (single.Operator)
            {
                case FilterOperator.IsNotNull:
                    return actual != null;
                case FilterOperator.Contains:
                    return actual != null && single.Value != null &&
                           Conv.Text(actual).Contains(Conv.Text(single.Value), StringComparison.OrdinalIgnoreCase);
                default:
                    return Conv.Same(actual, single.Value);
            }
        }
    }
}
