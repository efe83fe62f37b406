/*
 * Wheel hotel address for a booking: one read by booking id returning IResult<T>, and post, put
 * and delete on a TierHotelModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingWheelHotelAddressService : IService
    {
        Task<IResult<T>> GetByBookingId<T>(BaseModel baseModel, int BookingId);
        Task<IResult<T>> Post<T>(TierHotelModel tierHotelModel);
        Task<IResult<T>> Put<T>(TierHotelModel tierHotelModel);
        Task<IResult<T>> Delete<T>(TierHotelModel tierHotelModel);

    }
}
