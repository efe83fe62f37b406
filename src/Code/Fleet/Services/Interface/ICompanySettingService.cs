using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanySettingService : IService
    {
        Task<IResult<T>> CompanySettingById<T>(BaseModel baseModel, int companyId);
    }
}
