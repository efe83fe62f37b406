using Application.Models;
using Blazored.LocalStorage;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Services;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

namespace Fleet.Pages.FleetBookings;

[Authorize]
public partial class OrderBooked : OrderBookedBase
{
}
