/*
 * A category with an id, a name, an optional sort order and a string activeCategory.
 */
namespace Application.Models
{
    public class CategoryModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int? SortBy { get; set; }
        public string activeCategory { get; set; }
    }
}
