namespace Application.Models
{
    public class AzureBlobStorageModel
    {
        public string FilePath { get; set; }
        public int Id { get; set; }
        public string ImageUrl { get; set; }
        public string MediaTakenAtLocation { get; set; }
    }
}
