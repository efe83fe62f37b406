/*
 * A Blazor dashboard component that lists upcoming vehicle service reminders in a Telerik grid,
 * fetched from the company vehicle service. On initialization it builds the service-type filter
 * list, reads the signed-in user's claims, stores the user id in session storage and reads the
 * company id back from it, while unauthenticated users are sent to the root path. The grid's read
 * handler calls GetUpcomingServiceReminder, which builds a query from the shared paging,
 * service-type and plate-number fields and writes the returned rows and total back into shared
 * fields. Filter changes, Clear and Search update those fields and call SetStateAsync on the grid
 * so it reads again.
 */
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Dashboard;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.Dashboard
{
    /// <summary>
    /// UpcomingServiceReminderBase
    /// </summary>
    public class UpcomingServiceReminderBase : ComponentBase
    {
        #region ServiceInjection
        /// <summary>
        /// Navigation manager
        /// </summary>
        [Inject] NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Logger
        /// </summary>
        [Inject] public ILogger<UpcomingServiceReminderBase> Logger { get; set; }
        /// <summary>
        /// session storage service
        /// </summary>
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        /// <summary>
        /// company vehicle service
        /// </summary>
        [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; }
        /// <summary>
        /// Localizer
        /// </summary>
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        /// <summary>
        /// localizer
        /// </summary>
        [Inject] private IStringLocalizer<ResourceDashboard> Localizer { get; set; }

        #endregion
        #region CascadingParamterInjectionAndProperty

        /// <summary>
        /// Authentication
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; }
        #endregion

        /// <summary>
        /// Created in OnInitializedAsync from the common localizer; every catch block uses it to
        /// build the exception message shown in the notification.
        /// </summary>
        protected DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Kept as a string from session storage and converted to an int only when a query is
        /// built.
        /// </summary>
        public string CompanyId { get; set; }
        /// <summary>
        /// Filter changes, Clear and Search reach the grid through this reference with a
        /// null-conditional call, so a null reference is simply skipped.
        /// </summary>
        public TelerikGrid<UpcomingServiceReminderModel> GridRef { get; set; }
        #region Property
        /// <summary>
        /// Notification
        /// </summary>
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        /// <summary>
        /// Sent as PageName on every reminder query.
        /// </summary>
        private readonly string pageName = nameof(UpcomingServiceReminderBase);
        /// <summary>
        /// Filled from the nameidentifier claim; it stays empty when that claim is absent and is
        /// sent as ManagerAspNetUserId.
        /// </summary>
        private string AspNetUserId = string.Empty;
        protected string Username = string.Empty;
        protected bool Loader = true;
        /// <summary>
        /// Holds the rows from the last successful service call; a failed call leaves the previous
        /// rows in place.
        /// </summary>
        protected List<UpcomingServiceReminderModel> upcomingServiceReminderModels = new List<UpcomingServiceReminderModel>();
        /// <summary>
        /// Filled once by LoadFilters; each entry's MetadataValue is the service code that
        /// ServiceFilterChanged receives.
        /// </summary>
        public List<MetaDataModel> Filters { get; set; } = new List<MetaDataModel>();
        #endregion

        /// <summary>
        /// On initialized async
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                LoadFilters();
                GridRef = new TelerikGrid<UpcomingServiceReminderModel>();
                DisplayHelper = new DisplayHelper(LocalizerComman);
                var authState = await AuthenticationState;
                var user = authState.User;
                if (user != null && user.Identity.IsAuthenticated)
                {
                    // Claim types are matched by substring, so the full URI form of the standard
                    // name-identifier claim type also matches; without such a claim, no user id or
                    // company id is loaded.
                    if (user.Identity.IsAuthenticated && user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                    {
                        // Username becomes null when no claim type contains "givenname".
                        Username = user?.Claims.Where(claim => claim.Type.Contains("givenname")).FirstOrDefault()?.Value;
                        // First cannot throw here because the check above confirmed that a
                        // matching claim exists.
                        AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                        // The user id is written to session, but CompanyId is only read here; this
                        // component never writes it.
                        await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");
                    }
                }
                else
                {
                    NavigationManager.NavigateTo("/");
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspnetuserId = AspNetUserId, CompnayId = CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Null means no service-type restriction, which matches the "all" filter entry whose
        /// MetadataValue is null.
        /// </summary>
        public string SelectedServiceType { get; set; } = null;
        /// <summary>
        /// Sent as carPlaateNumber; Clear resets it to null.
        /// </summary>
        public string CarPlateNumber { get; set; } = null;

        /// <summary>
        /// Stores the chosen code and asks the grid to refresh without awaiting it. For example,
        /// picking the winter-tyre entry sets SelectedServiceType to ReminderServiceCode.WinterTyre
        /// before the next read.
        /// </summary>
        public Task ServiceFilterChanged(string type)
        {
            SelectedServiceType = type;
            GridRef?.SetStateAsync();
            return Task.CompletedTask;
        }
        /// <summary>
        /// Appends seven entries, starting with "all" (null value); three codes come from
        /// ReminderServiceCode and three are literals. Because AddRange appends, a second call
        /// would duplicate the list.
        /// </summary>
        private void LoadFilters()
        {
            Loader = true;
            Filters?.AddRange(new List<MetaDataModel>() { new MetaDataModel{ DisplayValue = Localizer["all"],
            MetadataValue = null, MetadataName = "ReminderServiceCode"}, new MetaDataModel{ DisplayValue = Localizer["uvv"],
            MetadataValue =ReminderServiceCode.Uvv, MetadataName = "ReminderServiceCode"}, new MetaDataModel{ DisplayValue = Localizer["huau"],
            MetadataValue ="MOT", MetadataName = "ReminderServiceCode"}, new MetaDataModel{ DisplayValue = Localizer["winterTyre"],
            MetadataValue = ReminderServiceCode.WinterTyre, MetadataName = "ReminderServiceCode"}, new MetaDataModel{ DisplayValue = Localizer["summerTyre"],
            MetadataValue = ReminderServiceCode.SummerTyre, MetadataName = "ReminderServiceCode"}, new MetaDataModel{ DisplayValue = Localizer["inspection"],
            MetadataValue = "Inspection", MetadataName = "ReminderServiceCode"}, new MetaDataModel{ DisplayValue = Localizer["allWeatherTyre"],
            MetadataValue = "AllWeatherTyre", MetadataName = "ReminderServiceCode"} });
            StateHasChanged();
            Loader = false;
        }
        #region "Public Property"
        /// <summary>
        /// Get/Set of Page number
        /// </summary>
        public int PageNumber { get; set; } = 1;
        /// <summary>
        /// Get/Set of Page size value
        /// </summary>
        public int PageSize { get; set; } = ConstantVariables.PageSize;
        /// <summary>
        /// Total count across all pages from the last successful call; it is the grid total in
        /// paged mode and sizes the single large request in filtered mode.
        /// </summary>
        public int TotalRecord { get; set; } = 0;
        #endregion
        #region "private Property"
        /// <summary>
        /// upcoming service reminder model
        /// </summary>
        private UpcomingServiceReminderQueryModel upcomingServiceReminderModel = new UpcomingServiceReminderQueryModel();
        #endregion


        #region "Protected Methods"
        /// <summary>
        /// Load function
        /// </summary>
        protected async Task Load()
        {
            try
            {
                Loader = true;
                await GetUpcomingServiceReminder();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompnayId = CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Get List of record
        /// </summary>
        protected async Task GetUpcomingServiceReminder()
        {
            try
            {
                Loader = true;
                upcomingServiceReminderModel.PageName = pageName;
                // ActionName is always reported as Load, whichever method triggered the fetch.
                upcomingServiceReminderModel.ActionName = nameof(Load);
                upcomingServiceReminderModel.ManagerAspNetUserId = AspNetUserId;
                // The company id is read from session again on every fetch, so a change made there
                // takes effect on the next read.
                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");
                // Convert.ToInt32 turns a null id into 0; a non-numeric value throws
                // FormatException, which the catch below logs and shows.
                upcomingServiceReminderModel.CompanyId = Convert.ToInt32(CompanyId);
                upcomingServiceReminderModel.PageNumber = PageNumber;
                upcomingServiceReminderModel.PageSize = PageSize;
                upcomingServiceReminderModel.ServiceCode = SelectedServiceType;
                upcomingServiceReminderModel.carPlaateNumber = CarPlateNumber;
                // The object returned by WhiteSpaceHelper.RtrimLtrim replaces the query and is
                // what gets sent.
                upcomingServiceReminderModel = WhiteSpaceHelper.RtrimLtrim(upcomingServiceReminderModel);
                var result = await CompanyVehicleService.GetUpcomingServiceReminder<UpcomingServiceReminderModel>(upcomingServiceReminderModel);
                // Rows and total change only on success; an unsuccessful result shows no message
                // and keeps the old data.
                if (result.Succeeded)
                {
                    upcomingServiceReminderModels = result.Data;
                    TotalRecord = result.TotalCount;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetUpcomingServiceReminder), JsonHelper.ToJson(new { AspNetUserId, CompnayId = CompanyId, upcomingServiceReminderModel, upcomingServiceReminderModels }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Read grid items
        /// </summary>
        /// <param name="args"></param>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // With column filters active, all rows are fetched in one request and filtered,
                // sorted and paged in memory; otherwise the server pages the data.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filterDescriptor in args.Request.Filters)
                    {
                        if (filterDescriptor.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var comositeFiter = (filterDescriptor as CompositeFilterDescriptor);
                            var value = ((comositeFiter.FilterDescriptors[0] as FilterDescriptor).Value).ToString();
                            var vehicleNumber = (comositeFiter.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }

                    this.PageNumber = 1;
                    // Requests every known row in one page. For example, with TotalRecord 245 and
                    // a smaller constant, 245 rows are asked for; with TotalRecord 0, the constant
                    // is used.
                    this.PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await this.GetUpcomingServiceReminder();
                    // The normal page size is restored so the next unfiltered read pages normally
                    // again.
                    this.PageSize = ConstantVariables.PageSize;
                    // ToDataSourceResult applies the grid's filters, sorting and paging to the
                    // full in-memory list and yields the page plus the filtered total.
                    var retailData = upcomingServiceReminderModels.ToDataSourceResult(args.Request);

                    args.Data = retailData.Data;
                    args.Total = retailData.Total;
                }
                else
                {
                    // Server paging: the grid's requested page is sent, and the returned page and
                    // server total are handed straight back.
                    this.PageNumber = args.Request.Page;
                    await this.GetUpcomingServiceReminder();
                    args.Data = upcomingServiceReminderModels;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { AspNetUserId, CompnayId = CompanyId, upcomingServiceReminderModel, upcomingServiceReminderModels }));
                NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }
        /// <summary>
        /// Navigate to vehicle detail screen
        /// </summary>
        protected void ViewVehicle(string VehicleId)
        {
            // The vehicle id goes into the route, which opens on its upcoming-service-reminder
            // tab.
            NavigationManager?.NavigateTo($"vehicledetailstab/{VehicleId}/upcoming-service-reminder");
        }
        /// <summary>
        /// Navigate to employee information screen
        /// </summary>
        /// <param name="AspnetUserId"></param>
        protected void ViewEmployee(string AspnetUserId)
        {
            // The user id passed in becomes the route segment of the employee page.
            NavigationManager?.NavigateTo($"employee-information-update/{AspnetUserId}");
        }

        /// <summary>
        /// Clear search 
        /// </summary>
        protected Task Clear()
        {
            // Both search fields return to null (all service types, any plate) and paging restarts
            // at page 1 before the grid refreshes.
            CarPlateNumber = null;
            SelectedServiceType = null;
            PageNumber = 1;
            GridRef?.SetStateAsync();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Search 
        /// </summary>
        protected Task Search()
        {
            GetUpcomingServiceReminder();
            PageNumber = 1;
            GridRef?.SetStateAsync();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Case-insensitive check via ToLower; only Enter starts a search, and other keys are
        /// ignored.
        /// </summary>
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await Search();
            }
        }
        #endregion

    }
}
