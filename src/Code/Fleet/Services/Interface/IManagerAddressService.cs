/*
 * Declares a fleet manager's address calls over three models. Company addresses can be created,
 * updated and deleted; manager and booking addresses can be created and updated. A list by the
 * manager's user id and a read by int id complete the set. Each update and the delete take the id
 * apart from the model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IManagerAddressService : IService
    {
        Task<PaginatedResult<T>> GetByManagerId<T>(BaseModel baseModel, string AspnetUserId);
        Task<IResult<T>> GetById<T>(BaseModel baseModel, int Id);
        Task<IResult<T>> Post<T>(CompanyAddressModel address);
        Task<IResult<T>> PutCompanyAddress<T>(CompanyAddressModel address, int Id);
        Task<IResult<T>> Delete<T>(CompanyAddressModel address, int Id);
        Task<IResult<T>> PostManagerAddress<T>(ManagerAddressModel address);
        Task<IResult<T>> PutManagerAddress<T>(ManagerAddressModel address, int Id);

        Task<IResult<T>> PostBookingAddress<T>(BookingAddressModel bookingAddressModel);

        Task<IResult<T>> PutBookingAddress<T>(BookingAddressModel bookingAddressModel, int Id);
    }
}
