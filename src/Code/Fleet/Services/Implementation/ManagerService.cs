/*
 * Handles fleet manager calls over the injected IServices: action board counts, manager lists per
 * company, lookups and writes keyed by AspNet user id, and the manager's own vehicles. Company
 * listings put the company id into the route path. The two listings under
 * ApiConstants.Manager.Company differ only in whether paging values are sent.
 */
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

        public Task<IResult<T>> GetActionBoardCount<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetResult<T>(ApiConstants.Manager.ActionBoardCount, baseModel.PageName, baseModel.ActionName, AspNetUserId);

        /// <summary>
        /// PageNumber and PageSize travel in the filter object while CompanyId goes in the path.
        /// For example, company "3", page 2 and size 20 give Manager.Company + "/3" with filter {
        /// PageNumber = 2, PageSize = 20 }.
        /// </summary>
        public Task<PaginatedResult<T>> GetByCompanyId<T>(BaseModel baseModel, string CompanyId, int PageNumber, int PageSize)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.Manager.Company}/{CompanyId}", baseModel.PageName, baseModel.ActionName, new { PageNumber, PageSize });

        public Task<PaginatedResult<T>> GetAllManagersByCompanyId<T>(BaseModel baseModel, string CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.Manager.Company}/{CompanyId}", baseModel.PageName, baseModel.ActionName);

        public Task<IResult<T>> GetById<T>(BaseModel baseModel, string AspnetUserId) => _apiServices.GetResult<T>(ApiConstants.Manager.Base, baseModel.PageName, baseModel.ActionName, AspnetUserId);

        /// <summary>
        /// Uses the same route and arguments as GetById, so both calls request the same record.
        /// </summary>
        public Task<IResult<T>> ById<T>(BaseModel baseModel, string AspnetUserId) => _apiServices.GetResult<T>(ApiConstants.Manager.Base, baseModel.PageName, baseModel.ActionName, AspnetUserId);

        public Task<IResult<T>> Post<T>(FleetManagerModel fleetManager) => _apiServices.Post<T>(ApiConstants.Manager.Base, fleetManager);

        public Task<IResult<T>> Put<T>(FleetManagerModel fleetManager, string AspnetUserId) => _apiServices.Put<T>(ApiConstants.Manager.Base, fleetManager, AspnetUserId);

        /// <summary>
        /// Uses the same route and key as Put but sends a MyFleetManagerModel instead of a
        /// FleetManagerModel.
        /// </summary>
        public Task<IResult<T>> MyProfileUpdate<T>(MyFleetManagerModel fleetManager, string AspnetUserId) => _apiServices.Put<T>(ApiConstants.Manager.Base, fleetManager, AspnetUserId);

        public Task<IResult<T>> Delete<T>(FleetManagerModel fleetManager, string AspnetUserId) => _apiServices.Delete<T>(ApiConstants.Manager.Base, AspnetUserId);

        public Task<PaginatedResult<T>> GetManagersByCompanyId<T>(BaseModel baseModel, string CompanyId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.VehicleUsers.Base}/manager/{CompanyId}", baseModel.PageName, baseModel.ActionName);

        /// <summary>
        /// Goes to ApiConstants.CompanyVehicle.Base rather than a manager route, filtering by the
        /// user id under the name AspnetUserId.
        /// </summary>
        public Task<PaginatedResult<T>> GetMyVehicles<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyVehicle.Base, baseModel.PageName, baseModel.ActionName, new { AspnetUserId = AspNetUserId });
    }
}
