/*
 * Carries one file through blob storage: its identity and naming fields, media metadata, page and
 * action names, and chunk fields for moving data in pieces.
 */
namespace Application.Models
{
    public class AzureBlobStorageModel
    {
        public string FilePath { get; set; }
        public int Id { get; set; }
        public int BookingId { get; set; }
        public string FileId { get; set; }
        public string FileName { get; set; }
        public string FileMimeType { get; set; }
        public string ImageUrl { get; set; }
        public bool ImageLoader { get; set; }
        public bool IfAddNewToExistingKey { get; set; }
        public string MediaCategoryKeyName { get; set; }
        public string MediaTakenAtLocation { get; set; }
        public string MediaUserType { get; set; }
        public string MetadataDisplyValue { get; set; }
        public int PhotoNo { get; set; }

        /// <summary>
        /// Raw bytes of the current piece, which travel with OriginalChunkId, ChunkId, IsCompleted
        /// and Size below.
        /// </summary>
        public byte[] ChunkData { get; set; }

        public string OriginalChunkId { get; set; }

        public string ChunkId { get; set; }

        /// <summary>
        /// This is a plain bool, so it is false unless a sender sets it, and readers cannot tell an
        /// unset value from an explicit false.
        /// </summary>
        public bool IsCompleted { get; set; }

        /// <summary>
        /// Size is a long, so values beyond the int limit of 2,147,483,647 still fit.
        /// </summary>
        public long Size { get; set; }

        public string MediaType { get; set; }

        public string PageName { get; set; }

        public string ActionName { get; set; }

        public string FolderName { get; set; }

        /// <summary>
        /// A second byte array, held separately from ChunkData.
        /// </summary>
        public byte[] displayImage { get; set; }
    }
}
