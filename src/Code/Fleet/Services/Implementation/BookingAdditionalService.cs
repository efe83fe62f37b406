/*
 * Fetches a paginated list of a booking's additional services by handing the injected IServices
 * client the Base route, the caller's page and action names, and a parameter object whose
 * BookingId is baseModel.Id.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class BookingAdditionalService : IBookingAdditionalService
    {
        private readonly IServices _apiServices;

        public BookingAdditionalService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetAll<T>(BaseModel basemodel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.BookingAdditionalService.Base, basemodel.PageName, basemodel.ActionName, new { BookingId = basemodel.Id });
    }
}
