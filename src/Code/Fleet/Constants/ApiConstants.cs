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
            public const string Base = "api/metadata/name";
            public const string CarStatus = "api/metadata/name/CarStatus";
        }

        public static class CompanyVehicle
        {
            public const string Base = "api/companyvehicle";
            public const string Manager = "api/companyvehicle/manager";
            public const string ExportVehicle = "api/companyvehicle/export";
            public const string UnassignedEmployee = "api/companyvehicle/unassign";
            public const string AddToManagerVehicle = "api/companyvehicle/addtomanager";
            public const string RemoveFromManagerVehicle = "api/companyvehicle/removefrommanager";
            public const string WheelSize = "api/companyvehicle/wheelsize";
            public const string BookingInvoiceHistory = "api/bookinginvoice";
            public const string BookingRefuelInvoiceHistory = "api/refuelinvoice";
        }

        public static class DynamicPriceCalculator
        {
            public const string GetCarIdentification = "api/schwacke/caridentification";
        }

        public static class VehicleManufacture
        {
            public const string Base = "api/vehiclemanufacture";
        }

        public static class VehicleModel
        {
            public const string Base = "api/vehiclemodel";
        }

        public static class VehicleModelVariant
        {
            public const string Base = "api/vehiclemodelvariant";
            public const string ByNatcode = "api/vehicledetail";
        }

        public static class VehicleUsers
        {
            public const string Base = "api/vehicleusers";
        }

        public static class Employee
        {
            public const string Base = "api/employee";
        }

        public static class LeasingCompany
        {
            public const string Base = "api/leasingcompany";
        }

        public static class WheelHotel
        {
            public const string Base = "api/wheelhotel";
        }

        public static class ProductOwner
        {
            public const string Base = "api/productowner";
        }

        public static class Company
        {
            public const string Base = "api/company";
            public const string Clients = "api/company/clients";
        }

        public static class CompanyAddress
        {
            public const string Base = "api/companyaddress";
        }

        public static class VehicleDocument
        {
            public const string Base = "api/vehicledocument";
            public const string BookingDocuments = "api/vehicledocument/booking";
        }

        public static class BookingCheckListDocument
        {
            public const string Base = "api/bookingchecklistdocument";
        }

        public static class ImportUserVehicle
        {
            public const string Base = "api/importuservehicle";
        }
    }
}
