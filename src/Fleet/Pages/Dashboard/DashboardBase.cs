/*
 * Builds the dashboard page's state for the signed-in manager from several backend services and
 * exposes it to the markup as fields. OnInitializedAsync reads the user's claims, stores the user
 * id in session storage and then runs Load. Load fetches a general setting, the pending booking
 * count and the dashboard model, then caches company values in browser storage. It then loads the
 * company settings, whose flags decide which widget lists to fetch, each capped at five rows.
 * Every method catches its own exceptions, logs them with context and shows a generic
 * notification, so one failing call does not stop the ones after it.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Dashboard
{
    public class DashboardBase : ComponentBase
    {
        #region Declaration

        [Inject] private IBookingService BookingService { get; set; }
        [Inject] public ICompanyVehicleService CompanyVehicleService { get; set; }
        [Inject] private ICompanySettingService CompanySettingService { get; set; }

        [Inject] private IManagerService ManagerService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] public ILogger<Dashboard> Logger { get; set; }
        [Inject] private IEmployeeService EmployeeService { get; set; }
        [Inject] private ISettingService SettingService { get; set; }
        /// <summary>
        /// Supplied by the authentication cascade and awaited once in OnInitializedAsync to get the
        /// current user's claims.
        /// </summary>
        [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; }
        [Inject] private Blazored.LocalStorage.ILocalStorageService LocalStorage { get; set; }
        [Inject] private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }

        /// <summary>
        /// Starts as a fresh instance so the catch blocks have a target to call Show on.
        /// </summary>
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        protected DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Starts empty and is replaced only when the dashboard call succeeds with data; the widget
        /// methods read CompanyId from it.
        /// </summary>
        protected DashboardModel DashboardModel = new DashboardModel();

        private readonly string pageName = nameof(Dashboard);
        /// <summary>
        /// Stays empty unless a nameidentifier claim is found; every request sends it as the
        /// manager id and the error logs include it.
        /// </summary>
        private string AspNetUserId = string.Empty;
        protected string Username = string.Empty;
        /// <summary>
        /// True while loading; Load's finally block clears it on every path that reaches Load.
        /// </summary>
        protected bool Loader = true;

        /// <summary>
        /// These lists start empty so the page can render before any widget call returns; each is
        /// later replaced by at most five items.
        /// </summary>
        protected List<UpcomingServiceReminderModel> upcomingServiceReminderModels = new List<UpcomingServiceReminderModel>();
        protected List<UpcomingLicenseExpiryModel> upcomingLicenseExpiryModels = new List<UpcomingLicenseExpiryModel>();
        protected List<UpcomingContractExpiryModel> upcomingContractExpiryModels = new List<UpcomingContractExpiryModel>();
        protected List<GetUpcomingInspectionModel> getUpcomingInspectionModels = new List<GetUpcomingInspectionModel>();
        protected EmployeeSettingsModel EmployeeSettings = new EmployeeSettingsModel();

        protected string PricingModel = string.Empty;
        #endregion

        #region Load Event
        protected override async Task OnInitializedAsync()
        {
            // Created before the try so the catch block can build its error message.
            DisplayHelper = new DisplayHelper(LocalizerComman);
            try
            {


                var user = (await AuthenticationState).User;
                // A null or unauthenticated user is sent to the root path. An authenticated user
                // without a nameidentifier claim takes neither path, so Load never runs and Loader
                // stays true.
                if (user != null && user.Identity.IsAuthenticated)
                {
                    // Claim types are matched with Contains, so full URI types ending in
                    // nameidentifier or givenname also match.
                    if (user.Identity.IsAuthenticated && user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                    {
                        // FirstOrDefault lets Username become null when there is no givenname
                        // claim.
                        Username = user.Claims.FirstOrDefault(claim => claim.Type.Contains("givenname"))?.Value;
                        AspNetUserId = user.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
                        // First throws when no CompanyPricingModel claim exists. The catch below
                        // then logs and notifies, and Load is skipped.
                        PricingModel = user.Claims.First(claim => claim.Type.Contains("CompanyPricingModel")).Value; // Set PricingModel from claims

                        // Written before Load so the id is in session storage even if a later step
                        // fails.
                        await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        await Load();
                    }

                }
                else
                {
                    NavigationManager.NavigateTo("/", false, false);

                }
            }
            catch (Exception ex)
            {
                // Logs only the identity fields, since the dashboard data is not loaded yet at
                // this point.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    Username
                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion

        #region Load
        protected async Task Load()
        {
            try
            {
                Loader = true;
                // baseModel is shared with SetGernalSetting, which writes its own ActionName onto
                // it before the following requests reuse it.
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(Load);

                // SetGernalSetting swallows its own errors, so a settings failure does not stop
                // the dashboard load.
                await SetGernalSetting();

                // retrieve pending bookings
                var response = await ManagerService.GetActionBoardCount<string>(baseModel, AspNetUserId);
                if (response != null)
                {
                    // A null Data is shown as "0". If the whole response is null,
                    // pendingBookingCount keeps its empty string.
                    pendingBookingCount = response.Data == null ? "0" : response.Data;
                }



                var apiResponse = await BookingService.GetById<DashboardModel>(baseModel, AspNetUserId);
                // Only a successful response with data leads to the storage writes and the widget
                // loads. Otherwise the previous model stays and no widget is fetched.
                if (apiResponse.Succeeded && apiResponse.Data != null)
                {

                    DashboardModel = apiResponse.Data;
                    // Cleared here as soon as the model arrives; the finally block clears it
                    // again.
                    Loader = false;
                    await SessionStorage.SetItemAsync("CompanyLogo", DashboardModel?.CompnyLogoUrl);
                    await SessionStorage.SetItemAsync("CompanyId", DashboardModel?.CompanyId);
                    // CompanyId goes to both session and local storage, and IsClientManager only
                    // to local storage.
                    await LocalStorage.SetItemAsync("CompanyId", DashboardModel?.CompanyId);
                    await LocalStorage.SetItemAsync("IsClientManager", DashboardModel?.IsClientManager);
                    // Convert.ToInt32 turns a null CompanyId into 0 rather than throwing.
                    var getSetting = await CompanySettingService.CompanySettingById<EmployeeSettingsModel>(baseModel, Convert.ToInt32(DashboardModel?.CompanyId));
                    // If the settings call fails, EmployeeSettings keeps its earlier instance and
                    // the flags below are read from it.
                    if (getSetting.Succeeded && getSetting.Data != null)
                    {
                        EmployeeSettings = getSetting.Data;
                    }
                    // Comparing with true also treats a null settings object as disabled. The
                    // three widgets load one after another: licences, then services, then
                    // contracts.
                    if (EmployeeSettings?.IsEmployeeLicenceExpiryWidgetEnabled == true)
                    {
                        await GetEmployeeLicenseExpiry();
                    }
                    if (EmployeeSettings?.IsUpcomingServicesWidgetEnabled == true)
                    {
                        await GetUpcomingServiceReminder();
                    }
                    if (EmployeeSettings?.IsVehicleContractExpiryWidgetEnabled == true)
                    {
                        await GetVehicleContractExpiry();
                    }

                }


            }
            catch (Exception ex)
            {
                // Includes the loaded model and settings so the log shows how far the load got.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    Username,
                    DashboardModel,
                    EmployeeSettings

                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                // Runs on every exit, including a dashboard response that was unsuccessful or had
                // no data.
                Loader = false;
            }
        }
        #endregion
        /// <summary>
        /// Fills upcomingServiceReminderModels for the company in DashboardModel, so it needs Load
        /// to have set CompanyId first.
        /// </summary>
        protected async Task GetUpcomingServiceReminder()
        {
            var request = new UpcomingServiceReminderQueryModel();
            try
            {
                request.PageName = pageName;
                // ActionName is set to Load here, while the error log below uses this method's own
                // name.
                request.ActionName = nameof(Load);
                request.ManagerAspNetUserId = AspNetUserId;
                request.CompanyId = Convert.ToInt32(DashboardModel.CompanyId);
                request.PageNumber = 1;
                request.PageSize = 5;
                var apiResponse = await CompanyVehicleService.GetUpcomingServiceReminder<UpcomingServiceReminderModel>(request);
                if (apiResponse != null && apiResponse.Succeeded)
                {
                    // The request asks for page 1 with 5 rows, and Take(5) still caps the list at
                    // five if the service returns more, e.g. 8 rows become 5.
                    upcomingServiceReminderModels = apiResponse.Data.Take(5).ToList();
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetUpcomingServiceReminder), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    Username,
                    request
                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }
        protected async Task GetEmployeeLicenseExpiry()
        {
            // Unlike the vehicle widgets, this request carries no CompanyId, only the manager's
            // user id.
            var request = new EmployeeLicenseExpiryQueryModel();
            try
            {
                request.PageName = pageName;
                request.ActionName = nameof(Load);
                request.ManagerAspNetUserId = AspNetUserId;
                request.PageNumber = 1;
                request.PageSize = 5;
                var apiResponse = await EmployeeService.LicenseExpiry<UpcomingLicenseExpiryModel>(request);
                if (apiResponse != null && apiResponse.Succeeded)
                {
                    // A successful response with null Data makes Take throw, and the catch below
                    // handles it.
                    upcomingLicenseExpiryModels = apiResponse.Data.Take(5).ToList();


                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeLicenseExpiry), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    Username,
                    request
                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }

        }
        protected async Task GetVehicleContractExpiry()
        {
            var request = new VehicleContractExpiryQueryModel();
            try
            {
                request.PageName = pageName;
                request.ActionName = nameof(Load);
                request.ManagerAspNetUserId = AspNetUserId;
                request.PageNumber = 1;
                request.PageSize = 5;

                // The converted CompanyId is 0 when DashboardModel has none.
                request.CompanyId = Convert.ToInt32(DashboardModel.CompanyId);

                // The user id is sent both inside the request and as a separate argument.
                var apiResponse = await CompanyVehicleService.GetUpcomingContractExpiryVehicle<UpcomingContractExpiryModel>(request, AspNetUserId);
                if (apiResponse != null && apiResponse.Succeeded)
                {
                    upcomingContractExpiryModels = apiResponse.Data.Take(5).ToList();


                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetVehicleContractExpiry), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    Username,
                    request
                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        /// <summary>
        /// Fills getUpcomingInspectionModels. CompanyId is copied from DashboardModel as is,
        /// without the Convert.ToInt32 step the other widget methods use.
        /// </summary>
        protected async Task GetUpcmongInspection()
        {
            var request = new GetUpcomingInspectionModel();
            try
            {
                request.PageName = pageName;
                request.ActionName = nameof(Load);
                request.ManagerAspNetUserId = AspNetUserId;
                request.CompanyId = DashboardModel.CompanyId;
                request.PageNumber = 1;
                request.PageSize = 5;
                var apiResponse = await CompanyVehicleService.GetUpcomingInspection<GetUpcomingInspectionModel>(request);
                if (apiResponse != null && apiResponse.Succeeded)
                {
                    getUpcomingInspectionModels = apiResponse.Data.Take(5).ToList();
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetUpcmongInspection), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    Username,
                    request
                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        protected void ViewVehicle(string VehicleId)
        {
            // The vehicle id is inserted into the route unchanged, followed by a dashboard
            // segment.
            NavigationManager?.NavigateTo($"vehicledetailstab/{VehicleId}/dashboard");
        }
        protected void ViewEmployee(string AspnetUserId)
        {
            NavigationManager?.NavigateTo($"employee-information-update/{AspnetUserId}");
        }
        /// <summary>
        /// A null VehicleId formats as empty, giving "/vehicledetailstab//dashboard".
        /// </summary>
        protected void ViewUpcomingInsp(int? VehicleId)
        {
            NavigationManager?.NavigateTo($"/vehicledetailstab/{VehicleId}/dashboard");
        }

        /// <summary>
        /// One request object is reused by Load and SetGernalSetting, so each overwrites the
        /// other's PageName and ActionName.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Stays empty until Load's count call returns a non-null response.
        /// </summary>
        protected string pendingBookingCount = string.Empty;
        /// <summary>
        /// Holds the raw string value of the setting, as returned by the settings service.
        /// </summary>
        protected string ViewLinkButtonEnabled = string.Empty;

        private async Task SetGernalSetting()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(SetGernalSetting);


                var viewLinkSettingValue = await SettingService.GetSettingValue<string>(baseModel, $"ViewLinkButtonEnabled");
                if (viewLinkSettingValue != null)
                {
                    // Only the response is checked for null, so a null Data sets this field to
                    // null.
                    ViewLinkButtonEnabled = viewLinkSettingValue.Data;

                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetGernalSetting), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    ViewLinkButtonEnabled
                }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
    }
}
