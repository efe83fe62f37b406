/*
 * Reads and saves a user's communication preferences through IServices on a single route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CommunicationPreferencesService : ICommunicationPreferencesService
    {
        private readonly IServices _apiServices;

        public CommunicationPreferencesService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The AspNetUserId string itself is the identifier for the read.
        /// </summary>
        public Task<IResult<T>> GetByAspnetId<T>(BaseModel baseModel, string AspNetUserId)
            => _apiServices.GetResult<T>(ApiConstants.CommunicationPreferences.Base, baseModel.PageName, baseModel.ActionName, AspNetUserId);
        /// <summary>
        /// Despite the Post name, this issues a Put and uses the model's ManagerId as the
        /// identifier, so ManagerId must be filled before saving.
        /// </summary>
        public Task<IResult<T>> Post<T>(UpdateCommunicationPreference updateCommunicationPreference)
            => _apiServices.Put<T>(ApiConstants.CommunicationPreferences.Base, updateCommunicationPreference, updateCommunicationPreference.ManagerId);
    }
}
