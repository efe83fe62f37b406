/*
 * Holds a single city name.
 */
namespace Application.Models
{
    public class CityByCountryIdResponseModel
    {
        public string Name { get; set; }
    }
}
