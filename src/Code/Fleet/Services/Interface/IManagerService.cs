using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IManagerService : IService
    {
        Task<PaginatedResult<T>> GetAllManagersByCompanyId<T>(BaseModel baseModel, string CompanyId);
        Task<PaginatedResult<T>> GetManagersByCompanyId<T>(BaseModel baseModel, string CompanyId);
        Task<PaginatedResult<T>> GetMyVehicles<T>(BaseModel baseModel, string AspNetUserId);
    }
}
