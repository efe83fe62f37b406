/*
 * Two paged tracker queries for one booking, both keyed by an int BookingId and differing only in
 * which tracker they return.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingCallFlowTimelineMasterService : IService
    {
        Task<PaginatedResult<T>> GetBookingTracker<T>(BaseModel baseModel,int BookingId);
        Task<PaginatedResult<T>> GetBookingCALLALIOTracker<T>(BaseModel baseModel, int BookingId);
    }
}
