/*
 * Fetches one page of wheel-hotel records by passing the query's page name, number and size to the
 * shared API services under the WheelHotel base route, adding no logic of its own.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class WheelHotelService : IWheelHotelService
    {
        private readonly IServices _apiServices;

        public WheelHotelService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// PageNumber and PageSize travel as an anonymous object, and the third argument is passed
        /// as null.
        /// </summary>
        public Task<PaginatedResult<T>> GetAll<T>(SearchWheelHotelQuery searchWheelHotelQuery)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.WheelHotel.Base, searchWheelHotelQuery.PageName, null, new { searchWheelHotelQuery.PageNumber, searchWheelHotelQuery.PageSize });
    }
}
