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

        public static class Employee
        {
            public const string Base = "api/employee";
            public const string Search = "api/employee/search";
        }

        public static class Manager
        {
            public const string Base = "api/manager";
            public const string Company = "api/manager/company";
        }

        public static class ManagerAddress
        {
            public const string Base = "api/manageraddress";
        }

        public static class Address
        {
            public const string PostCode = "api/postcode";
            public const string City = "api/city";
            public const string State = "api/state";
        }

        public static class AspNetRoles
        {
            public const string Base = "api/roles";
        }

        public static class Password
        {
            public const string Reset = "api/identity/resetpassword";
            public const string Set = "api/identity/password";
        }

        public static class Email
        {
            public const string Welcome = "api/email/welcome";
        }

        public static class MetaData
        {
            public const string Base = "api/metadata";
        }

        public static class Company
        {
            public const string Base = "api/company";
            public const string WithClients = "api/company/withclients";
        }

        public static class CompanyAddress
        {
            public const string Base = "api/companyaddress";
        }

        public static class CompanyDesignation
        {
            public const string Base = "api/companydesignation";
        }

        public static class CompanyVehicle
        {
            public const string Base = "api/companyvehicle";
            public const string Unassigned = "api/companyvehicle/unassigned";
        }
    }
}
