using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IEmployeeService : IService
    {
        Task<PaginatedResult<T>> LicenseExpiry<T>(EmployeeLicenseExpiryQueryModel employeeLicenseExpiryQuery);
        Task<PaginatedResult<T>> LicenseExpiryForDynamic<T>(GetEmployeeLicenseExpiryForDynamicQueryRequestModel employeeLicenseExpiryForDynamicQuery);
        Task<IResult<T>> ById<T>(BaseModel baseModel, string AspNetUserId);
    }
}
