/*
 * Booking addresses: a paged list by booking id and a single read by address id. Post and Put both
 * take a whole BookingAddressModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IAuthorizedAddressService : IService
    {
        Task<PaginatedResult<T>> GetByBookingId<T>(BaseModel baseModel, int BookingId);
        Task<IResult<T>> GetById<T>(BaseModel baseModel,int AddressId);
        Task<IResult<T>> Post<T>(BookingAddressModel bookingAddressModel);
        Task<IResult<T>> Put<T>(BookingAddressModel bookingAddressModel);

    }
}
