using Application.Interfaces.Services;
using Application.Models;
using Application.Queries;
using Application.Responses;
using CoreLibrary.Domain.Utility;
using Fleet.ModelMapper;
using Fleet.Pages.Common;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using static Domain.Enums.Booking;
using static Domain.Enums.FleetImage;

namespace Fleet.Pages.CreateBooking;

[Route("/service-freetext")]
public partial class CALLALIODynamicBookingServiceText
{
    [Inject] private IStringLocalizer<Resources.Shared.ResourceNavMenu> locNav { get; set; }
    [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> locCommon { get; set; }
    [Inject] private IStringLocalizer<Resources.Bookings.ResourceMainBookings> localizer { get; set; }
    [Inject] private Fleet.Environments.IProductEnvironment ProductEnvironment { get; set; }
}
