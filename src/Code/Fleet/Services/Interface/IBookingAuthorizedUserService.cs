/*
 * Authorized users on a booking: a paged list by booking id, a single read by id, and create,
 * update and delete.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingAuthorizedUserService : IService
    {
        Task<PaginatedResult<T>> GetByBookingId<T>(BaseModel baseModel, int BookingId);
        Task<IResult<T>> GetById<T>(BaseModel baseModel,int Id);
        Task<IResult<T>> Post<T>(BookingAuthorizedUserModel bookingAuthorizedUserModel);
        Task<IResult<T>> Put<T>(BookingAuthorizedUserModel bookingAuthorizedUserModel);
        /// <summary>
        /// Delete takes the whole model rather than just an id.
        /// </summary>
        Task<IResult<T>> Delete<T>(BookingAuthorizedUserModel bookingAuthorizedUserModel);
    }
}
