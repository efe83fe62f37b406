/*
 * One additional-work item of a booking with an optional labour cost. IsApproved is a nullable
 * bool, so it has three states: true, false and null.
 */
namespace Application.Models
{
    public class GetAdditionalWorkByBookingIdResponseModel
    {
        public int Id { get; set; }
        public int BookingId { get; set; }
        public string Description { get; set; }
        public decimal? LabourCost { get; set; }
        public bool DisableApproveRejectButton { get; set; }
        public bool? IsApproved { get; set; }
        public string ApproveRejectComment { get; set; }
        public bool ApproveRejectEnable { get; set; }
    }
}
