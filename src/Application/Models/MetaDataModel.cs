namespace Application.Models
{
    public class MetaDataModel
    {
        public string MetadataValue { get; set; }
        public string DisplayValue { get; set; }
        public string MetadataName { get; set; }
        public int Id { get; set; }
    }
}
