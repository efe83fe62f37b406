/*
 * Pages a wheel-hotel listing and names the requesting page.
 */
namespace Application.Models
{
    public class SearchWheelHotelQuery
    {
        public string PageName { get; set; }
        public int PageNumber { get; set; }
        public int PageSize { get; set; }
    }
}
