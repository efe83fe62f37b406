/*
 * Holds calls shared across screens: metadata lists fetched by key name, and upload and removal of
 * booking media. All of them are delegated to the injected IServices client.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;

namespace Fleet.Services.Implementation
{
    public class CommonService : ICommonService
    {
        private readonly IServices _apiServices;

        public CommonService(IServices apiServices)
        {
            _apiServices = apiServices;
        }

        /// <summary>
        /// The key name is interpolated into the route as a path segment exactly as given, so a key
        /// of vehicletype yields {Keys}/vehicletype.
        /// </summary>
        public Task<PaginatedResult<T>> GetMetadata<T>(BaseModel baseModel, string MetadataKeyName)
            => _apiServices.GetPaginatedResult<T>($"{ApiConstants.MetaData.Keys}/{MetadataKeyName}", baseModel.PageName, baseModel.ActionName);
        public Task<IResult<T>> PostToUploadFile<T>(AzureBlobStorageModel azureBlobStorageModel) => _apiServices.Post<T>(ApiConstants.BookingMedia.Base, azureBlobStorageModel);
        /// <summary>
        /// Removal sends baseModel.Id as text to the same BookingMedia route that uploads post to.
        /// </summary>
        public Task<IResult<T>> RemoveBookingMedia<T>(BaseModel baseModel) => _apiServices.Delete<T>(ApiConstants.BookingMedia.Base, baseModel.Id.ToString());
    }
}
