/*
 * Uploads a file to blob storage through the platform API and gives back the stored path.
 * UploadFileToBlobAsync sends folder, file id, name, bytes and MIME type in one post to the
 * FileUploadOnBlob route and reads the answer as an AzureBlobStorageModel.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Environments;
using Fleet.Resources.Common;
using Infrastructure.Managers;
using Microsoft.Extensions.Localization;

namespace Fleet.Helper
{
    public class ImageHelper : IImageHelper
    {
        private readonly IServices _apiServices;

        public ImageHelper(IServices apiServices, IStringLocalizer<ResourceCommon> localizer)
        {
            _apiServices = apiServices;
            Localizer = localizer;
        }

        public IStringLocalizer<ResourceCommon> Localizer { get; set; }

        /// <summary>
        /// Stores the file in the blob storage under the folder and gives back its address.
        /// </summary>
        public async Task<string> UploadFileToBlobAsync(string FolderName, string fileId, string fileName, byte[] fileData, string fileMimeType, IProductEnvironment ProductEnvironment)
        {
            var result = await _apiServices.Post<AzureBlobStorageModel>(ApiConstants.AppConfiguration.FileUploadOnBlob,
                new { FolderName, FileId = fileId, FileName = fileName, FileData = fileData, FileMimeType = fileMimeType });
            // A result whose Succeeded is false, or one with null Data, gives null instead of a
            // path, so callers must check for null.
            return result.Succeeded ? result.Data?.FilePath : null;
        }
    }
}
