/*
 * Turns each address query into a single call on the shared IServices client. Each method picks an
 * ApiConstants.Address route, passes the BaseModel's page and action names with the query values,
 * and hands back the client's task unawaited.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.WebUtilities;

namespace Fleet.Services.Implementation
{
    public class AddressService : IAddressService
    {
        private readonly IServices _apiServices;

        public AddressService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The postcode and state id are sent as an anonymous object with the properties PostCode
        /// and StateId. The caller picks the paged row type T.
        /// </summary>
        public Task<PaginatedResult<T>> GetByPostCode<T>(BaseModel baseModel, string postcode, string stateId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Address.City, baseModel.PageName, baseModel.ActionName, new { PostCode = postcode, StateId = stateId });
        public Task<PaginatedResult<T>> GetByCountryAndPostCode<T>(BaseModel baseModel, string countryId, string postcode)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.Address.State, baseModel.PageName, baseModel.ActionName, new { CountryId = countryId, PostCode = postcode });
        public Task<IResult<T>> GetByPostCodeActive<T>(BaseModel baseModel, string PostCode, string appName)
            => _apiServices.GetResult<T>(ApiConstants.Address.PostCode, baseModel.PageName, baseModel.ActionName, PostCode);
        public Task<IResult<T>> CheckConciergeDistance<T>(BaseModel baseModel, string SourcePostCode, string DestinationPostCode)
            => _apiServices.GetResult<T>(ApiConstants.Address.Distance, baseModel.PageName, baseModel.ActionName, SourcePostCode, DestinationPostCode);
        public Task<IResult<T>> GetByPostCodeforAll<T>(BaseModel baseModel, string PostCode, string appName)
            => _apiServices.GetResult<T>(ApiConstants.Address.PostCode, baseModel.PageName, baseModel.ActionName, PostCode);
        /// <summary>
        /// The postcode goes into the path and the company id goes into the query string, which
        /// AddQueryString escapes. Postcode 10115 with company 7 gives {PostCode
        /// route}/10115?companyId=7, and no further arguments are passed to GetResult.
        /// </summary>
        public Task<IResult<T>> GetPostCodeByConciergeCompany<T>(BaseModel baseModel, string PostCode, int CompanyId)
            => _apiServices.GetResult<T>(QueryHelpers.AddQueryString($"{ApiConstants.Address.PostCode}/{PostCode}", "companyId", CompanyId.ToString()), baseModel.PageName, baseModel.ActionName);
    }
}
