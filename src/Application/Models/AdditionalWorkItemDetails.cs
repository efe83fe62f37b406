/*
 * Display data for one additional work item: its approval state and comment, the service, the
 * priority and the price.
 */
namespace Application.Models
{
    public class AdditionalWorkItemDetails
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool? IsApproved { get; set; }
        public string ApproveRejectComment { get; set; }
        /// <summary>
        /// This flag is not nullable, so it reads false when not set, unlike the nullable
        /// IsApproved above.
        /// </summary>
        public bool ApproveRejectEnable { get; set; }

        public string Service { get; set; }

        public string Priority { get; set; }

        public decimal? Price { get; set; }
    }
}
