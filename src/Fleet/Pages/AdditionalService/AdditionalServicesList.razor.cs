/*
 * Supplies a Blazor component with three string localizers, keyed by bookings, common and
 * dashboard resource types, and a product environment service, all set by dependency injection.
 */
namespace Fleet.Pages.AdditionalService
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Localization;
    using System.ComponentModel.DataAnnotations;
    using Application;
    using Fleet.Resources.Bookings;
    using Shared;
    using Telerik.Blazor.Components;
    using Fleet.Authentication;
    using Resources.Common;
    using Telerik.DataSource.Extensions;
    using Telerik.Blazor;
    using Constants.CommonProperty;
    using Fleet.Environments;
    using Resources.Dashboard;
    using System.Linq.Expressions;

    public partial class AdditionalServicesList
    {
        /// <summary>
        /// Blazor assigns [Inject] properties after constructing the component and before its
        /// lifecycle methods run, so they are still null inside a constructor.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<ResourceDashboard> locDashboard { get; set; }

        /// <summary>
        /// Blazor throws when no service is registered for an [Inject] property's type.
        /// </summary>
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }
    }
}
