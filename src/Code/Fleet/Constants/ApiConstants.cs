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

        public static class CompanyInformation
        {
            public const string Base = "api/company";
            public const string Clients = "api/company/clients";
            public const string UploadLogo = "api/company/uploadlogo";
            public const string UploadClientLogo = "api/company/uploadclientlogo";
            public const string ClientLogo = "api/company/clientlogo";
            public const string Invoices = "api/company/invoices";
            public const string InvoiceDetails = "api/company/invoicedetails";
            public const string ExportInvoices = "api/company/exportinvoice";
        }

        public static class CompanyDesignation
        {
            public const string Base = "api/companydesignation";
        }

        public static class Address
        {
            public const string PostCode = "api/address/postcode";
            public const string State = "api/address/state";
            public const string City = "api/address/city";
            public const string Distance = "api/address/distance";
        }

        public static class CompanyAddress
        {
            public const string Base = "api/companyaddress";
        }

        public static class MetaData
        {
            public const string Base = "api/metadata";
        }

        public static class RecurringFee
        {
            public const string Invoices = "api/recurringfeeinvoice";
        }

        public static class Damage
        {
            public const string PortalLink = "api/damage/portallink";
        }
    }
}
