/*
 * The approval decision and comment for one recommendation item, identified by Id.
 */
namespace Application.Models
{
    public class BookingRecommendationItems
    {
        public int Id { get; set; }
        public bool? IsApproved { get; set; }
        public string ApproveRejectComment { get; set; }
    }
}
