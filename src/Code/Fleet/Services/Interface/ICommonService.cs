/*
 * Shared calls: paged metadata by key name, a file upload taking an AzureBlobStorageModel, and
 * booking media removal.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface;

public interface ICommonService : IService
{
    Task<PaginatedResult<T>> GetMetadata<T>(BaseModel baseModel, string MetadataKeyName);
    Task<IResult<T>> PostToUploadFile<T>(AzureBlobStorageModel azureBlobStorageModel);
    Task<IResult<T>> RemoveBookingMedia<T>(BaseModel baseModel);
}
