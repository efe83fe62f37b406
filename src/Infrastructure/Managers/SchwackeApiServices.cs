/*
 * Posts to the vehicle-data API by putting the configured base address in front of each url.
 * ApiServices handles everything else: the token, the body and reading the result.
 */
using Blazored.SessionStorage;
using Fleet.Environments;
using Infrastructure.Wrapper;

namespace Infrastructure.Managers
{
    /// <summary>
    /// Calls the vehicle-data (Schwacke) API at IProductEnvironment.BaseAPIAddressSchwackeApi.
    /// </summary>
    public class SchwackeApiServices : ApiServices, ISchwackeApiServices
    {
        private readonly string _baseAddress;

        public SchwackeApiServices(HttpClient httpClient, ISessionStorageService sessionStorage, IProductEnvironment productEnvironment)
            : base(httpClient, sessionStorage)
        {
            _baseAddress = productEnvironment.BaseAPIAddressSchwackeApi;
        }

        /// <summary>
        /// The new keyword hides ApiServices.Post rather than overriding it, so the prefix is added
        /// only when the call goes through this class or ISchwackeApiServices, not through
        /// IServices. The join adds no slash: base "b/" and url "valuation" give "b/valuation".
        /// </summary>
        public new Task<IResult<T>> Post<T>(string url, object model) => base.Post<T>($"{_baseAddress}{url}", model);
    }
}
