using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class LeasingCompanyService : ILeasingCompanyService
    {
        private readonly IServices _apiServices;

        public LeasingCompanyService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetAllByCompanyLeasingMode<T>(BaseModel baseModel, string CompanyId, string LeasingCompanyMode)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.LeasingCompany.Base, baseModel.PageName, baseModel.ActionName, new { CompanyId, LeasingCompanyMode });
    }
}
