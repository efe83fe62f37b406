/*
 * Declares vehicle document calls: a paged list by vehicle id, upload, delete by int id, and the
 * documents of the vehicle's bookings.
 */
using Application.Models;
using Infrastructure.Wrapper;

namespace Fleet.Services.Interface
{
    public interface IVehicleDocumentService : IService
    {
        /// <summary>
        /// Page number and size are strings here, unlike the int paging in the other services.
        /// </summary>
        Task<PaginatedResult<T>> GetById<T>(BaseModel baseModel, string VehicleId, string PageNumber, string PageSize);
        Task<IResult<T>> Post<T>(UploadVehicleDocumentModel uploadVehicleDocumentModel);
        Task<IResult<T>> Delete<T>(BaseModel baseModel, int Id);
        Task<PaginatedResult<T>> GetBookingDocuments<T>(BaseModel baseModel, string VehicleId);
    }
}
