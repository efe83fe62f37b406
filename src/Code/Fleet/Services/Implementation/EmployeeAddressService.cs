/*
 * Reads and writes employee addresses through the injected IServices, and every call goes to
 * ApiConstants.EmployeeAddress.Base. Lists are filtered by the employee's user id, single records
 * are looked up by an integer address id, and creates and updates send a BookingAddressModel.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class EmployeeAddressService : IEmployeeAddressService
    {
        private readonly IServices _apiServices;

        public EmployeeAddressService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The parameter is renamed to AspnetUserId in the anonymous filter, so that property name
        /// is what IServices receives.
        /// </summary>
        public Task<PaginatedResult<T>> ByCustomerId<T>(BaseModel baseModel, string EmployeeAspNetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.EmployeeAddress.Base, baseModel.PageName, baseModel.ActionName, new { AspnetUserId = EmployeeAspNetUserId });
        public Task<IResult<T>> ById<T>(BaseModel baseModel, int AddressId)
            => _apiServices.GetResult<T>(ApiConstants.EmployeeAddress.Base, baseModel.PageName, baseModel.ActionName, AddressId);
        public Task<IResult<T>> Post<T>(BookingAddressModel bookingAddressModel) => _apiServices.Post<T>(ApiConstants.EmployeeAddress.Base, bookingAddressModel);
        /// <summary>
        /// The integer id is turned into the string key that Put expects, e.g. 12 becomes "12".
        /// </summary>
        public Task<IResult<T>> Put<T>(BookingAddressModel bookingAddressModel, int Id) => _apiServices.Put<T>(ApiConstants.EmployeeAddress.Base, bookingAddressModel, Id.ToString());
    }
}
