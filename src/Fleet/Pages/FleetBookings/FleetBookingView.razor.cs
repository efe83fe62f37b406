/*
 * Holds a fleet booking view's state: a company id, the bookings, a notification component and
 * company dropdown options, with every collection starting empty rather than null.
 */
using System.Collections.Generic;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor.Components;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.FleetBookings
{
    public class FleetBookingView
    {
        #region Properties
        public int CompanyId { get; set; }
        #endregion

        #region Objects
        /// <summary>
        /// Starts empty, so code can loop over it before any bookings are assigned.
        /// </summary>
        public List<FleetBooking> GetFleetBookings { get; set; } = new List<FleetBooking>();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { set; get; } = new List<GetAllCompanyForDropDownResponseModel>();
        #endregion
    }
}
