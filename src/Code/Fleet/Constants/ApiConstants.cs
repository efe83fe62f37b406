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

        public static class MetaData
        {
            public const string Base = "api/metadata";
        }

        public static class Address
        {
            public const string PostCode = "api/postcode";
            public const string City = "api/city";
            public const string State = "api/state";
            public const string Distance = "api/postcode/distance";
        }

        public static class CompanySetting
        {
            // A company's settings are kept on its own row.
            public const string GetById = "api/company";
            public const string PatchById = "api/company";
            public const string ContractSetting = "api/contractsetting";
            public const string ApproveSetting = "api/approvesetting";
        }

        public static class Company
        {
            public const string Base = "api/company";
            public const string Invoice = "api/companyinvoice";
        }

        public static class CompanyAddress
        {
            public const string Base = "api/companyaddress";
            public const string AddressType = "api/companyaddress/addresstype";
        }

        public static class CommunicationPreferences
        {
            public const string Base = "api/communicationpreference";
        }

        public static class CompanyReminderSetting
        {
            public const string Base = "api/companyremindersetting";
            public const string Service = "api/companyremindersetting/service";
            public const string ServiceCode = "api/reminderservicecode";
            public const string ServiceReminder = "api/servicereminder";
            public const string NewsLetter = "api/newslettertemplate";
        }

        public static class ReminderAndAlertLog
        {
            public const string Base = "api/reminderandalertlog";
        }

        public static class EmailLog
        {
            public const string Base = "api/emaillog";
        }

        public static class BookingCallFlowTimelineMaster
        {
            public const string Tracker = "api/bookingcallflowtimelinemaster/tracker";
        }
    }
}
