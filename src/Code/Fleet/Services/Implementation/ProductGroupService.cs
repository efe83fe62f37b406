/*
 * Lists product groups from ApiConstants.ProductGroup.Base through the injected IServices as a
 * paginated result. Only the BaseModel's PageName and ActionName are forwarded, with no filter
 * object.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ProductGroupService : IProductGroupService
    {
        private readonly IServices _apiServices;

        public ProductGroupService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> Get<T>(BaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.ProductGroup.Base, baseModel.PageName, baseModel.ActionName);
    }
}
