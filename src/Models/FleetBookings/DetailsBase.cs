/*
 * Holds the state of a fleet booking details page in one object: the booking, its approval,
 * recommendations, statuses, service summary, time slots and the chosen authorized user. Every
 * reference member starts as a new instance, so reading it before anything is loaded does not hit
 * null.
 */
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Application.Models;
using System.Text.Encodings.Web;
using Telerik.DataSource.Extensions;
using Microsoft.AspNetCore.Components.Forms;
using System.Xml.Schema;
using static System.Net.WebRequestMethods;
using Telerik.Blazor;
using Telerik.DataSource;

namespace Fleet.Pages.FleetBookings;

public class DetailsView
{
    public ApproveFleetBookingModel ApproveFleetBooking { get; set; } = new ApproveFleetBookingModel();
    /// <summary>
    /// Nullable, so it starts as null, which is a third state apart from an explicit true or false.
    /// </summary>
    public bool? IsReplacementMobilityServiceSelected { get; set; }
    public BookingModel BookingModel { get; set; } = new BookingModel();
    public RecommendationDetails RecommendationDetails { get; set; } = new RecommendationDetails();

    public BookingSaveRecommendation BookingSaveRecommendation { get; set; } = new BookingSaveRecommendation();

    public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
    public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
   
    public GetBookingServiceSummaryModel getServiceSummaryModel = new GetBookingServiceSummaryModel();

    /// <summary>
    /// Drop-off and pickup slot lists are public fields rather than properties, and both start
    /// empty.
    /// </summary>
    public List<TimeSlotModel> DropOffTime = new List<TimeSlotModel>();

    public List<TimeSlotModel> PickupTime = new List<TimeSlotModel>();

    public BookingAuthorizedUserModel SelectedAuthorizedUser { get; set; } = new BookingAuthorizedUserModel();

    /// <summary>
    /// Starts true, so the full authorized user list is shown until something sets this to false.
    /// </summary>
    public bool DisplayAllAuthorizedUser { get; set; } = true;

}
