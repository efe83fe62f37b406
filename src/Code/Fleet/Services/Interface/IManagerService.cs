/*
 * Declares the fleet manager calls: the action board count for a user, manager lists by company
 * (one with explicit paging), a user's vehicles, and reading, creating, updating, profile updating
 * and deleting one manager keyed by the user id string.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IManagerService : IService
    {
        Task<IResult<T>> GetActionBoardCount<T>(BaseModel baseModel, string AspNetUserId);
        Task<PaginatedResult<T>> GetByCompanyId<T>(BaseModel baseModel, string CompanyId, int PageNumber, int PageSize);
        Task<PaginatedResult<T>> GetAllManagersByCompanyId<T>(BaseModel baseModel, string CompanyId);
        /// <summary>
        /// GetById and ById take the same parameters but are distinct members, not overloads.
        /// </summary>
        Task<IResult<T>> GetById<T>(BaseModel baseModel, string AspnetUserId);
        Task<IResult<T>> ById<T>(BaseModel baseModel, string AspnetUserId);
        Task<IResult<T>> Post<T>(FleetManagerModel fleetManager);
        Task<IResult<T>> Put<T>(FleetManagerModel fleetManager, string AspnetUserId);
        Task<IResult<T>> MyProfileUpdate<T>(MyFleetManagerModel fleetManager, string AspnetUserId);
        Task<IResult<T>> Delete<T>(FleetManagerModel fleetManager, string AspnetUserId);

        Task<PaginatedResult<T>> GetManagersByCompanyId<T>(BaseModel baseModel, string CompanyId);

        Task<PaginatedResult<T>> GetMyVehicles<T>(BaseModel baseModel, string AspNetUserId);
    }
}
