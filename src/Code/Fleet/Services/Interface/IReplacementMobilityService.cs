/*
 * Declares replacement mobility calls: the list for a booking id, one entry by string id, and
 * create, update, delete and invoice upload.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IReplacementMobilityService : IService
    {
        Task<PaginatedResult<T>> GetAll<T>(BaseModel baseModel, string BookingId);
        Task<IResult<T>> GetById<T>(BaseModel baseModel, string Id);
        Task<IResult<T>> Post<T>(ReplacementMobilityModel replacementMobilityModel);
        Task<IResult<T>> Put<T>(ReplacementMobilityModel replacementMobilityModel);
        /// <summary>
        /// Id defaults to null, so a caller may delete with the model alone.
        /// </summary>
        Task<IResult<T>> Delete<T>(ReplacementMobilityModel replacementMobilityModel, string Id = null);
        Task<IResult<T>> UploadInvoice<T>(UploadReplacementMobilityInvoiceModel uploadReplacementMobilityInvoiceModel);
    }
}
