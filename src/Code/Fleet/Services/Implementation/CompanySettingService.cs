using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanySettingService : ICompanySettingService
    {
        private readonly IServices _apiServices;

        public CompanySettingService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<IResult<T>> CompanySettingById<T>(BaseModel baseModel, int companyId)
            => _apiServices.GetResult<T>(ApiConstants.CompanySetting.Base, baseModel.PageName, baseModel.ActionName, companyId);
    }
}
