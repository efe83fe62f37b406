/*
 * Fetches a paginated documents-and-items list from ApiConstants.DocumentsAndItems.Base through
 * the injected IServices. Only the PageName and ActionName carried by the BaseModel are forwarded,
 * with no filter object, and T is the row type the caller expects.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class DocumentsAndItemsService : IDocumentsAndItemsService
    {
        private readonly IServices _apiServices;

        public DocumentsAndItemsService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        public Task<PaginatedResult<T>> GetByDocumentsName<T>(BaseModel baseModel)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.DocumentsAndItems.Base, baseModel.PageName, baseModel.ActionName);
    }
}
