using Application.Interfaces.Services;
using Application.Models;
using Application.Wrappers;
using Fleet.Environments;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Resources.MasterBatch;
using Fleet.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using System.Diagnostics.Contracts;
using CustomerCreationModel = Fleet.Services.CustomerCreationModel;

namespace Fleet.Pages.FleetBookings
{
    public partial class CreateBookingAddress : CreateBookingAddressBase
    {
        [Inject] private IStringLocalizer<ResourceCommon> locCommon { get; set; }
        [Inject] private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }

    }
}
