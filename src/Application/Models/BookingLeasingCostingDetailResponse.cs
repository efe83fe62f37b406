/*
 * Leasing cost figures for a booking, each of them nullable: car valuation, the two appraiser
 * costs and the workshop repair estimate.
 */
namespace Application.Models
{
    public class BookingLeasingCostingDetailResponse
    {
        public decimal? CarValuationAmount { get; set; }
        public decimal? AppraiserMinorReportCost { get; set; }
        public decimal? AppraiserDamageCost { get; set; }
        public decimal? WorkShopEstimatedSmartRepairCost { get; set; }
    }
}
