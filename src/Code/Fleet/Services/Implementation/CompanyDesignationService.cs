using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CompanyDesignationService : ICompanyDesignationService
    {
        private readonly IServices _apiServices;

        public CompanyDesignationService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByCompanyId<T>(GetCompanyDesignationByCompanyIdQueryRequestModel getCompanyDesignationByCompanyIdQueryRequest)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyDesignation.Base, null, null, getCompanyDesignationByCompanyIdQueryRequest);
        public Task<IResult<T>> ById<T>(BaseModel baseModel, int? Id = null) => _apiServices.GetResult<T>(ApiConstants.CompanyDesignation.Base, baseModel.PageName, baseModel.ActionName, Id);
        public Task<IResult<T>> Post<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest) => _apiServices.Post<T>(ApiConstants.CompanyDesignation.Base, CreateCompanyDesignationCommandRequest);
        public Task<IResult<T>> Put<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest, int? Id = null)
            => _apiServices.Put<T>(ApiConstants.CompanyDesignation.Base, CreateCompanyDesignationCommandRequest, Id.ToString());
        public Task<IResult<T>> Delete<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest) => _apiServices.Post<T>($"{ApiConstants.CompanyDesignation.Base}/delete", CreateCompanyDesignationCommandRequest);
        public Task<PaginatedResult<T>> GetByCompanyIdForDropDown<T>(BaseModel baseModel, int CompanyClientId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.CompanyDesignation.Base, baseModel.PageName, baseModel.ActionName, new { CompanyId = CompanyClientId });

        private const string Route = ApiConstants.CompanyDesignation.Base;
    }
}
