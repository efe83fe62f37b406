using Application.MockModels;
using Application.Models;
using Application.Models.Metadatas;
using Blazored.SessionStorage;
using Blazored.LocalStorage;
using Fleet.Services.IService.Account;
using Fleet.Services.IService.Booking;
using Fleet.Services.IService.Common;
using Fleet.Shared;
using Fleet.Shared.Modal;
using Infrastructure.Factory;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Telerik.Blazor;
using Transactions.Invoice.Queries.Requests;
using Microsoft.AspNetCore.Components.WebAssembly.Http;
using System.Timers;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using Fleet.Environments;

namespace Fleet.Pages.FleetBookings
{
    [Authorize]
    [Route("/concierge-booking")]
    public partial class WithConciergeBooking : WithConciergeBookingBase
    {
        [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IProductEnvironment ProductEnvironment { get; set; }
    }
}
