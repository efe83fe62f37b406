/*
 * Holds the state behind a booked-order view: one booking, a list of booking statuses and a
 * notification component, each created up front so none starts null.
 */
using Application.Models;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public class OrderBookedView
    {
        public BookingModel BookingModel { get; set; } = new BookingModel();
        public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
    }
}
