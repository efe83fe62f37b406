/*
 * Paged binding-document lookup keyed by an int company id.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface;

public interface IBindingDocumentService : IService
{
    Task<PaginatedResult<T>> GetByCompanyId<T>(BaseModel baseModel, int companyId);
}
