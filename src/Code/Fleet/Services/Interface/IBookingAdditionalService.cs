/*
 * A single paged GetAll with no filter beyond the BaseModel.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface;

public interface IBookingAdditionalService : IService
{
    Task<PaginatedResult<T>> GetAll<T>(BaseModel basemodel);
}
