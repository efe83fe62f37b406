/*
 * Declares an archive search by SearchCimmunicationArchiveQuery and a read of one archive detail
 * by its int ArchiveId.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IReminderAndAlertLogService : IService
    {
        Task<PaginatedResult<T>> GetById<T>(SearchCimmunicationArchiveQuery searchCimmunicationArchiveQuery);
        Task<IResult<T>> GetByDetailId<T>(BaseModel baseModel, int ArchiveId);
    }
}
