/*
 * Holds the state of the page that adds an authorized user. It keeps the
 * BookingAuthorizedUserModel being edited, the ContryCodes map and the IDTypes and
 * DriverLicenseClasses lists for its choices, and loader and editable flags.
 */
using Application.Models;

namespace Fleet.Pages.FleetBookings
{
    public class AssingCollectionDeliveryUsersView
    {
        public string PageName { get; set; } = "AssingCollectionDeliveryUsers";
        public string PageHeader { get; set; } = "add-authorized-user";
        public bool Loader { get; set; }
        public bool IsFormEditatble { get; set; } = true;
        public BookingAuthorizedUserModel BookingAuthorizedUser { get; set; } = new BookingAuthorizedUserModel();
        public Dictionary<string, string> ContryCodes { get; set; } = new Dictionary<string, string>();
        /// <summary>
        /// contryCode is a field, unlike the properties around it, and starts as "49".
        /// </summary>
        public string contryCode = "49";
        public List<MetaDataModel> IDTypes { get; set; } = new List<MetaDataModel>();
        public List<MetaDataModel> DriverLicenseClasses { get; set; } = new List<MetaDataModel>();
    }
}
