/*
 * One booking service line with name, price, item type and approval state. Two nullable approval
 * values, IsApproved and ModifyServiceIsApproved, sit beside two plain flags that enable or
 * disable the approve and reject controls.
 */
namespace Application.Models
{
    public class ServicesDetails
    {
        public int BookingServiceId { get; set; }
        public string ServiceName { get; set; }
        public bool? IsApproved { get; set; }
        public string ApproveRejectComment { get; set; }
        public bool ApproveRejectEnable { get; set; }
        public bool DisableApproveRejectButton { get; set; }

        public string ItemType { get; set; }

        public decimal? Price { get; set; }

        public bool? ModifyServiceIsApproved { get; set; }
    }
}
