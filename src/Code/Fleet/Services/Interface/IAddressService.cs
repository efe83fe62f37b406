/*
 * Postcode lookups for addresses: two list calls return PaginatedResult<T>, and four single-result
 * calls return IResult<T>.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IAddressService : IService
    {
        Task<PaginatedResult<T>> GetByPostCode<T>(BaseModel baseModel,string postcode, string stateId);
        Task<PaginatedResult<T>> GetByCountryAndPostCode<T>(BaseModel baseModel, string countryId, string postcode);
        Task<IResult<T>> GetByPostCodeActive<T>(BaseModel baseModel, string PostCode,string appName);
        /// <summary>
        /// Takes a source and a destination postcode, unlike the other members, which take one.
        /// </summary>
        Task<IResult<T>> CheckConciergeDistance<T>(BaseModel baseModel, string SourcePostCode, string DestinationPostCode);
        Task<IResult<T>> GetByPostCodeforAll<T>(BaseModel baseModel, string PostCode, string appName);
        /// <summary>
        /// The company is identified by an int here.
        /// </summary>
        Task<IResult<T>> GetPostCodeByConciergeCompany<T>(BaseModel baseModel, string PostCode,int CompanyId);
    }
}
