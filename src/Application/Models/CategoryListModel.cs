/*
 * Wraps a list of CategoryModel items, which is null until it is assigned.
 */
namespace Application.Models
{
    public class CategoryListModel
    {
        public List<CategoryModel> CategoryModels { get; set; }
    }
}
