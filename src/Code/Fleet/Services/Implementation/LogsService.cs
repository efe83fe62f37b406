/*
 * Reads email logs from ApiConstants.EmailLog.Base through the injected IServices. One call is a
 * paginated search that sends the whole SearchMessageModelQuery as its filter, and the other
 * fetches a single log by integer id.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class LogsService : ILogsService
    {
        private readonly IServices _apiServices;

        public LogsService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetAll<T>(SearchMessageModelQuery searchMessageModelQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.EmailLog.Base, searchMessageModelQuery.PageName, searchMessageModelQuery.ActionName, searchMessageModelQuery);
        /// <summary>
        /// Uses the same route as GetAll; the integer id selects one entry.
        /// </summary>
        public Task<IResult<T>> Emaillog<T>(BaseModel baseModel, int Id)
            => _apiServices.GetResult<T>(ApiConstants.EmailLog.Base, baseModel.PageName, baseModel.ActionName, Id);
    }
}
