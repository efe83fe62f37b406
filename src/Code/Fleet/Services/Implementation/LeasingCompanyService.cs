/*
 * Handles leasing company calls over the injected IServices, all on
 * ApiConstants.LeasingCompany.Base: two filtered listings, lookup by integer id, create, update
 * and delete. Updates and deletes turn the integer id into the string key IServices takes, e.g. 4
 * becomes "4".
 */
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

        /// <summary>
        /// A const alias for the base route, used by every method below it. As a const it can only
        /// hold a compile-time constant.
        /// </summary>
        private const string Route = ApiConstants.LeasingCompany.Base;

        /// <summary>
        /// PageName and ActionName are passed as null here. The query's lower-case fields are
        /// renamed, leasingCompanyName to Name and leasingMode to LeasingMode, and sent alongside
        /// CompanyId and the query's own paging values.
        /// </summary>
        public Task<PaginatedResult<T>> GetByCompanyId<T>(SearchLeasingCompanyQuery searchLeasingCompanyQuery, string CompanyId)
            => _apiServices.GetPaginatedResult<T>(Route, null, null, new
            {
                CompanyId,
                Name = searchLeasingCompanyQuery.leasingCompanyName,
                LeasingMode = searchLeasingCompanyQuery.leasingMode,
                searchLeasingCompanyQuery.PageNumber,
                searchLeasingCompanyQuery.PageSize
            });

        public Task<IResult<T>> GetLeasingCompany<T>(BaseModel baseModel, int Id) => _apiServices.GetResult<T>(Route, baseModel.PageName, baseModel.ActionName, Id);

        public Task<IResult<T>> Post<T>(LeasingCompanyModel leasingCompanyModel) => _apiServices.Post<T>(Route, leasingCompanyModel);

        public Task<IResult<T>> UpdateLeasingCompany<T>(LeasingCompanyModel leasingCompanyModel, int Id) => _apiServices.Put<T>(Route, leasingCompanyModel, Id.ToString());

        public Task<IResult<T>> DeleteLeasingCompany<T>(BaseModel baseModel, int Id) => _apiServices.Delete<T>(Route, Id.ToString());
    }
}
