using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class BookingAuthorizedUserService : IBookingAuthorizedUserService
    {
        private readonly IServices _apiServices;

        public BookingAuthorizedUserService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByBookingId<T>(BaseModel baseModel, int BookingId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.BookingAuthorizedUser.Base, baseModel.PageName, baseModel.ActionName, new { BookingId });
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, int Id)
            => _apiServices.GetResult<T>(ApiConstants.BookingAuthorizedUser.Base, baseModel.PageName, baseModel.ActionName, Id);
        public Task<IResult<T>> Post<T>(BookingAuthorizedUserModel bookingAuthorizedUserModel) => _apiServices.Post<T>(ApiConstants.BookingAuthorizedUser.Base, bookingAuthorizedUserModel);
        public Task<IResult<T>> Put<T>(BookingAuthorizedUserModel bookingAuthorizedUserModel)
            => _apiServices.Put<T>(ApiConstants.BookingAuthorizedUser.Base, bookingAuthorizedUserModel, bookingAuthorizedUserModel.Id.ToString());
        public Task<IResult<T>> Delete<T>(BookingAuthorizedUserModel bookingAuthorizedUserModel)
            => _apiServices.Delete<T>(ApiConstants.BookingAuthorizedUser.Base, bookingAuthorizedUserModel.Id.ToString());
    }
}
