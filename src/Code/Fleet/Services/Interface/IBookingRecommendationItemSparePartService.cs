/*
 * Spare parts for recommendation items: one single read and one paged list, each taking only a
 * BaseModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface;

public interface IBookingRecommendationItemSparePartService : IService
{
    Task<IResult<T>> GetById<T>(BaseModel basemodel);
    Task<PaginatedResult<T>> GetAll<T>(BaseModel basemodel);
}
