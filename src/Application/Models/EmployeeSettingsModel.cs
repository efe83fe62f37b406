namespace Application.Models
{
    public class EmployeeSettingsModel
    {
        public bool IsUpcomingServicesWidgetEnabled { get; set; }
        public bool IsEmployeeLicenceExpiryWidgetEnabled { get; set; }
        public bool IsVehicleContractExpiryWidgetEnabled { get; set; }
    }
}
