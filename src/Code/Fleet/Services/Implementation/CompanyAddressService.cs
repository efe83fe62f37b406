/*
 * Handles a company's office addresses and its client dropdowns through IServices. Create, update
 * and delete go to the address Base route, lookups by company go to the AddressType route, and the
 * two client dropdowns use Company routes.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyAddressService : ICompanyAddressService
    {
        private readonly IServices _apiServices;

        public CompanyAddressService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> Post<T>(CostCenterModel costCenterModel) => _apiServices.Post<T>(ApiConstants.CompanyAddress.Base, costCenterModel);
        /// <summary>
        /// Update and delete send their int id as text as the identifier, while Post sends a
        /// CostCenterModel to the same Base route.
        /// </summary>
        public Task<IResult<T>> Put<T>(CostCenterModel costCenterModel, int Id) => _apiServices.Put<T>(ApiConstants.CompanyAddress.Base, costCenterModel, Id.ToString());
        public Task<IResult<T>> Delete<T>(CompanyOfficeAddressModel DeleteItem, int id) => _apiServices.Delete<T>(ApiConstants.CompanyAddress.Base, id.ToString());
        /// <summary>
        /// Sends only CompanyId on the AddressType route; GetAddressType below adds AddressType,
        /// taken from Param, beside CompanyId.
        /// </summary>
        public Task<PaginatedResult<T>> ById<T>(BaseModel baseModel, int CompanyId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyAddress.AddressType, baseModel.PageName, baseModel.ActionName, new { CompanyId });
        public Task<PaginatedResult<T>> GetAddressType<T>(BaseModel baseModel, string CompanyId, string Param)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyAddress.AddressType, baseModel.PageName, baseModel.ActionName, new { CompanyId, AddressType = Param });
        public Task<IResult<T>> GetById<T>(BaseModel baseModel, string AddressId)
            => _apiServices.GetResult<T>(ApiConstants.CompanyAddress.Base, baseModel.PageName, baseModel.ActionName, AddressId);
        /// <summary>
        /// There are two client dropdown forms. This one appends baseModel.Id to the WithClients
        /// route as a path segment, so Id 5 gives {WithClients}/5. The next sends the same Id as
        /// ParentCompanyId on the Clients route.
        /// </summary>
        public Task<PaginatedResult<T>> GetAllClientsDropdown<T>(BaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.Company.WithClients}/{baseModel.Id}", baseModel.PageName, baseModel.ActionName);
        public Task<PaginatedResult<T>> GetAllClientsByCompanyIdForDropDown<T>(BaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Company.Clients, baseModel.PageName, baseModel.ActionName, new { ParentCompanyId = baseModel.Id });

        private const string Route = ApiConstants.CompanyAddress.Base;
    }
}
