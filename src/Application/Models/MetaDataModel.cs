namespace Application.Models
{
    public class MetaDataModel
    {
        public int Id { get; set; }
        public string MetadataValue { get; set; }
        public string DisplayValue { get; set; }
    }
}
