/*
 * One uploaded chunk: raw bytes, chunk and file ids, MIME type, document name, and a flag marking
 * the upload complete.
 */
namespace Application.Models
{
    public class UploadDetails
    {
        public byte[] ChunkData { get; set; }
        public string OriginalChunkId { get; set; }
        public bool IsCompleted { get; set; }
        public string FileId { get; set; }
        public string FileMimeType { get; set; }
        public string DocumentName { get; set; }
    }
}
