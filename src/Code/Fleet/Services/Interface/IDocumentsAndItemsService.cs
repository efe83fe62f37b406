/*
 * Declares one paginated lookup by documents name, driven only by BaseModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IDocumentsAndItemsService : IService
    {
        Task<PaginatedResult<T>> GetByDocumentsName<T>(BaseModel baseModel);
    }
}
