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

        public Task<PaginatedResult<T>> GetById<T>(SearchEmployeeQuery searchEmployeeQuery)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/employeebymanager/{searchEmployeeQuery.managerAspnetUserId}", searchEmployeeQuery.PageName, searchEmployeeQuery.ActionName, new { searchEmployeeQuery.PageNumber, searchEmployeeQuery.PageSize });
        public Task<PaginatedResult<T>> GetEmployeeByCompanyId<T>(BaseModel baseModel, string CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/employee/{CompanyId}", baseModel.PageName, baseModel.ActionName);
        public Task<PaginatedResult<T>> GetEmployeeByManagerId<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/employeebymanager/{AspNetUserId}", baseModel.PageName, baseModel.ActionName);
    }
}
