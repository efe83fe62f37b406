/*
 * Asks the app-configuration route for a paginated result filtered by a key name, sent as an
 * anonymous KeyName object along with the model's page and action names.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class AppConfigurationAPICall : IAppConfigurationAPICall
    {
        private readonly IServices _apiServices;

        public AppConfigurationAPICall(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetCompanyNameToHideBookingLink<T>(BaseModel baseModel, string keyName)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.AppConfiguration.Base, baseModel.PageName, baseModel.ActionName, new { KeyName = keyName });
    }
}
