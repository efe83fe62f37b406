/*
 * Reads reminder and alert log entries from ApiConstants.ReminderAndAlertLog.Base through the
 * injected IServices. One call is a paginated search with the whole query model as filter, and the
 * other fetches one archive entry by integer id.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ReminderAndAlertLogService : IReminderAndAlertLogService
    {
        private readonly IServices _apiServices;

        public ReminderAndAlertLogService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// Despite its name, this returns a paginated list rather than a single record; single
        /// entries come from GetByDetailId.
        /// </summary>
        public Task<PaginatedResult<T>> GetById<T>(SearchCimmunicationArchiveQuery searchCimmunicationArchiveQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.ReminderAndAlertLog.Base, searchCimmunicationArchiveQuery.PageName, searchCimmunicationArchiveQuery.ActionName, searchCimmunicationArchiveQuery);
        public Task<IResult<T>> GetByDetailId<T>(BaseModel baseModel, int ArchiveId)
            => _apiServices.GetResult<T>(ApiConstants.ReminderAndAlertLog.Base, baseModel.PageName, baseModel.ActionName, ArchiveId);
    }
}
