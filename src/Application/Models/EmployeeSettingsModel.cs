namespace Application.Models
{
    public class EmployeeSettingsModel
    {
        public bool? IfShowPricesToEmployee { get; set; }
        public bool? CombineUvvWithInspection { get; set; }
        public decimal? UvvPriceWhenCombinedWithInspection { get; set; }
        public double? DefaultProfileDepth { get; set; }
    }
}
