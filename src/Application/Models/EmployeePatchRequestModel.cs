/*
 * Patch values for employee settings; IfShowPricesToEmployee is a string here, while
 * EmployeeSettingsModel holds it as a bool?.
 */
namespace Application.Models
{
    public class EmployeePatchRequestModel
    {
        public string IfShowPricesToEmployee { get; set; }
        public bool? CombineUvvWithInspection { get; set; }
        public decimal? UvvPriceWhenCombinedWithInspection { get; set; }
        public double? DefaultProfileDepth { get; set; }
    }
}
