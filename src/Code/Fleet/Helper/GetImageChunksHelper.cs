/*
 * Copies the first picked browser file into memory and packs its bytes, name, content type and a
 * new random file id into an AzureBlobStorageModel whose folder is booking/{id}.
 */
using Application.Models;
using Microsoft.AspNetCore.Components.Forms;

namespace Fleet.Helper
{
    public class GetImageChunksHelper
    {
        /// <summary>
        /// Reads the first chosen file, ready for showing and for the upload into the record's folder.
        /// </summary>
        public async Task<AzureBlobStorageModel> GetChunksData(IReadOnlyList<IBrowserFile> files, MetaDataModel item, string pageName, int id, string number, int maxWidth, int maxHeight)
        {
            // Throws if files is empty; any further files are ignored.
            var file = files[0];
            using var stream = new MemoryStream();
            // The read limit is 10 × 1024 × 1024 = 10,485,760 bytes; a larger file makes the read
            // throw.
            await file.OpenReadStream(10 * 1024 * 1024).CopyToAsync(stream);
            return new AzureBlobStorageModel
            {
                Id = id,
                PageName = pageName,
                FolderName = $"booking/{id}",
                FileId = Guid.NewGuid().ToString(),
                FileName = file.Name,
                FileMimeType = file.ContentType,
                ChunkData = stream.ToArray(),
                displayImage = stream.ToArray(),
            };
        }
    }
}
