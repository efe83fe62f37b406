/*
 * Declares the employee calls of the fleet pages. They cover licence expiry lists, a plain one and
 * a ForDynamic one. They also cover employee search, lists by manager or company, and reading,
 * creating, updating and deleting one employee keyed by the user id string.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IEmployeeService : IService
    {
        Task<PaginatedResult<T>> LicenseExpiry<T>(EmployeeLicenseExpiryQueryModel employeeLicenseExpiryQuery);
        Task<PaginatedResult<T>> LicenseExpiryForDynamic<T>(GetEmployeeLicenseExpiryForDynamicQueryRequestModel employeeLicenseExpiryForDynamicQuery);
        Task<PaginatedResult<T>> GetById<T>(SearchEmployeeQuery searchEmployeeQuery);
        Task<PaginatedResult<T>> GetClientEmployeesByManagerId<T>(GetClientEmployeesQueryRequestModel getClientEmployeesQueryRequest);
        Task<IResult<T>> ById<T>(BaseModel baseModel, string AspnetUserId);
        Task<IResult<T>> Post<T>(EmployeeModel employeeModel);
        Task<IResult<T>> Put<T>(EmployeeModel employeeModel, string AspnetUserId);
        /// <summary>
        /// Delete takes an EmployeeModel, while DeleteById takes the GetEmployeeResponseModel read
        /// back from the API; both also take the user id.
        /// </summary>
        Task<IResult<T>> Delete<T>(EmployeeModel employeeModel, string AspnetUserId);
        Task<IResult<T>> DeleteById<T>(GetEmployeeResponseModel employeeModel, string AspnetUserId);

        Task<PaginatedResult<T>> GetEmployeeByCompanyId<T>(BaseModel baseModel, string CompanyId);

        Task<PaginatedResult<T>> GetEmployeeByManagerId<T>(BaseModel baseModel, string AspNetUserId);
    }
}
