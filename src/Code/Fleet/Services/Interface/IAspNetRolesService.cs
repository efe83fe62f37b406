/*
 * Paged role lookup; appName defaults to null when the caller omits it.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IAspNetRolesService : IService
    {
        Task<PaginatedResult<T>> GetByAppName<T>(BaseModel baseModel, string appName = null);
    }
}
