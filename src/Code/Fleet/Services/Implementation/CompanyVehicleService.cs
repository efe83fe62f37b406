using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyVehicleService : ICompanyVehicleService
    {
        private readonly IServices _apiServices;

        public CompanyVehicleService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetUnassigned<T>(BaseModel baseModel, string CompanyId, string AspnetUserId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.CompanyVehicle.Unassigned}/{CompanyId}", baseModel.PageName, baseModel.ActionName, new { AspnetUserId });
        public Task<PaginatedResult<T>> GetUnassignedVehicle<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.CompanyVehicle.Unassigned}/{CompanyId}", baseModel.PageName, baseModel.ActionName);
    }
}
