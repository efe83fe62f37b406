/*
 * Fetches roles as a paginated result, passing an anonymous AppName filter; with the default
 * appName, that filter's AppName is null.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class AspNetRolesService : IAspNetRolesService
    {
        private readonly IServices _apiServices;

        public AspNetRolesService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByAppName<T>(BaseModel baseModel, string appName = null)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.AspNetRoles.Base, baseModel.PageName, baseModel.ActionName, new { AppName = appName });
    }
}
