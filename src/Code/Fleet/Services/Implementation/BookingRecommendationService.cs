/*
 * Approves a booking recommendation by posting the whole BookingSaveRecommendation model to the
 * Approve route through the injected IServices client, returning the client's wrapped result of
 * type T.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class BookingRecommendationService : IBookingRecommendationService
    {
        private readonly IServices _apiServices;

        public BookingRecommendationService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> ApproveRecommendationById<T>(BookingSaveRecommendation bookingSaveRecommendation)
            => _apiServices.Post<T>(ApiConstants.BookingRecommendation.Approve, bookingSaveRecommendation);
    }
}
