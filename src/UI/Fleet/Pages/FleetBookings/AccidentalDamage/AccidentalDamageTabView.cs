using Application.Models;
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Represents the view model for the Accident Damage Details Tab view.
    /// </summary>
    public class AccidentalDamageTabView
    {
        /// <summary>
        /// Represents whether the Booking Info is visible or not.
        /// </summary>
        public bool IsBookingInfo { get; set; }
        public bool IsBookedServiceApprovalSummary { get; set; }
        public bool IsBookingTimeLine { get; set; }
        public string IsBookingInfoActive { get; set; }
        public string IsBookedServiceApprovalSummaryActive { get; set; }
        public string IsBookingTimeLineActive { get; set; }
        public bool? IsReplacementMobilityServiceSelected { get; set; }
        public bool IsBookingCancelConfirmDialogVisible { get; set; } = false;
        public EventCallback<bool> CancelBookingResponse { get; set; }

        /// <summary>
        /// Represents the variable to hold booking objects details
        /// </summary>
        public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();

        /// <summary>
        /// Represents a variable for holding cancel booking states.
        /// </summary>
        public List<string> CancelBookingStatus = new List<string>();

        /// <summary>
        /// Represents a variable for holding booking states.
        /// </summary>
        public List<BookingStatusModel> BookingStatus { get; set; } = new List<BookingStatusModel>();

        /// <summary>
        /// Represents a list for holding Booking status tab.
        /// </summary>
        public List<string> BookingStatusTab =  new List<string>();
        public string PageName { get; set; } = "AccidentalDamageTabBase";

        /// <summary>
        /// Represents whether the loader is visible or not.
        /// </summary>
        public bool Loader = true;
    }
}
