using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyVehicleService : IService
    {
        Task<PaginatedResult<T>> GetUnassigned<T>(BaseModel baseModel, string CompanyId, string AspnetUserId);
        Task<PaginatedResult<T>> GetUnassignedVehicle<T>(BaseModel baseModel, int CompanyId);
    }
}
