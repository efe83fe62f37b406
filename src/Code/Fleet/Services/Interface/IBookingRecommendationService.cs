/*
 * One approval call that takes a BookingSaveRecommendation and returns IResult<T>.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingRecommendationService : IService
    {
        Task<IResult<T>> ApproveRecommendationById<T>(BookingSaveRecommendation bookingSaveRecommendation);
    }
}
