/*
 * Code-behind for a Blazor page that lists the signed-in user's vehicles in a Telerik grid. The
 * grid's read event drives loading. ReadItems filters the FleetUser list already held in memory,
 * or, when no filter is set, calls Load to fetch the list again through the manager service and
 * then pages it locally. Load and OnInitializedAsync both read the user id from session storage.
 * Errors are logged with the user id and shown through the notification component instead of being
 * rethrown.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.Account
{
    public class MyVehicleBase : ComponentBase
    {
        /// <summary>
        /// True while Load is fetching. Load's finally block resets it even when the call throws.
        /// </summary>
        protected bool PageProcessing;
        protected int PageNumber { get; set; } = 1;
        protected int TotalRecord { get; set; }

        [Inject]
        private IManagerService ManagerService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        public IServices ApiServices { get; set; }

        [Inject]
        public ILogger<MyVehicleBase> Logger { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        private readonly string pageName = "My Vehicle";
        private DisplayHelper DisplayHelper { get; set; }

        public string carPlateNumber { get; set; }

        public List<MetaDataModel> CarStatus = new List<MetaDataModel>();

        public int CompanyId { get; set; }
        protected TelerikGrid<UserVehicleModel> GridRef { get; set; } = new TelerikGrid<UserVehicleModel>();
        public GetClientCompanyVehiclesQueryRequestModel GetClientCompanyVehiclesQueryRequest { get; set; } = new GetClientCompanyVehiclesQueryRequestModel();

        public List<UserVehicleModel> FleetUser = new List<UserVehicleModel>();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        private string AspNetUserId = string.Empty;
        private string accessToken = string.Empty;
        private SearchEmployeeVehicleQuery searchEmployeeVehicleQuery = new SearchEmployeeVehicleQuery();
        /// <summary>
        /// Reused across Load calls. Load overwrites its PageName and ActionName before each
        /// request.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        protected override async Task OnInitializedAsync()
        {
            GridRef = new TelerikGrid<UserVehicleModel>();
            DisplayHelper = new DisplayHelper(LocalizerComman);

            try
            {
                // If session storage throws, the catch below runs and AspNetUserId and accessToken
                // keep their empty defaults.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                accessToken = await SessionStorage.GetItemAsync<string>("BearerToken");
            }
            catch (Exception exc)
            {
                Logger?.LogError(exc, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", Helper.JsonHelper.ToJson(new
                {
                    AspNetUserId
                }));

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task Load()
        {

            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";

                // Read again on every load instead of relying on the value taken during
                // initialization.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // An empty id or the literal "0" skips the request, so FleetUser keeps its
                // previous contents, which are empty on the first load.
                if (!string.IsNullOrEmpty(AspNetUserId) && AspNetUserId != "0")
                {
                    var response = await ManagerService.GetMyVehicles<UserVehicleModel>(baseModel, AspNetUserId);
                    // On a failed response, FleetUser and TotalRecord are left unchanged.
                    if (response.Succeeded)
                    {
                        FleetUser = response.Data;
                        TotalRecord = response.TotalCount;
                    }
                }

            }
            catch (Exception exc)
            {
                Logger?.LogError(exc, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", Helper.JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    FleetUser
                }));

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                PageProcessing = false;
            }
        }

        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // With any filter active, the grid is served from the list already in memory and
                // no request goes to the service.
                if (args.Request.Filters.Count > 0)
                {
                    var dataSourceResult = FleetUser.ToDataSourceResult(args.Request);
                    args.Data = dataSourceResult.Data;
                    args.Total = dataSourceResult.Total;
                    return;
                }
                else
                {
                    PageNumber = args.Request.Page;
                    await Load();
                }

                // Paging and sorting are applied to the in-memory list. For example, 25 loaded
                // vehicles with page 2 and page size 10 give items 11 to 20 and a total of 25.
                var pagedResult = FleetUser.ToDataSourceResult(args.Request);
                args.Data = pagedResult.Data;
                args.Total = pagedResult.Total;

            }
            catch (Exception exc)
            {
                Logger?.LogError(exc, LoggerErrorMessageConstant.ActionNameWithViewModel, "ReadItems", Helper.JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    FleetUser
                }));

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task NavigateToManageVehicle(int? modelId)
        {
            // For modelId 7 this builds "/vehicledetailstab/7/vehicles-tab". A null id leaves that
            // segment empty.
            var url = $"/vehicledetailstab/{modelId}" + "/vehicles-tab";
            NavigationManager.NavigateTo(url);
        }

        protected void Navigate(string url)
        {
            // Passes the url unchanged to NavigationManager, which resolves it against the app's
            // base address.
            NavigationManager.NavigateTo(url);
        }
    }
}
