/*
 * Reads a booking's call-flow timeline as paginated results through the injected IServices client.
 * The booking id goes in the parameter object, and the caller's page and action names travel
 * alongside it.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class BookingCallFlowTimelineMasterService : IBookingCallFlowTimelineMasterService
    {
        private readonly IServices _apiServices;

        public BookingCallFlowTimelineMasterService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetBookingTracker<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.BookingCallFlowTimelineMaster.Tracker, baseModel.PageName, baseModel.ActionName, new { BookingId });
        /// <summary>
        /// Sends exactly the same request as GetBookingTracker: the same Tracker route, the same
        /// names and the same BookingId parameter object, so both return the same data for a given
        /// T.
        /// </summary>
        public Task<PaginatedResult<T>> GetBookingCALLALIOTracker<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.BookingCallFlowTimelineMaster.Tracker, baseModel.PageName, baseModel.ActionName, new { BookingId });
    }
}
