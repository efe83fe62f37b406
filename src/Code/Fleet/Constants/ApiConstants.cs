namespace Fleet.Constants
{
    /// <summary>
    /// The platform API's routes, relative to IProductEnvironment.BaseAPIAddress.
    /// </summary>
    public static class ApiConstants
    {
        public static class AspNetUsers
        {
            public const string Login = "api/identity/login";
        }

        public static class AppConfiguration
        {
            public const string FileUploadOnBlob = "api/blob/upload";
        }

        public static class Logs
        {
            public const string Get = "api/logs";
        }

        public static class Setting
        {
            public const string GetSettingValue = "api/setting";
        }

        public static class Booking
        {
            public const string Base = "api/booking";
            public const string Dashboard = "api/booking/dashboard";
        }

        public static class BookingAdditionalService
        {
            public const string Base = "api/bookingadditionalservice";
        }

        public static class SharedBookingLink
        {
            public const string Base = "api/sharedbookinglink";
            public const string ByDate = "api/sharedbookinglink/bydate";
        }

        public static class Garage
        {
            public const string SendBookingLink = "api/garage/sendbookinglink";
        }

        public static class CompanyVehicle
        {
            public const string UpcomingServiceReminder = "api/companyvehicle/upcomingservicereminder";
            public const string ContractExpiry = "api/companyvehicle/contractexpiry";
            public const string UpcomingInspection = "api/companyvehicle/upcominginspection";
        }

        public static class Employee
        {
            public const string LicenseExpiry = "api/employee/licenseexpiry";
        }

        public static class Manager
        {
            public const string ActionBoardCount = "api/manager/actionboardcount";
        }

        public static class CompanySetting
        {
            public const string Base = "api/companysetting";
        }

        public static class Company
        {
            public const string Base = "api/company";
        }
    }
}
