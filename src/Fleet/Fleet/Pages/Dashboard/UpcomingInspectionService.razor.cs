/*
 * Backs a dashboard grid of upcoming vehicle inspections for the signed-in manager.
 * OnInitializedAsync takes the user id from the nameidentifier claim, or sends a user who is not
 * signed in to the root page. The Telerik grid calls ReadItems, which sets the paging fields and
 * calls GetUpcomingInspection. GetUpcomingInspection builds a request from the user id, the
 * session's CompanyId and those paging values, then stores the returned rows and total in shared
 * fields. ReadItems hands those rows to the grid, and two helpers navigate to vehicle and employee
 * pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.Dashboard
{
    public class UpcomingInspectionServiceBase : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] public ILogger<UpcomingInspectionServiceBase> Logger { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; }
        protected DisplayHelper DisplayHelper { get; set; }
        private readonly string pageName = "UpcomingInspection";
        [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; }
        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        private string AspNetUserId = string.Empty;
        /// <summary>
        /// Starts true so the page shows loading before the first fetch; each load sets it true
        /// again and clears it in its finally block.
        /// </summary>
        protected bool Loader = true;
        public int TotalRecord { get; set; }
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = ConstantVariables.PageSize;
        private int CompanyId;
        /// <summary>
        /// Replaced only by a successful load, so after a failed or unsuccessful call it still
        /// holds the previous rows.
        /// </summary>
        protected List<GetUpcomingInspectionModel> getUpcomingInspectionModels = new List<GetUpcomingInspectionModel>();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                var authState = await AuthenticationState;
                var user = authState?.User;

                if (user != null && user.Identity.IsAuthenticated)
                {
                    if (user.Identity.IsAuthenticated)
                    {
                        // Matches any claim whose type contains "nameidentifier"; if none exists,
                        // AspNetUserId stays empty and later loads send an empty manager id.
                        if (user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                        {
                            AspNetUserId = user.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
                        }
                    }
                }
                else
                {
                    // Reached when there is no authentication state or the user is not
                    // authenticated.
                    NavigationManager.NavigateTo("/", false, false);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task GetUpcomingInspection()
        {
            GetUpcomingInspectionModel request = new GetUpcomingInspectionModel();
            try
            {
                Loader = true;
                request.PageName = pageName;
                request.ActionName = "Load";
                request.ManagerAspNetUserId = AspNetUserId;
                // Read from session storage on every load rather than once, so the value is
                // whatever the session holds at the time of the call.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                request.CompanyId = CompanyId;
                request.PageNumber = PageNumber;
                request.PageSize = PageSize;
                // The helper returns the request, which is reassigned here so the service receives
                // the trimmed request.
                request = CoreLibrary.Helper.WhiteSpaceHelper.RtrimLtrim(request);
                var result = await CompanyVehicleService.GetUpcomingInspection<GetUpcomingInspectionModel>(request);

                // When the result did not succeed, nothing is updated. The rows and TotalRecord
                // keep their earlier values, and ReadItems passes those on to the grid.
                if (result.Succeeded)
                {
                    getUpcomingInspectionModels = result.Data;
                    TotalRecord = result.TotalCount;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetUpcomingInspection", JsonHelper.ToJson(new { AspNetUserId, CompanyId, request, getUpcomingInspectionModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success, failure and exception alike, so the loading indicator is always
                // cleared.
                Loader = false;
            }
        }

        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // With filters, the grid filters, sorts and pages in memory, so all rows are
                // fetched as one page. For example, if TotalRecord is 45 and the constant page
                // size is 10, Max gives 45, and page 1 of size 45 is requested. ToDataSourceResult
                // then applies the grid's request to those rows.
                if (args.Request.Filters.Count > 0)
                {

                    foreach (IFilterDescriptor FirstFilter in args.Request.Filters)
                    {
                        if (FirstFilter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            CompositeFilterDescriptor FilterDescriptors = FirstFilter as CompositeFilterDescriptor;
                            var value = ((FilterDescriptors.FilterDescriptors[0] as FilterDescriptor).Value).ToString();
                            var FirstCondition = (FilterDescriptors.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }

                    PageNumber = 1;
                    // TotalRecord here is the count from the previous load.
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await GetUpcomingInspection();
                    // Restores the normal size so later unfiltered reads use server paging again.
                    PageSize = ConstantVariables.PageSize;
                    var dataSourceResult = getUpcomingInspectionModels.ToDataSourceResult(args.Request);
                    args.Data = dataSourceResult.Data;
                    args.Total = dataSourceResult.Total;
                }
                else
                {
                    // Without filters, the server does the paging: the grid's page goes into the
                    // request, and args.Total uses the server's full count so the pager shows
                    // every page.
                    PageNumber = args.Request.Page;
                    await GetUpcomingInspection();                    
                    args.Data = getUpcomingInspectionModels;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ReadItems", JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected void ViewVehicle(int? VehicleId)
        {
            // A null VehicleId interpolates as an empty route segment.
            NavigationManager?.NavigateTo($"vehicledetailstab/{VehicleId}/upcoming-inspection-service", false, false);
        }

        protected void ViewEmployee(string AspnetUserId)
        {
            // Opens the employee page for the given user id.
            this.NavigationManager?.NavigateTo($"employee-information-update/{AspnetUserId}", false, false);
        }

    }
}
