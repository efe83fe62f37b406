/*
 * Holds the additional work rows, starting as an empty list, and the total count the API reported.
 */
using Application.Models;

namespace Fleet.Pages.AdditionalService
{
    public class AdditionalServicesListView
    {
        public List<GetAdditionalWorkByBookingIdResponseModel> GetAdditionalWorkByBookingIdResponse { get; set; } = new List<GetAdditionalWorkByBookingIdResponseModel>();
        public int TotalRecord { get; set; }
    }
}
