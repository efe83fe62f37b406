using Application.Commands;
using Application.ExceptionHanlder;
using Application.Models;
using Application.Models.Common;
using Blazored.LocalStorage;
using Fleet.Enums;
using Fleet.Environments;
using Fleet.Extensions;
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
