/*
 * Pairs a product group name with its nullable maximum agreed approval price.
 */
namespace Application.Models
{
    public class AgreedApprovalPriceByService
    {
        public string ProductGroupName { get; set; }
        public decimal? MaxAgreedApprovalPrice { get; set; }
    }
}
