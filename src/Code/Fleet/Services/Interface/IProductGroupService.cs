/*
 * Declares a paginated product group list driven only by BaseModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IProductGroupService : IService
    {
        Task<PaginatedResult<T>> Get<T>(BaseModel baseModel);
    }
}
