/*
 * Recommendation items and order extensions for a booking. Every member takes only a BaseModel and
 * returns IResult<T>, so any ids or item lists must travel inside that model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IBookingRecommendationItemService : IService
    {
        Task<IResult<T>> GetRecommendationDetailsByBookingId<T>(BaseModel basemodel);
        Task<IResult<T>> GetOrderExtenPartFluidList<T>(BaseModel basemodel);
        Task<IResult<T>> SaveBookingRecommendationItem<T>(BaseModel basemodel);
        Task<IResult<T>> GetBookingRecommendationItem<T>(BaseModel basemodel);
        Task<IResult<T>> SendPendingOrderExtensionForReview<T>(BaseModel basemodel);
        Task<IResult<T>> MarkOrderExtensionServiceCompleteByItemIds<T>(BaseModel basemodel);
        /// <summary>
        /// Delete also takes a BaseModel, not an id.
        /// </summary>
        Task<IResult<T>> Delete<T>(BaseModel basemodel);
    }
}
