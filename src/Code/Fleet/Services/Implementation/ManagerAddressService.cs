/*
 * Handles manager and company address calls over the injected IServices, all on
 * ApiConstants.ManagerAddress.Base. Listing filters by user id and single reads use an integer id.
 * The create and update pairs for company, manager and booking address models all post or put to
 * that one route and differ only in the model sent.
 */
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

        /// <summary>
        /// The filter property is named AspnetUserId after the parameter, so renaming the parameter
        /// would rename the field IServices receives.
        /// </summary>
        public Task<PaginatedResult<T>> GetByManagerId<T>(BaseModel baseModel, string AspnetUserId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.ManagerAddress.Base, baseModel.PageName, baseModel.ActionName, new { AspnetUserId });
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, int Id) => _apiServices.GetResult<T>(ApiConstants.ManagerAddress.Base, baseModel.PageName, baseModel.ActionName, Id);
        public Task<IResult<T>> Post<T>(CompanyAddressModel address) => _apiServices.Post<T>(ApiConstants.ManagerAddress.Base, address);
        /// <summary>
        /// Updates key the record by the integer id as a string, e.g. 5 becomes "5". The same holds
        /// for the manager and booking address updates and for Delete.
        /// </summary>
        public Task<IResult<T>> PutCompanyAddress<T>(CompanyAddressModel address, int Id) => _apiServices.Put<T>(ApiConstants.ManagerAddress.Base, address, Id.ToString());
        public Task<IResult<T>> Delete<T>(CompanyAddressModel address, int Id) => _apiServices.Delete<T>(ApiConstants.ManagerAddress.Base, Id.ToString());
        public Task<IResult<T>> PostManagerAddress<T>(ManagerAddressModel address) => _apiServices.Post<T>(ApiConstants.ManagerAddress.Base, address);
        public Task<IResult<T>> PutManagerAddress<T>(ManagerAddressModel address, int Id) => _apiServices.Put<T>(ApiConstants.ManagerAddress.Base, address, Id.ToString());

        public Task<IResult<T>> PostBookingAddress<T>(BookingAddressModel bookingAddressModel) => _apiServices.Post<T>(ApiConstants.ManagerAddress.Base, bookingAddressModel);

        public Task<IResult<T>> PutBookingAddress<T>(BookingAddressModel bookingAddressModel, int Id) => _apiServices.Put<T>(ApiConstants.ManagerAddress.Base, bookingAddressModel, Id.ToString());
    }
}
