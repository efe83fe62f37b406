/*
 * A file payload with its bytes, extension, storage folder name and display and media fields;
 * unlike the blob storage model it has no chunk fields.
 */
namespace Application.Models
{
    public class BlobFilePropertiesModel
    {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string FileId { get; set; }
        /// <summary>
        /// The whole file is held at once as a byte array, which is null until it is set.
        /// </summary>
        public byte[] FileData { get; set; }
        public string FileExtension { get; set; }
        public string FolderNameAsBookingNo { get; set; }
        public bool IfAddNewToExistingKey { get; set; }
        public bool ImageLoader { get; set; }
        public string ImageUrl { get; set; }
        public string MediaCategoryKeyName { get; set; }
        public string MediaTakenAtLocation { get; set; }
    }
}
