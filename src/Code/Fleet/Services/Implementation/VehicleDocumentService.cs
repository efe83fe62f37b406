/*
 * Handles vehicle document calls over the injected IServices: a paged listing by vehicle id,
 * upload, delete by integer id, and a vehicle's booking documents from a separate route.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class VehicleDocumentService : IVehicleDocumentService
    {
        private readonly IServices _apiServices;

        public VehicleDocumentService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// Paging values arrive here as strings and go into the filter unchanged beside VehicleId.
        /// </summary>
        public Task<PaginatedResult<T>> GetById<T>(BaseModel baseModel, string VehicleId, string PageNumber, string PageSize)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.VehicleDocument.Base, baseModel.PageName, baseModel.ActionName, new { VehicleId, PageNumber, PageSize });
        public Task<IResult<T>> Post<T>(UploadVehicleDocumentModel uploadVehicleDocumentModel)
            => _apiServices.Post<T>(ApiConstants.VehicleDocument.Base, uploadVehicleDocumentModel);
        /// <summary>
        /// The integer id becomes the string key, e.g. 14 becomes "14".
        /// </summary>
        public Task<IResult<T>> Delete<T>(BaseModel baseModel, int Id)
            => _apiServices.Delete<T>(ApiConstants.VehicleDocument.Base, Id.ToString());
        /// <summary>
        /// Goes to ApiConstants.VehicleDocument.BookingDocuments and sends no paging values.
        /// </summary>
        public Task<PaginatedResult<T>> GetBookingDocuments<T>(BaseModel baseModel, string VehicleId)
            => _apiServices.GetPaginatedResult<T>(ApiConstants.VehicleDocument.BookingDocuments, baseModel.PageName, baseModel.ActionName, new { VehicleId });
    }
}
