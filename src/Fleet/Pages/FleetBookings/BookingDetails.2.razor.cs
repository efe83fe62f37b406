using ANT = AntDesign;
using Application.Filter;
using Application.Request;
using Application.Services;
using CoreLibrary.Models;
using Fleet.Environments;
using Fleet.Helpers;
using Fleet.Pages.FleetBookings.Components;
using Fleet.Pages.Tyres;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services.Contracts;
using Fleet.Shared;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Microsoft.Extensions.Localization;
using System.ComponentModel.DataAnnotations;
using System.Net.Http.Json;
using Telerik.Blazor.Components;
using Application.Services.ServicesBadge;
using Application.Requests.ServiceBadge;
using Application.Response;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.Blazor;
using Application.Responses.Identity;
using Application.Responses;
using Models = Application.Models;
using Service = Application.Models.Service;
using Microsoft.Extensions.Options;
using Application.Models;
using Application.Responses.Invoice;
using Application.Requests.Invoices;

namespace Fleet.Pages.FleetBookings
{
    [Authorize]
    [Route("/booking-details/{BookingId}/{BookingType}")]
    [Route("/booking-details/{BookingId}/")]

    public partial class BookingDetails: BookingDetailsBase
    {
        #region Parameters
        [Inject] IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        #endregion
    }
}
