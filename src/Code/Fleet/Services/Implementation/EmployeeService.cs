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
        public Task<PaginatedResult<T>> LicenseExpiryForDynamic<T>(GetEmployeeLicenseExpiryForDynamicQueryRequestModel employeeLicenseExpiryForDynamicQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Employee.LicenseExpiry, employeeLicenseExpiryForDynamicQuery.PageName, employeeLicenseExpiryForDynamicQuery.ActionName, employeeLicenseExpiryForDynamicQuery);
        public Task<IResult<T>> ById<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetResult<T>(ApiConstants.Employee.ById, baseModel.PageName, baseModel.ActionName, AspNetUserId);
    }
}
