using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IMetaDataService : IService
    {
        Task<PaginatedResult<T>> GetByMetadataName<T>(MetaDataBaseModel baseModel);
    }
}
