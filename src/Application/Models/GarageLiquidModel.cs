/*
 * A liquid's name with an optional decimal price.
 */
namespace Application.Models
{
    public class GarageLiquidModel
    {
        public string LiquidName { get; set; }
        public decimal? Price { get; set; }
    }
}
