/*
 * One tyre brand: an id and a brand name.
 */
namespace Application.Models
{
    public class TyreBrandModel
    {
        public int Id { get; set; }
        public string BrandName { get; set; }
    }
}
