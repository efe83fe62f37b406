/*
 * Holds one file for upload as raw bytes, together with its folder, name, id and MIME type
 * strings.
 */
namespace Application.Models
{
    public class FileUploadDetails
    {
        public string FolderName { get; set; }
        public string FileName { get; set; }
        public byte[] FileData { get; set; }
        public string FileId { get; set; }
        public string FileMimeType { get; set; }
    }
}
