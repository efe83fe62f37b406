namespace Application.Models
{
    public class MetaDataModel
    {
        public string MetadataName { get; set; }
        public string MetadataValue { get; set; }
        public string DisplayValue { get; set; }

        public int Id { get; set; }

        public string ImageUrl { get; set; }

        public int? SortBy { get; set; }
    }
}
