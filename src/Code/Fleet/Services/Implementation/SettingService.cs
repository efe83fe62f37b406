/*
 * Reads one setting by name from ApiConstants.Setting.GetSettingValue through the injected
 * IServices.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class SettingService : ISettingService
    {
        private readonly IServices _apiServices;

        public SettingService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// Unlike the other single lookups here, GetResult also receives the fixed string "value"
        /// as a further argument after the setting name.
        /// </summary>
        public Task<IResult<T>> GetSettingValue<T>(BaseModel baseModel, string settingName)
            => _apiServices.GetResult<T>(ApiConstants.Setting.GetSettingValue, baseModel.PageName, baseModel.ActionName, settingName, "value");
    }
}
