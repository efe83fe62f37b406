/*
 * Response carrying one state name string.
 */
namespace Application.Models
{
    public class GetStateByCountryIdResponseModel
    {
        public string Name { get; set; }
    }
}
