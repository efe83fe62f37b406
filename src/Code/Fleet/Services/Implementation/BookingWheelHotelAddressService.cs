/*
 * Manages the wheel-hotel address of a booking through IServices. It reads by booking id on the
 * Booking route, and it creates, updates or deletes a TierHotelModel on the Base route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class BookingWheelHotelAddressService : IBookingWheelHotelAddressService
    {
        private readonly IServices _apiServices;

        public BookingWheelHotelAddressService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        private const string Route = ApiConstants.BookingWheelHotelAddress.Base;

        public Task<IResult<T>> GetByBookingId<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetResult<T>(ApiConstants.BookingWheelHotelAddress.Booking, baseModel.PageName, baseModel.ActionName, BookingId);
        public Task<IResult<T>> Post<T>(TierHotelModel tierHotelModel) => _apiServices.Post<T>(Route, tierHotelModel);
        /// <summary>
        /// Put and Delete both take the target id from the model itself, converted to text, so the
        /// model's Id must be set before either call. Post sends the model without an id argument.
        /// </summary>
        public Task<IResult<T>> Put<T>(TierHotelModel tierHotelModel) => _apiServices.Put<T>(Route, tierHotelModel, tierHotelModel.Id.ToString());
        public Task<IResult<T>> Delete<T>(TierHotelModel tierHotelModel) => _apiServices.Delete<T>(Route, tierHotelModel.Id.ToString());
    }
}
