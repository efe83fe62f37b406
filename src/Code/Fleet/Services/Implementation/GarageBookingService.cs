/*
 * Submits a garage booking by posting a GarageRequestModel to ApiConstants.GarageBooking.Base
 * through the injected IServices, and returns the result wrapped as IResult of the caller's type
 * T.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class GarageBookingService : IGarageBookingService
    {
        private readonly IServices _apiServices;

        public GarageBookingService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> PostBooking<T>(GarageRequestModel garageRequestModel) => _apiServices.Post<T>(ApiConstants.GarageBooking.Base, garageRequestModel);
    }
}
