/*
 * Booking-address calls on one route through IServices: a paginated list filtered by booking, a
 * single address by id, and create and update calls that send the whole model.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class AuthorizedAddressService : IAuthorizedAddressService
    {
        private readonly IServices _apiServices;

        public AuthorizedAddressService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// new { BookingId } takes its member name from the parameter, so the filter key is exactly
        /// BookingId.
        /// </summary>
        public Task<PaginatedResult<T>> GetByBookingId<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.BookingAddress.Base, baseModel.PageName, baseModel.ActionName, new { BookingId });
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, int AddressId)
            => _apiServices.GetResult<T>(ApiConstants.BookingAddress.Base, baseModel.PageName, baseModel.ActionName, AddressId);
        public Task<IResult<T>> Post<T>(BookingAddressModel bookingAddressModel) => _apiServices.Post<T>(ApiConstants.BookingAddress.Base, bookingAddressModel);
        /// <summary>
        /// Put takes its key from the model's Id, so the model must carry the id of the address it
        /// updates.
        /// </summary>
        public Task<IResult<T>> Put<T>(BookingAddressModel bookingAddressModel) => _apiServices.Put<T>(ApiConstants.BookingAddress.Base, bookingAddressModel, bookingAddressModel.Id.ToString());
    }
}
