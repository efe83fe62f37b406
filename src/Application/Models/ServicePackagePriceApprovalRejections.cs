/*
 * Records an approve or reject decision and comment for one item of a given type; IsApproved is
 * nullable, so it may be left unset.
 */
namespace Application.Models
{
    public class ServicePackagePriceApprovalRejections
    {
        public int Id { get; set; }
        public bool? IsApproved { get; set; }
        public string ApproveRejectComment { get; set; }

        public string ItemType { get; set; }
    }
}
