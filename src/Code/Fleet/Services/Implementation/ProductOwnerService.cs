/*
 * Lists product owners from ApiConstants.ProductOwner.Base through the injected IServices. The
 * caller's PageNumber and PageSize go in the anonymous filter, and PageName and ActionName are
 * taken from the BaseModel.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class ProductOwnerService : IProductOwnerService
    {
        private readonly IServices _apiServices;

        public ProductOwnerService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> Get<T>(BaseModel baseModel, int PageNumber, int PageSize)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.ProductOwner.Base, baseModel.PageName, baseModel.ActionName, new { PageNumber, PageSize });
    }
}
