/*
 * Id and name pair for a product group.
 */
namespace Application.Models
{
    public class ProductGroupResponseModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
