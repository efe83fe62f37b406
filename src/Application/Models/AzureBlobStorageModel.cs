namespace Application.Models
{
    public class AzureBlobStorageModel
    {
        public string FilePath { get; set; }
        public int Id { get; set; }
        public string FolderName { get; set; }
        public string FileName { get; set; }
        public byte[] displayImage { get; set; }
        public string FileId { get; set; }
        public string FileMimeType { get; set; }
        public string MediaUserType { get; set; }
        public string MediaTakenAtLocation { get; set; }
    }
}
