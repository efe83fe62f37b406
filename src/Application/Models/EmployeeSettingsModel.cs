/*
 * Employee settings: three widget switches as plain bools that default to false, plus nullable
 * values for price visibility, the Uvv combination and its price, and the default profile depth.
 */
namespace Application.Models
{
    public class EmployeeSettingsModel
    {
        public bool IsUpcomingServicesWidgetEnabled { get; set; }
        public bool IsEmployeeLicenceExpiryWidgetEnabled { get; set; }
        public bool IsVehicleContractExpiryWidgetEnabled { get; set; }
        public bool? IfShowPricesToEmployee { get; set; }
        public bool? CombineUvvWithInspection { get; set; }
        public decimal? UvvPriceWhenCombinedWithInspection { get; set; }
        public double? DefaultProfileDepth { get; set; }
    }
}
