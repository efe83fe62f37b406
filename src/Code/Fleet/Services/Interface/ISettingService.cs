/*
 * Declares one read of a setting's value by its name.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ISettingService : IService
    {
        Task<IResult<T>> GetSettingValue<T>(BaseModel baseModel, string settingName);
    }
}
