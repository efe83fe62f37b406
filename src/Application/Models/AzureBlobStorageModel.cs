namespace Application.Models
{
    public class AzureBlobStorageModel
    {
        public string FilePath { get; set; }
        public byte[] ChunkData { get; set; }
        public string OriginalChunkId { get; set; }
        public string ChunkId { get; set; }
        public string FileId { get; set; }
        public bool IsCompleted { get; set; }
        public string FileMimeType { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
        public int Id { get; set; }
        public string MediaType { get; set; }
        public string PageName { get; set; }
        public string ActionName { get; set; }
    }
}
