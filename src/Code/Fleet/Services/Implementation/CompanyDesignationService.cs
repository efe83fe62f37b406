/*
 * Manages the designations defined for a company through IServices on one route. It covers
 * paginated lists by company, single reads by id, and create, update and delete of a designation
 * model.
 */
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

        private const string Route = ApiConstants.CompanyDesignation.Base;

        /// <summary>
        /// Only CompanyId is lifted from the request model into the parameter object; the model's
        /// page and action names label the call.
        /// </summary>
        public Task<PaginatedResult<T>> GetByCompanyId<T>(GetCompanyDesignationByCompanyIdQueryRequestModel getCompanyDesignationByCompanyIdQueryRequest)
            => _apiServices.GetPaginatedResult<T>(Route, getCompanyDesignationByCompanyIdQueryRequest.PageName, getCompanyDesignationByCompanyIdQueryRequest.ActionName,
                new { getCompanyDesignationByCompanyIdQueryRequest.CompanyId });
        /// <summary>
        /// The nullable Id defaults to null and is passed to GetResult unchanged.
        /// </summary>
        public Task<IResult<T>> ById<T>(BaseModel baseModel, int? Id = null) => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, Id);
        public Task<IResult<T>> Post<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest) => _apiServices.Post<T>(Route, CreateCompanyDesignationCommandRequest);
        /// <summary>
        /// The nullable Id is turned into text for Put, whereas Delete below takes its identifier
        /// from the model's own Id.
        /// </summary>
        public Task<IResult<T>> Put<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest, int? Id = null)
            => _apiServices.Put<T>(Route, CreateCompanyDesignationCommandRequest, Id.ToString());
        public Task<IResult<T>> Delete<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest)
            => _apiServices.Delete<T>(Route, CreateCompanyDesignationCommandRequest.Id.ToString());
        /// <summary>
        /// This is the dropdown form of GetByCompanyId: CompanyClientId is sent under the name
        /// CompanyId, so a client company's id filters the same route.
        /// </summary>
        public Task<PaginatedResult<T>> GetByCompanyIdForDropDown<T>(BaseModel baseModel, int CompanyClientId)
            => _apiServices.GetPaginatedResult<T>(Route, baseModel.PageName, baseModel.ActionName, new { CompanyId = CompanyClientId });
    }
}
