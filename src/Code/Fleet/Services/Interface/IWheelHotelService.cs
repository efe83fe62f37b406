/*
 * Declares the paged wheel hotel list that WheelHotelService implements.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IWheelHotelService : IService
    {
        Task<PaginatedResult<T>> GetAll<T>(SearchWheelHotelQuery searchWheelHotelQuery);
    }
}
