/*
 * Groups the platform API's relative routes into nested static classes, one per resource, each
 * holding const strings. Every value starts with "api/" and has no leading slash, so under
 * standard URI resolution it is appended to a base address ending in "/" instead of replacing that
 * base's path. No route has a placeholder segment, so any id or query string must be added by the
 * caller. Because these are const, their values are compiled into calling assemblies, and a change
 * reaches those assemblies only after they are rebuilt.
 */
namespace Fleet.Constants
{
    /// <summary>
    /// The platform API's routes, relative to IProductEnvironment.BaseAPIAddress.
    /// </summary>
    public static class ApiConstants
    {
        /// <summary>
        /// Holds only the login route; the password routes share the api/identity prefix but live
        /// under Password.
        /// </summary>
        public static class AspNetUsers
        {
            public const string Login = "api/identity/login";
        }

        /// <summary>
        /// FileUploadOnBlob sits under api/blob rather than under this class's api/appconfiguration
        /// prefix.
        /// </summary>
        public static class AppConfiguration
        {
            public const string FileUploadOnBlob = "api/blob/upload";
            public const string Base = "api/appconfiguration";
        }

        public static class Logs
        {
            public const string Get = "api/logs";
        }

        /// <summary>
        /// Holds a single route for reading settings.
        /// </summary>
        public static class Setting
        {
            public const string GetSettingValue = "api/setting";
        }

        /// <summary>
        /// Dashboard and Status each extend Base by one segment.
        /// </summary>
        public static class Booking
        {
            public const string Base = "api/booking";
            public const string Dashboard = "api/booking/dashboard";
            public const string Status = "api/booking/status";
            /// <summary>
            /// Same string as Base and as BookingLeasingReturn.Booking; the constants are separate,
            /// so moving the route means editing all three.
            /// </summary>
            public const string PatchBooking = "api/booking";
        }

        public static class BookingAdditionalService
        {
            public const string Base = "api/bookingadditionalservice";
        }

        /// <summary>
        /// ByDate extends Base by one segment.
        /// </summary>
        public static class SharedBookingLink
        {
            public const string Base = "api/sharedbookinglink";
            public const string ByDate = "api/sharedbookinglink/bydate";
        }

        public static class Garage
        {
            public const string SendBookingLink = "api/garage/sendbookinglink";
            public const string Search = "api/garage/search";
            public const string ByEmail = "api/garage/email";
        }

        /// <summary>
        /// Most routes extend Base; BookingInvoiceHistory and BookingRefuelInvoiceHistory point to
        /// the separate resources api/bookinginvoice and api/refuelinvoice.
        /// </summary>
        public static class CompanyVehicle
        {
            public const string UpcomingServiceReminder = "api/companyvehicle/upcomingservicereminder";
            public const string ContractExpiry = "api/companyvehicle/contractexpiry";
            public const string UpcomingInspection = "api/companyvehicle/upcominginspection";
            public const string Base = "api/companyvehicle";
            public const string Unassigned = "api/companyvehicle/unassigned";
            public const string Manager = "api/companyvehicle/manager";
            public const string ExportVehicle = "api/companyvehicle/export";
            /// <summary>
            /// Ends in "unassign", which differs from Unassigned's "unassigned", so these are two
            /// distinct routes.
            /// </summary>
            public const string UnassignedEmployee = "api/companyvehicle/unassign";
            public const string AddToManagerVehicle = "api/companyvehicle/addtomanager";
            public const string RemoveFromManagerVehicle = "api/companyvehicle/removefrommanager";
            public const string WheelSize = "api/companyvehicle/wheelsize";
            public const string BookingInvoiceHistory = "api/bookinginvoice";
            public const string BookingRefuelInvoiceHistory = "api/refuelinvoice";
            public const string Search = "api/companyvehicle/search";
        }

        /// <summary>
        /// ById resolves to api/employee/user rather than to Base with an id appended.
        /// </summary>
        public static class Employee
        {
            public const string LicenseExpiry = "api/employee/licenseexpiry";
            public const string Base = "api/employee";
            public const string Search = "api/employee/search";
            public const string ById = "api/employee/user";
        }

        /// <summary>
        /// ById follows the same "/user" pattern as Employee.ById.
        /// </summary>
        public static class Manager
        {
            public const string ActionBoardCount = "api/manager/actionboardcount";
            public const string Base = "api/manager";
            public const string Company = "api/manager/company";
            public const string ById = "api/manager/user";
        }

        public static class MetaData
        {
            public const string Base = "api/metadata/name";
            /// <summary>
            /// This is Base with the name CarStatus appended, and it is the only route in this file
            /// with uppercase letters, which matters if the server matches paths by case.
            /// </summary>
            public const string CarStatus = "api/metadata/name/CarStatus";
            public const string Keys = "api/metadata/keys";
            public const string Get = "api/metadata";
        }

        /// <summary>
        /// Distance nests under the postcode route, while City and State are separate top-level
        /// resources.
        /// </summary>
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
            /// <summary>
            /// Same path as GetById, Company.Base and CompanyInformation.Base; these constants
            /// differ only in name.
            /// </summary>
            public const string PatchById = "api/company";
            /// <summary>
            /// ContractSetting and ApproveSetting are top-level resources, not children of
            /// api/company.
            /// </summary>
            public const string ContractSetting = "api/contractsetting";
            public const string ApproveSetting = "api/approvesetting";
            // A company's settings are kept on its own row.
            public const string Services = "api/companyservice/services";
            /// <summary>
            /// SaveServices is Services without its trailing /services segment, and
            /// SaveDesignationServices relates to DesignationServices the same way.
            /// </summary>
            public const string SaveServices = "api/companyservice";
            public const string DesignationServices = "api/designationservice/services";
            public const string SaveDesignationServices = "api/designationservice";
            public const string FixedServicesPrices = "api/fixedserviceprice";
            public const string Service = "api/service";
        }

        /// <summary>
        /// Invoice uses the companyinvoice resource, while WithClients and Clients extend Base.
        /// </summary>
        public static class Company
        {
            public const string Base = "api/company";
            public const string Invoice = "api/companyinvoice";
            public const string WithClients = "api/company/withclients";
            public const string Clients = "api/company/clients";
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

        /// <summary>
        /// Base and Service share the companyremindersetting prefix; ServiceCode, ServiceReminder
        /// and NewsLetter each use their own top-level resource.
        /// </summary>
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

        public static class ManagerAddress
        {
            public const string Base = "api/manageraddress";
        }

        public static class AspNetRoles
        {
            public const string Base = "api/roles";
        }

        /// <summary>
        /// Reset and Set both sit under api/identity, like AspNetUsers.Login.
        /// </summary>
        public static class Password
        {
            public const string Reset = "api/identity/resetpassword";
            public const string Set = "api/identity/password";
        }

        public static class Email
        {
            public const string Welcome = "api/email/welcome";
        }

        public static class CompanyDesignation
        {
            public const string Base = "api/companydesignation";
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
            /// <summary>
            /// ByNatcode uses api/vehicledetail, outside this class's vehiclemodelvariant prefix.
            /// </summary>
            public const string ByNatcode = "api/vehicledetail";
        }

        public static class VehicleUsers
        {
            public const string Base = "api/vehicleusers";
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

        public static class VehicleDocument
        {
            public const string Base = "api/vehicledocument";
            /// <summary>
            /// BookingDocuments extends Base with /booking.
            /// </summary>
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

        public static class ProductGroup
        {
            public const string Base = "api/productgroup";
        }

        /// <summary>
        /// Five routes share the api/accidentdamage prefix: scene, questions, reason, police report
        /// and other party.
        /// </summary>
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

        public static class BookingRecommendation
        {
            public const string Approve = "api/bookingrecommendation/approve";
        }

        /// <summary>
        /// Brand and brand category are separate top-level resources, not nested paths.
        /// </summary>
        public static class Tyre
        {
            public const string BrandCategory = "api/tyrebrandcategory";
            public const string Brand = "api/tyrebrand";
        }

        /// <summary>
        /// Overlaps Company: Base and Clients hold the same strings as Company.Base and
        /// Company.Clients, while the logo, invoice and export routes add their own segments.
        /// </summary>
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

        /// <summary>
        /// Invoices uses the recurringfeeinvoice resource, apart from the company invoice routes
        /// under Company and CompanyInformation.
        /// </summary>
        public static class RecurringFee
        {
            public const string Invoices = "api/recurringfeeinvoice";
        }

        public static class Damage
        {
            public const string PortalLink = "api/damage/portallink";
        }

        /// <summary>
        /// Booking points to api/booking, the same string as Booking.Base, not to a child of this
        /// class's Base.
        /// </summary>
        public static class BookingLeasingReturn
        {
            public const string Base = "api/bookingleasingreturn";
            public const string Booking = "api/booking";
        }

        public static class GarageBooking
        {
            public const string Base = "api/garagebooking";
        }

        public static class DocumentsAndItems
        {
            public const string Base = "api/documentsanditems";
        }

        public static class ReplacementMobility
        {
            public const string Base = "api/replacementmobility";
            /// <summary>
            /// Invoice extends Base with /invoice.
            /// </summary>
            public const string Invoice = "api/replacementmobility/invoice";
        }

        public static class CollectionDeliveryTimeSlot
        {
            public const string Base = "api/collectiondeliverytimeslot";
        }

        public static class BookingAuthorizedUser
        {
            public const string Base = "api/bookingauthorizeduser";
        }

        /// <summary>
        /// PickUp and DropOff share the api/concierge prefix, and this class has no Base route.
        /// </summary>
        public static class Concierge
        {
            public const string PickUp = "api/concierge/pickup";
            public const string DropOff = "api/concierge/dropoff";
        }

        public static class Order
        {
            public const string Base = "api/order";
        }

        public static class EmployeeAddress
        {
            public const string Base = "api/employeeaddress";
        }

        public static class BookingAddress
        {
            public const string Base = "api/bookingaddress";
        }

        public static class BookingWheelHotelAddress
        {
            public const string Base = "api/bookingwheelhoteladdress";
            /// <summary>
            /// Booking extends Base with /booking.
            /// </summary>
            public const string Booking = "api/bookingwheelhoteladdress/booking";
        }

        /// <summary>
        /// GetByMediaName lives under api/booking/media, not under BookingMedia.Base, which is
        /// api/bookingmedia.
        /// </summary>
        public static class MediaAPI
        {
            public const string GetByMediaName = "api/booking/media";
        }

        /// <summary>
        /// Holds the single tracker route for this resource.
        /// </summary>
        public static class BookingCallFlowTimelineMaster
        {
            public const string Tracker = "api/bookingcallflowtimelinemaster/tracker";
        }
    }
}
