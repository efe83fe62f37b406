namespace Application.Models
{
    public class AzureBlobStorageModel
    {
        public string FilePath { get; set; }
    }
}
