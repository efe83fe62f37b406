/*
 * One metadata entry: a name, a stored value and display text, an id, and an optional sort order.
 * For rendering it also carries image URL, CSS class and visibility strings and a loader flag.
 */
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

        public string ImageCSSClass { get; set; }

        public string ImageVisible { get; set; }

        public string LayerVisible { get; set; }

        public bool ImageLoader { get; set; }
    }
}
