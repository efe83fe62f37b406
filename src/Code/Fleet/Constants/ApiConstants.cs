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

        public static class CompanySetting
        {
            // A company's settings are kept on its own row.
            public const string GetById = "api/company";
            public const string PatchById = "api/company";
            public const string Services = "api/companyservice/services";
            public const string SaveServices = "api/companyservice";
            public const string DesignationServices = "api/designationservice/services";
            public const string SaveDesignationServices = "api/designationservice";
            public const string FixedServicesPrices = "api/fixedserviceprice";
            public const string ContractSetting = "api/contractsetting";
        }

        public static class Company
        {
            public const string Base = "api/company";
            public const string Invoice = "api/companyinvoice";
        }

        public static class CompanyDesignation
        {
            public const string Base = "api/companydesignation";
        }

        public static class MetaData
        {
            public const string Get = "api/metadata";
        }

        public static class Tyre
        {
            public const string BrandCategory = "api/tyrebrandcategory";
            public const string Brand = "api/tyrebrand";
        }
    }
}
