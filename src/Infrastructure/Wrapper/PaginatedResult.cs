/*
 * A Result holding one page's list of items, plus page number, page count, total count and page
 * size.
 */
namespace Infrastructure.Wrapper
{
    public class PaginatedResult<T> : Result<List<T>>
    {
        public int CurrentPage { get; set; }
        public int TotalPages { get; set; }
        public int TotalCount { get; set; }
        public int PageSize { get; set; }
    }
}
