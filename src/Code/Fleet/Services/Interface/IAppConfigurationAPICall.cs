/*
 * One paged lookup by configuration key name, returning PaginatedResult<T>.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IAppConfigurationAPICall : IService
    {
        Task<PaginatedResult<T>> GetCompanyNameToHideBookingLink<T>(BaseModel baseModel, string keyName);
    }
}
