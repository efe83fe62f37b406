/*
 * Handles garage calls over the injected IServices: posting a booking link to a garage, searching
 * garages, and fetching one garage's details by email. Both searches hit
 * ApiConstants.Garage.Search and differ only in the filter object. One sends postcode plus
 * appointment date, and the other sends a booking id.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class GarageService : IGarageService
    {
        private readonly IServices _apiServices;

        public GarageService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> SendBookingLinkToGarage<T>(SendBookingLinkGarageModel sendBookingLinkGarageModel)
            => _apiServices.Post<T>(ApiConstants.Garage.SendBookingLink, sendBookingLinkGarageModel);
        public Task<PaginatedResult<T>> GetByPostCode<T>(BaseModel baseModel, string PostCode, string AppointmentDate, string Latitude, string Longitude)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Garage.Search, baseModel.PageName, baseModel.ActionName, new { PostCode, AppointmentDate });

        /// <summary>
        /// The email is the lookup value, while PageName and ActionName come from the same request
        /// model instead of a separate BaseModel.
        /// </summary>
        public Task<IResult<T>> GetGarageDetailsByEmailId<T>(GetGarageDetailsByEmailIdModel getGarageDetailsByEmailIdModel)
            => _apiServices.GetResult<T>(ApiConstants.Garage.ByEmail, getGarageDetailsByEmailIdModel.PageName, getGarageDetailsByEmailIdModel.ActionName, getGarageDetailsByEmailIdModel.Email);

        public Task<PaginatedResult<T>> GetDemoGarageList<T>(BaseModel baseModel, string BookingId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Garage.Search, baseModel.PageName, baseModel.ActionName, new { BookingId });
    }
}
