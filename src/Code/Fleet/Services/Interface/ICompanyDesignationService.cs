/*
 * Company designations: a paged list by a company id request model, a single read, create, update
 * and delete, and a paged dropdown list by client id.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface ICompanyDesignationService : IService
    {
        Task<PaginatedResult<T>> GetByCompanyId<T>(GetCompanyDesignationByCompanyIdQueryRequestModel getCompanyDesignationByCompanyIdQueryRequest);
        /// <summary>
        /// Id defaults to null in ById and in Put, so both can be called without one.
        /// </summary>
        Task<IResult<T>> ById<T>(BaseModel baseModel, int? Id = null);
        Task<IResult<T>> Post<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest);
        Task<IResult<T>> Put<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest, int? Id = null);
        Task<IResult<T>> Delete<T>(CreateCompanyDesignationCommandRequestModel CreateCompanyDesignationCommandRequest);
        Task<PaginatedResult<T>> GetByCompanyIdForDropDown<T>(BaseModel baseModel, int CompanyClientId);
    }
}
