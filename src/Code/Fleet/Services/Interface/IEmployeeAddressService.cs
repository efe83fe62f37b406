/*
 * Declares an employee's address calls: a paginated list by the employee's user id, one address by
 * int id, and create and update, where update takes the id apart from the model.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IEmployeeAddressService : IService
    {
        Task<PaginatedResult<T>> ByCustomerId<T>(BaseModel baseModel, string EmployeeAspNetUserId);
        Task<IResult<T>> ById<T>(BaseModel baseModel, int AddressId);
        Task<IResult<T>> Post<T>(BookingAddressModel bookingAddressModel);
        Task<IResult<T>> Put<T>(BookingAddressModel bookingAddressModel, int Id);
    }
}
