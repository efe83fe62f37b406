/*
 * Declares an import list by int company and client id, and a Post taking the same
 * UploadVehicleDocumentModel that IVehicleDocumentService.Post takes.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IImportUserVehicleService : IService
    {
        Task<PaginatedResult<T>> GetByClientIdOrCompanyId<T>(BaseModel baseModel, int CompanyId, int ClientId);
        Task<IResult<T>> Post<T>(UploadVehicleDocumentModel uploadVehicleDocumentModel);
    }
}
