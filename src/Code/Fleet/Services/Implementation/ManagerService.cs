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
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetResult<T>(ApiConstants.Manager.ById, baseModel.PageName, baseModel.ActionName, AspNetUserId);
    }
}
