/*
 * The HTTP helper that services and pages call. Each method returns the API's envelope as
 * IResult<T>, except paged lists, which come back as PaginatedResult<T>; ApiServices is the
 * implementation.
 */
using Infrastructure.Wrapper;

namespace Infrastructure.Managers
{
    public interface IServices
    {
        Task<IResult<T>> GetResult<T>(string url, string pageName, string actionName, params object[] keys);
        Task<PaginatedResult<T>> GetPaginatedResult<T>(string url, string pageName, string actionName, object query = null);
        Task<IResult<T>> Post<T>(string url, object model);
        Task<IResult<T>> Put<T>(string url, object model, string id);
        Task<IResult<T>> Patch<T>(string url, object model, string id, string pageName = null, string actionName = null);
        Task<IResult<T>> Delete<T>(string url, string id);
    }
}
