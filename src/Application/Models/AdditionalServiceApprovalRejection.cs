/*
 * Carries one item's approval decision, comment, description and price; because IsApproved is
 * nullable, null is a third state beside true and false.
 */
namespace Application.Models
{
    public class AdditionalServiceApprovalRejection
    {
        public int Id { get; set; }
        public bool? IsApproved { get; set; }
        public string ApproveRejectComment { get; set; }
        public string Description { get; set; }
        public decimal? Price { get; set; }
    }
}
