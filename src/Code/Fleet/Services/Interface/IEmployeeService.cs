using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IEmployeeService : IService
    {
        Task<PaginatedResult<T>> GetById<T>(SearchEmployeeQuery searchEmployeeQuery);
        Task<PaginatedResult<T>> GetEmployeeByCompanyId<T>(BaseModel baseModel, string CompanyId);
        Task<PaginatedResult<T>> GetEmployeeByManagerId<T>(BaseModel baseModel, string AspNetUserId);
    }
}
