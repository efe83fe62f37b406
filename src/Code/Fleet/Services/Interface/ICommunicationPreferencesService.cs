/*
 * Communication preferences are read by an ASP.NET user id string and saved through Post with an
 * UpdateCommunicationPreference.
 */
using Application.Models;
using Infrastructure.Wrapper;


namespace Fleet.Services.Interface
{
    public interface ICommunicationPreferencesService : IService
    {
        Task<IResult<T>> GetByAspnetId<T>(BaseModel baseModel, string AspNetUserId);
        Task<IResult<T>> Post<T>(UpdateCommunicationPreference updateCommunicationPreference);
    }
}
