/*
 * One tree node with text, icon, CSS class, URL and type. ParentId is nullable, and HasChildren is
 * a separate flag that nothing here derives.
 */
namespace Application.Models
{
    public class TreeViewModel
    {
        public int Id { get; set; }
        public string Text { get; set; }
        public bool HasChildren { get; set; }
        public int? ParentId { get; set; }
        public string Type { get; set; }
        public string Url { get; set; }
        public string Icon { get; set; }
        public string CssClass { get; set; }
        public string MyImageUrl { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null unless a caller assigns null.
        /// </summary>
        public List<string> SiblingUrls { get; set; } = new List<string>();
    }
}
