/*
 * Backs a dashboard grid of vehicles whose contracts expire soon. It reads the company id from
 * session storage and the signed-in user from the cascading authentication state.
 * OnInitializedAsync captures the user's id, or navigates to the root when nobody is signed in.
 * The grid's read event calls ReadItems, which loads rows from the company vehicle service through
 * GetVehicleContractExpiry. Without grid filters, paging is done by the service; with filters, the
 * whole set is fetched and then filtered, sorted and paged in memory. Search and Clear reset the
 * page number and the grid state.
 */
namespace Fleet.Pages.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Application.Models;
    using Blazored.SessionStorage;
    using CoreLibrary.Helper;
    using Fleet.Constants;
    using Fleet.Constants.CommonProperty;
    using Fleet.Helper;
    using Fleet.Services.Interface;
    using Infrastructure.Wrapper;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Telerik.Blazor.Components;
    using Telerik.DataSource;
    using Telerik.DataSource.Extensions;

    /// <summary>
    /// Shared fields are written by both the init and read paths: AspNetUserId is set at startup
    /// and later sent with every query, and PageSize is widened during filtered reads.
    /// </summary>
    public class VehicleContractExpiryBase : ComponentBase
    {
        #region Inject
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        protected ILogger<Dashboard> Logger { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private ICompanyVehicleService CompanyVehicleService { get; set; }

        [Inject]
        private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> AuthenticationState { get; set; }
        #endregion

        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        protected DisplayHelper DisplayHelper { get; set; }

        private readonly string pageName = "Dashboard";

        /// <summary>
        /// Stays empty until OnInitializedAsync finds a nameidentifier claim, so a read before that
        /// sends an empty manager id.
        /// </summary>
        private string AspNetUserId = string.Empty;

        protected string CompanyId { get; set; }

        protected string Username = string.Empty;

        protected List<UpcomingContractExpiryModel> UpcomingContractExpiryList = new();

        /// <summary>
        /// Starts true so a loading state shows before the first fetch; GetVehicleContractExpiry
        /// sets it back to false in its finally block, even on failure.
        /// </summary>
        protected bool Loader = true;

        /// <summary>
        /// Holds the service's total row count, not the number of rows loaded.
        /// </summary>
        protected int TotalRecord { get; set; }

        protected TelerikGrid<UpcomingContractExpiryModel> GridRef { get; set; } = new TelerikGrid<UpcomingContractExpiryModel>();

        protected List<MetaDataModel> Filters { get; set; } = new List<MetaDataModel>();

        protected int PageNumber { get; set; } = 1;

        protected int PageSize { get; set; } = ConstantVariables.PageSize;

        protected string LicensePlateNumber { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                GridRef = new TelerikGrid<UpcomingContractExpiryModel>();
                this.DisplayHelper = new DisplayHelper(this.LocalizerComman);
                // Read here for logging; GetVehicleContractExpiry reads it again before each
                // query.
                CompanyId = await this.SessionStorage.GetItemAsync<string>("CompanyId");

                var authState = await AuthenticationState;

                if (authState.User != null && authState.User.Identity.IsAuthenticated)
                {
                    // Checking that a nameidentifier claim exists first keeps the First() call
                    // below from throwing; Username is null when there is no givenname claim.
                    if (authState.User.Identity.IsAuthenticated && authState.User.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                    {
                        this.Username = authState.User.Claims.Where(claim => claim.Type.Contains("givenname")).FirstOrDefault()?.Value;
                        this.AspNetUserId = authState.User.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                        await this.SessionStorage.SetItemAsync<string>("AspNetUserId", this.AspNetUserId);
                    }
                }
                else
                {
                    // Reached only when the user is missing or not authenticated.
                    this.NavigationManager.NavigateTo("/", forceLoad: false);
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { this.CompanyId, this.AspNetUserId }));
                this.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task GetVehicleContractExpiry()
        {
            VehicleContractExpiryQueryModel metaData = new VehicleContractExpiryQueryModel();

            try
            {
                this.Loader = true;

                // Read again on each call so every query uses the value currently in session
                // storage.
                CompanyId = await this.SessionStorage.GetItemAsync<string>("CompanyId");
                metaData.PageName = this.pageName;
                metaData.ActionName = "Load";

                metaData.ManagerAspNetUserId = AspNetUserId;

                metaData.PageNumber = this.PageNumber;
                metaData.PageSize = this.PageSize;

                metaData.LicensePlateNumber = this.LicensePlateNumber;

                // Convert.ToInt32 turns a null id into 0; a non-numeric id throws FormatException,
                // which the catch below logs.
                metaData.CompanyId = Convert.ToInt32(CompanyId);

                // The returned instance replaces metaData, so the service call and the error log
                // both see it.
                metaData = metaData.RtrimLtrim<VehicleContractExpiryQueryModel>();

                var result = await this.CompanyVehicleService.GetUpcomingContractExpiryVehicle<UpcomingContractExpiryModel>(metaData, AspNetUserId);

                // On a failed result, the list and total keep their values from the previous read.
                if (result.Succeeded)
                {
                    this.UpcomingContractExpiryList = result.Data;
                    this.TotalRecord = result.TotalCount;
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetVehicleContractExpiry), JsonHelper.ToJson(new { this.CompanyId, this.AspNetUserId, metaData, this.UpcomingContractExpiryList }));
                this.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                this.Loader = false;
            }
        }

        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // Filtered reads can't use the service's paging, because the filter must see every
                // row.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var data = filter as CompositeFilterDescriptor;
                            var value = ((data.FilterDescriptors)[0] as FilterDescriptor).Value.ToString();
                            var column = ((data.FilterDescriptors)[0] as FilterDescriptor).Member;
                        }
                    }

                    // Requests one page big enough for all rows. For example, after an unfiltered
                    // read with TotalRecord 250, the page size becomes 250 if that exceeds the
                    // constant. On a first read TotalRecord is 0, so the constant is used.
                    this.PageNumber = 1;
                    this.PageSize = Math.Max(this.TotalRecord, ConstantVariables.PageSize);
                    await this.GetVehicleContractExpiry();
                    // Restores the normal page size so later unfiltered reads page by the service
                    // again.
                    this.PageSize = ConstantVariables.PageSize;
                    // ToDataSourceResult applies the grid request's filters, sorts and page to the
                    // in-memory list, so Total counts only the matching rows.
                    var footerInfo = this.UpcomingContractExpiryList.ToDataSourceResult(args.Request);
                    args.Data = footerInfo.Data;
                    args.Total = footerInfo.Total;
                }
                else
                {
                    // Takes the page number the grid asked for; the service returns only that
                    // page.
                    PageNumber = args.Request.Page;
                    await GetVehicleContractExpiry();
                    args.Data = this.UpcomingContractExpiryList;
                    // Uses the service's total rather than the list length, so the pager shows
                    // every page while only one page of rows is held.
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { this.CompanyId, this.AspNetUserId, UpcomingContractExpiryList }));
                this.NotificationComponent.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Compares in lower case, so the key name matches whatever its casing.
            if (e.Key.ToLower() == "enter")
            {
                await this.Search();
            }
        }

        protected Task Clear()
        {
            this.LicensePlateNumber = string.Empty;
            this.PageNumber = 1;
            // SetStateAsync isn't awaited, so Clear finishes before the grid state is reset.
            this.GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        protected Task Search()
        {
            this.PageNumber = 1;
            // Keeps the current LicensePlateNumber, so the next read queries with it starting from
            // page 1.
            this.GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        protected void ViewVehicle(string VehicleId)
        {
            // Builds a relative route from the vehicle id with a fixed tab segment.
            this.NavigationManager?.NavigateTo("vehicledetailstab/" + VehicleId + "/vehicle-contract-expiry", forceLoad: false);
        }

        protected void ViewEmployee(string AspnetUserId)
        {
            // Builds a relative route from the given user id.
            this.NavigationManager?.NavigateTo("employee-information-update/" + AspnetUserId, forceLoad: false);
        }
    }
}
