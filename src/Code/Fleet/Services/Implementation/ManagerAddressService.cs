using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ManagerAddressService : IManagerAddressService
    {
        private readonly IServices _apiServices;

        public ManagerAddressService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByManagerId<T>(BaseModel baseModel, string ManagerAspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.ManagerAddress.Base, baseModel.PageName, baseModel.ActionName, new { AspnetUserId = ManagerAspNetUserId });
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, int AddressId)
            => _apiServices.GetResult<T>(ApiConstants.ManagerAddress.Base, baseModel.PageName, baseModel.ActionName, AddressId);
        public Task<IResult<T>> PostBookingAddress<T>(BookingAddressModel bookingAddressModel) => _apiServices.Post<T>(ApiConstants.ManagerAddress.Base, bookingAddressModel);
        public Task<IResult<T>> PutBookingAddress<T>(BookingAddressModel bookingAddressModel, int Id) => _apiServices.Put<T>(ApiConstants.ManagerAddress.Base, bookingAddressModel, Id.ToString());
    }
}
