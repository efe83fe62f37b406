/*
 * Declares a product owner list with explicit page number and size.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IProductOwnerService : IService
    {
        Task<PaginatedResult<T>> Get<T>(BaseModel baseModel, int PageNumber, int PageSize);
    }
}
