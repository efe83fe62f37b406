using Application.Models;
using Microsoft.AspNetCore.Components.Forms;

namespace Fleet.Helper
{
    public class GetImageChunksHelper
    {
        /// <summary>
        /// The first chosen file's bytes, for showing it before it is uploaded.
        /// </summary>
        public async Task<AzureBlobStorageModel> GetChunksData(IReadOnlyList<IBrowserFile> files, object item, string pageName, int id, string number, int maxWidth, int maxHeight)
        {
            var file = files[0];
            using var stream = new MemoryStream();
            await file.OpenReadStream(1024 * 1024 * 10).CopyToAsync(stream);
            return new AzureBlobStorageModel { ChunkData = stream.ToArray(), FileName = file.Name, FileMimeType = file.ContentType, Id = id, PageName = pageName };
        }
    }
}
