namespace Application.Models
{
    public class MetaDataModel
    {
        public string DisplayValue { get; set; }
        public string MetadataValue { get; set; }
    }
}
