/*
 * Handles booking-flow calls over the injected IServices: booking status, address lookup by
 * postcode, garage search, and concierge pick-up and drop-off checks. Both concierge methods send
 * their request models by Post.
 */
using Application.Models;
using Fleet.Constants;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Fleet.Services.Interface;

namespace Fleet.Services.Implementation
{
    public class VehicleServiceBooking : IVehicleServiceBooking
    {

        private readonly IServices _apiServices;

        public VehicleServiceBooking(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// BookingId is interpolated into the path, e.g. "42" gives Booking.Status + "/42". A null
        /// id leaves a trailing slash.
        /// </summary>
        public Task<PaginatedResult<T>> GetBookingStatusById<T>(BaseModel baseModel, string BookingId)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.Booking.Status}/{BookingId}", baseModel.PageName, baseModel.ActionName);

        /// <summary>
        /// Takes PageName and ActionName as separate strings rather than a BaseModel.
        /// </summary>
        public Task<IResult<T>> GetByPostcode<T>(string PageName, string ActionName, string PostCode, string AppName)
            => _apiServices.GetResult<T>(ApiConstants.Address.PostCode, PageName, ActionName, PostCode);

        public Task<PaginatedResult<T>> GetGarageDetails<T>(BaseModel baseModel, string PostCode, string AppointmentDate, string WerkStarsId, string BookingId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Garage.Search, baseModel.PageName, baseModel.ActionName, new { PostCode, AppointmentDate, WerkStarsId, BookingId });

        public Task<IResult<T>> GetDriverAvailableConceirgeService<T>(ConceirgeServiceAvailableRequestModel conceirgeServiceAvailableRequest)
            => _apiServices.Post<T>(ApiConstants.Concierge.PickUp, conceirgeServiceAvailableRequest);

        /// <summary>
        /// Posts with a List of T as the response type, so callers give the element type and get
        /// IResult of a list back.
        /// </summary>
        public Task<IResult<List<T>>> GetDropOffDateForConcerigeService<T>(ConceirgeServiceDropOffRequestModel conceirgeServiceDropOffRequest)
            => _apiServices.Post<List<T>>(ApiConstants.Concierge.DropOff, conceirgeServiceDropOffRequest);
    }
}
