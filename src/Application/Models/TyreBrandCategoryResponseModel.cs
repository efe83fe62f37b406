/*
 * One tyre brand category: an id and a name.
 */
namespace Application.Models
{
    public class TyreBrandCategoryResponseModel
    {
        public int Id { get; set; }
        public string CategoryName { get; set; }
    }
}
