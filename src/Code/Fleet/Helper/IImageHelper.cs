/*
 * Uploads file bytes to blob storage and returns a string. The environment settings are passed on
 * each call, and the common-resource localizer is settable.
 */
using Fleet.Environments;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;

namespace Fleet.Helper
{
    public  interface IImageHelper
    {
        IStringLocalizer<ResourceCommon> Localizer { get; set; }
        Task<string> UploadFileToBlobAsync(string FolderName,string fileId, string fileName, byte[] fileData, string fileMimeType, IProductEnvironment ProductEnvironment);
    }

}
