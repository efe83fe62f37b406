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

        public static class MetaData
        {
            public const string Base = "api/metadata";
            public const string Keys = "api/metadata/keys";
        }

        public static class LeasingCompany
        {
            public const string Base = "api/leasingcompany";
        }

        public static class ProductGroup
        {
            public const string Base = "api/productgroup";
        }

        public static class Address
        {
            public const string PostCode = "api/postcode";
            public const string City = "api/city";
            public const string State = "api/state";
            public const string Distance = "api/postcode/distance";
        }

        public static class AccidentDamage
        {
            public const string Scene = "api/accidentdamage/scene";
            public const string Questions = "api/accidentdamage/questions";
            public const string Reason = "api/accidentdamage/reason";
            public const string PoliceReport = "api/accidentdamage/policereport";
            public const string OtherParty = "api/accidentdamage/otherparty";
        }

        public static class BookingMedia
        {
            public const string Base = "api/bookingmedia";
        }

        public static class BookingTracker
        {
            public const string Base = "api/bookingtracker";
        }

        public static class BookingRecommendation
        {
            public const string Approve = "api/bookingrecommendation/approve";
        }
    }
}
