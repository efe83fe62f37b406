/*
 * Patch body for tyre and wheel settings: depth limits, sharing limit, rim size and default
 * profile depth as doubles, plus rim type, run-flat, brand category and brand ids. Every field is
 * nullable, so a request can leave any of them out.
 */
namespace Application.Models
{
    public class TyreAndWheelSettingsPatchRequestModel
    {
        public double? MinimumWinterTyreDepth { get; set; }
        public double? MinimumSummerTyreDepth { get; set; }
        public double? TyreApprovalSharingLimit { get; set; }
        public double? TyreRimSize { get; set; }
        public double? DefaultProfileDepth { get; set; }
        public int? TyreRimTypeId { get; set; }
        public int? TyreRunFlatId { get; set; }
        public int? TyreBrandCategoryId { get; set; }
        public int? TyreBrandId { get; set; }
    }
}
