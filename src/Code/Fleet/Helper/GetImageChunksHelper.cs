using Application.Models;
using Microsoft.AspNetCore.Components.Forms;

namespace Fleet.Helper
{
    /// <summary>
    /// Reads a chosen picture, scaled down to the given size, ready for the upload.
    /// </summary>
    public class GetImageChunksHelper
    {
        public async Task<AzureBlobStorageModel> GetChunksData(IReadOnlyList<IBrowserFile> files, MetaDataModel item, string pageName, int bookingId, string bookingNo, int maxWidth, int maxHeight)
        {
            var file = await files[0].RequestImageFileAsync(files[0].ContentType, maxWidth, maxHeight);
            using var stream = new MemoryStream();
            await file.OpenReadStream(10 * 1024 * 1024).CopyToAsync(stream);
            return new AzureBlobStorageModel
            {
                FolderName = $"booking/{bookingId}",
                FileId = Guid.NewGuid().ToString(),
                FileName = files[0].Name,
                FileMimeType = files[0].ContentType,
                displayImage = stream.ToArray(),
            };
        }
    }
}
