/*
 * A car model's numeric id and its name.
 */
namespace Application.Models
{
    public class CarModel
    {
        public int Id { get; set; }
        public string ModelName { get; set; }
    }
}
