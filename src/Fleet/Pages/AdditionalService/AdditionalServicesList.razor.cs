namespace Fleet.Pages.AdditionalService
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.Extensions.Localization;
    using System.ComponentModel.DataAnnotations;
    using Application;
    using Application.Validator;
    using Fleet.Resources.Bookings;
    using Fleet.Service;
    using Shared;
    using Telerik.Blazor.Components;
    using Fleet.Authentication;
    using Fleet.Common.Helper;
    using Resources.Common;
    using Resources.DataAnnotationResources;
    using Telerik.DataSource.Extensions;
    using Telerik.Blazor;
    using Constants.CommonProperty;
    using Fleet.Common;
    using Application.Models.Common;
    using Application.Models.DomainModel.Booking;
    using Application.Queries.Bookings;
    using Fleet.Resources.AdditionalService;
    using Application.Models.ResponseModel;
    using static Constants.Application.CommonEnumVariables;
    using Application.Models.RequestModel;
    using Infrastructure.Services;
    using Fleet.Environments;
    using Fleet.Resources.Vehicle;
    using static Common.ErrorLogService;
    using Application.Enums;
    using Fleet.Constants.Service;
    using Application.Models.MasterModel;
    using Fleet.Constants.Web;
    using Application.Models.RequestModel.Common;
    using Resources.Dashboard;
    using Application.Queries.Work_Service;
    using Application.Models.RequestModel.Work_Service;
    using System.Linq.Expressions;

    public partial class AdditionalServicesList
    {
        [Inject]
        private IStringLocalizer<ResourceMainBookings> localizer { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> locCommon { get; set; }

        [Inject]
        private IStringLocalizer<ResourceDashboard> locDashboard { get; set; }

        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }
    }
}
