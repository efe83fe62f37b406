using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IManagerAddressService : IService
    {
        Task<PaginatedResult<T>> GetByManagerId<T>(BaseModel baseModel, string ManagerAspNetUserId);
        Task<IResult<T>> GetById<T>(BaseModel baseModel, int AddressId);
        Task<IResult<T>> PostBookingAddress<T>(BookingAddressModel bookingAddressModel);
        Task<IResult<T>> PutBookingAddress<T>(BookingAddressModel bookingAddressModel, int Id);
    }
}
