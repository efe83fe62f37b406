/*
 * Wraps employee API calls over the injected IServices: license-expiry and search listings,
 * lookups and writes keyed by AspNet user id, and employee lists by company or manager. Query
 * models are passed whole as the filter object. The company and manager listings instead put their
 * id into the route path under ApiConstants.VehicleUsers.Base. Each method returns the IServices
 * task directly, so T is the response type the caller expects.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class EmployeeService : IEmployeeService
    {
        private readonly IServices _apiServices;

        public EmployeeService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> LicenseExpiry<T>(EmployeeLicenseExpiryQueryModel employeeLicenseExpiryQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Employee.LicenseExpiry, employeeLicenseExpiryQuery.PageName, employeeLicenseExpiryQuery.ActionName, employeeLicenseExpiryQuery);
        /// <summary>
        /// Shares the LicenseExpiry route with LicenseExpiry and differs only in the query model
        /// type, so both models must match what that route accepts.
        /// </summary>
        public Task<PaginatedResult<T>> LicenseExpiryForDynamic<T>(GetEmployeeLicenseExpiryForDynamicQueryRequestModel employeeLicenseExpiryForDynamicQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Employee.LicenseExpiry, employeeLicenseExpiryForDynamicQuery.PageName, employeeLicenseExpiryForDynamicQuery.ActionName, employeeLicenseExpiryForDynamicQuery);

        /// <summary>
        /// Despite the name, this is a paginated search on ApiConstants.Employee.Search, the same
        /// route GetClientEmployeesByManagerId uses, with the query model as the filter.
        /// </summary>
        public Task<PaginatedResult<T>> GetById<T>(SearchEmployeeQuery searchEmployeeQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Employee.Search, searchEmployeeQuery.PageName, searchEmployeeQuery.ActionName, searchEmployeeQuery);

        public Task<PaginatedResult<T>> GetClientEmployeesByManagerId<T>(GetClientEmployeesQueryRequestModel getClientEmployeesQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Employee.Search, getClientEmployeesQueryRequest.PageName, getClientEmployeesQueryRequest.ActionName, getClientEmployeesQueryRequest);

        public Task<IResult<T>> ById<T>(BaseModel baseModel, string AspnetUserId) => _apiServices.GetResult<T>(ApiConstants.Employee.Base, baseModel.PageName, baseModel.ActionName, AspnetUserId);

        public Task<IResult<T>> Post<T>(EmployeeModel employeeModel) => _apiServices.Post<T>(ApiConstants.Employee.Base, employeeModel);

        public Task<IResult<T>> Put<T>(EmployeeModel employeeModel, string AspnetUserId) => _apiServices.Put<T>(ApiConstants.Employee.Base, employeeModel, AspnetUserId);

        public Task<IResult<T>> Delete<T>(EmployeeModel employeeModel, string AspnetUserId) => _apiServices.Delete<T>(ApiConstants.Employee.Base, AspnetUserId);

        public Task<IResult<T>> DeleteById<T>(GetEmployeeResponseModel employeeModel, string AspnetUserId) => _apiServices.Delete<T>(ApiConstants.Employee.Base, AspnetUserId);

        /// <summary>
        /// The id is interpolated into the path, so CompanyId "7" gives VehicleUsers.Base +
        /// "/employee/7". A null id leaves the path ending in "/employee/".
        /// </summary>
        public Task<PaginatedResult<T>> GetEmployeeByCompanyId<T>(BaseModel baseModel, string CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/employee/{CompanyId}", baseModel.PageName, baseModel.ActionName);

        public Task<PaginatedResult<T>> GetEmployeeByManagerId<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/employeebymanager/{AspNetUserId}", baseModel.PageName, baseModel.ActionName);
    }
}
