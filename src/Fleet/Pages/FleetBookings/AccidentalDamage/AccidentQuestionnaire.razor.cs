/*
 * Gives an authorized Blazor component its injected services: three string localizers, each tied
 * to a different resource type, and a product environment, all set by the framework before the
 * component first renders.
 */
using Application.Models.ResponseModel;
using Fleet.Resources.AccidentDamage;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Fleet.Environments;

namespace Fleet.Pages.FleetBookings.AccidentalDamage;

[Authorize]
public partial class AccidentQuestionnaire {

    [Inject]
    private IStringLocalizer<ResourceMainBookings> locMainBookings { get; set; }

    [Inject]
    private IStringLocalizer<ResourceDamage> loc { get; set; }

    [Inject]
    private IStringLocalizer<ResourceCommon> locCommon { get; set; }

    [Inject] private IProductEnvironment ProductEnvironment { get; set; }
}
