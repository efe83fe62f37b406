using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ManagerService : IManagerService
    {
        private readonly IServices _apiServices;

        public ManagerService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetAllManagersByCompanyId<T>(BaseModel baseModel, string CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/manager/{CompanyId}", baseModel.PageName, baseModel.ActionName);
        public Task<PaginatedResult<T>> GetManagersByCompanyId<T>(BaseModel baseModel, string CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/manager/{CompanyId}", baseModel.PageName, baseModel.ActionName);
        public Task<PaginatedResult<T>> GetMyVehicles<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Base, baseModel.PageName, baseModel.ActionName, new { AspnetUserId = AspNetUserId });
    }
}
