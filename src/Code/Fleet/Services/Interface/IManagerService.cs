using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IManagerService : IService
    {
        Task<IResult<T>> GetActionBoardCount<T>(BaseModel baseModel, string AspNetUserId);
        Task<IResult<T>> GetById<T>(BaseModel baseModel, string AspNetUserId);
    }
}
