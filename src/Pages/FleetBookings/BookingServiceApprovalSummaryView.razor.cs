/*
 * Holds state for a booking service approval summary: flags for button, change, loader and
 * processing states, the models it binds and two string settings. The three models start as empty
 * instances, so readers never see null for them.
 */
using System.Collections.Generic;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Telerik.SvgIcons;

namespace Fleet.Pages.FleetBookings
{
    public class BookingServiceApprovalSummaryView
    {
        public bool IsButtonDisabled { get; set; }

        public string PageName { get; set; } = "BookedServicesDetailsBase";

        public bool IsChangeServices { get; set; }

        public bool IsChangeEnabled { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        public Dictionary<bool, string> ServiceApprove { get; set; }

        /// <summary>
        /// Starts true, so anything that reads it sees loading until code clears it.
        /// </summary>
        public bool Loader { get; set; } = true;

        public GetBookingServiceSummaryModel getServiceSummaryModel = new GetBookingServiceSummaryModel();

        public BookingSaveRecommendation BookingSaveRecommendation { get; set; } = new BookingSaveRecommendation();

        public ApproveFleetBookingModel ApproveFleetBooking { get; set; } = new ApproveFleetBookingModel();

        /// <summary>
        /// These two settings start as empty strings rather than null.
        /// </summary>
        public string DiscountEnabled = string.Empty;
        public string DisplayFSLPriceToManagerEnabled = string.Empty;

        public bool PageProcessing { get; set; }
    }
}
