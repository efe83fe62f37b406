/*
 * Code-behind for a Blazor report page that lists vehicle contract expiries for a company's
 * clients in a Telerik grid. On initialization it loads the client dropdown, reads the company id
 * from session storage, and saves the signed-in user's id to session storage, or navigates to the
 * root when no authenticated user is present. The grid's read event, ReadItems, picks a page
 * number and size, calls GetVehicleContractExpiry to rebuild the request from session values and
 * query the vehicle service, then returns rows and a total to the grid. Search and Clear set the
 * page back to 1 and reset the grid state. Errors are logged with the relevant state as JSON and
 * shown through the notification component.
 */
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Blazored.SessionStorage;
using Convert = System.Convert;
using Application.Models;
using CoreLibrary.Helper;
using static Fleet.Helper.JsonHelper;

namespace Fleet.Pages.Account.CompanyClients.ClientReports
{
    public class ClientVehicleContractExpiryBase : ComponentBase
    {
        [Inject]
        private NavigationManager? NavigationManager { get; set; }
        [Inject]
        protected ILogger<ClientVehicleContractExpiryBase> Logger { get; set; } = default!;
        [Inject]
        private ISessionStorageService SessionStorage { get; set; } = default!;
        [Inject]
        private ICompanyService CompanyService { get; set; } = default!;
        [Inject]
        private ICompanyVehicleService CompanyVehicleService { get; set; } = default!;
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        protected TelerikNotification NotificationComponent { get; set; } = new();
        [CascadingParameter]
        private Task<AuthenticationState>? AuthenticationState { get; set; }

        #region "Declarations"
        /// <summary>
        /// Sent as PageName in both the report request and the dropdown request.
        /// </summary>
        private readonly string pageName = nameof(ClientVehicleContractExpiryBase);
        /// <summary>
        /// Set from the name-identifier claim during initialization, then read back from session
        /// storage on every report load.
        /// </summary>
        private string AspNetUserId = string.Empty;
        private BaseModel baseModel = new();
        protected string Username = string.Empty;
        protected DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Starts true so the page shows loading until the first fetch; each fetch clears it in its
        /// finally block.
        /// </summary>
        protected bool Loader = true;
        protected int? CompanyId { get; set; }
        protected List<GetVehicleContractExpiryResponseModel> GetVehicleContractExpiryResponse = new();
        protected TelerikGrid<GetVehicleContractExpiryResponseModel> GridRef { get; set; } = new();

        protected List<MetaDataModel> Filters { get; set; } = new();
        protected int PageNumber { get; set; } = 1;
        protected int PageSize { get; set; } = ConstantVariables.PageSize;
        /// <summary>
        /// Total count from the last successful report call; ReadItems reports it to the grid and
        /// uses it to size the all-rows fetch when filtering.
        /// </summary>
        protected int TotalRecord { get; set; }
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();
        #endregion

        #region "Request Model"

        /// <summary>
        /// Carries the search criteria plus the paging, company and user values filled in before
        /// each call; Clear replaces it with a fresh instance.
        /// </summary>
        public GetVehicleContractExpiryForDynamicQueryRequestModel GetVehicleContractExpiryForDynamicQueryRequest = new();
        #endregion
        #region "Load Method"

        protected override async Task OnInitializedAsync()
        {
            try
            {
                GridRef = new();
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Runs before the authentication check, so the client list is requested even when
                // the user is about to be redirected.
                await GetClientsByCompanyForDropDown();
                CompanyId = await SessionStorage.GetItemAsync<int?>(ConstantVariables.CompanyId);
                var AuthenticationStateUser = (await AuthenticationState!).User;
                if (AuthenticationStateUser is not null && AuthenticationStateUser.Identity!.IsAuthenticated)
                {
                    // Proceeds only when some claim type contains the name-identifier constant;
                    // otherwise nothing is stored and no redirect happens.
                    if (AuthenticationStateUser.Identity.IsAuthenticated && AuthenticationStateUser.Claims.Where(claim => claim.Type.Contains(ConstantVariables.nameidentifier)).Any(claim => claim.Type.Contains(ConstantVariables.nameidentifier)))
                    {
                        Username = AuthenticationStateUser.Claims.FirstOrDefault(claim => claim.Type.Contains(ConstantVariables.givenname))?.Value ?? string.Empty;
                        // First cannot throw here because the enclosing check already proved that
                        // a matching claim exists.
                        AspNetUserId = AuthenticationStateUser.Claims.First(claim => claim.Type.Contains(ConstantVariables.nameidentifier)).Value;
                        // Stored so GetVehicleContractExpiry can read the user id back from
                        // session storage.
                        await SessionStorage.SetItemAsync(ConstantVariables.AspNetUserId, AspNetUserId);

                    }
                }
                else
                {
                    NavigationManager!.NavigateTo("/", false);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), ToJson(new { CompanyId, AspNetUserId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }

        protected async Task GetVehicleContractExpiry()
        {
            try
            {
                Loader = true;
                // Company and user ids are re-read from session storage on every load, so the
                // request reflects the current session values.
                CompanyId = await SessionStorage.GetItemAsync<int?>(ConstantVariables.CompanyId);
                GetVehicleContractExpiryForDynamicQueryRequest.PageName = pageName;
                GetVehicleContractExpiryForDynamicQueryRequest.ActionName = "Load";
                AspNetUserId = await SessionStorage.GetItemAsync<string>(ConstantVariables.AspNetUserId);
                GetVehicleContractExpiryForDynamicQueryRequest.ManagerAspNetUserId = AspNetUserId;
                GetVehicleContractExpiryForDynamicQueryRequest.PageNumber = PageNumber;
                GetVehicleContractExpiryForDynamicQueryRequest.PageSize = PageSize;
                // A null CompanyId is boxed as null, and Convert.ToInt32 turns that into 0.
                GetVehicleContractExpiryForDynamicQueryRequest.CompanyId = Convert.ToInt32(CompanyId);
                // The request passes through WhiteSpaceHelper.RtrimLtrim, and the returned object
                // replaces the field.
                GetVehicleContractExpiryForDynamicQueryRequest = WhiteSpaceHelper.RtrimLtrim(GetVehicleContractExpiryForDynamicQueryRequest);
                var result = await CompanyVehicleService.ContractExpiryForDynamic<GetVehicleContractExpiryResponseModel>(GetVehicleContractExpiryForDynamicQueryRequest, AspNetUserId);
                // On failure the previous rows and TotalRecord are kept, so the grid redisplays
                // stale data.
                if (result.Succeeded)
                {
                    GetVehicleContractExpiryResponse = result.Data;
                    TotalRecord = result.TotalCount;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetVehicleContractExpiry), ToJson(new { CompanyId, AspNetUserId, GetVehicleContractExpiryForDynamicQueryRequest, GetVehicleContractExpiryResponse }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on error, so the loading indicator never stays on.
                Loader = false;
            }
        }

        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // Grid filters are not sent to the server. Instead, all rows are fetched and the
                // grid request's filters, sorts and paging are applied in memory.
                if (args.Request.Filters.Count > 0)
                {

                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(Telerik.DataSource.CompositeFilterDescriptor))
                        {
                            var compositeFilterDescriptor = filter as Telerik.DataSource.CompositeFilterDescriptor;
                            var filterValue = ((compositeFilterDescriptor!.FilterDescriptors[0] as Telerik.DataSource.FilterDescriptor)!).Value.ToString();
                            var filterName = (compositeFilterDescriptor!.FilterDescriptors[0] as Telerik.DataSource.FilterDescriptor)!.Member;
                        }
                    }
                    PageNumber = 1;
                    // Requests enough rows to cover the last known total. Example: TotalRecord 230
                    // with a default page size of 10 gives 230, and TotalRecord 4 gives 10.
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await GetVehicleContractExpiry();
                    // Restored so later paging reads fetch only one page from the server.
                    PageSize = ConstantVariables.PageSize;
                    var DataSourceResult = GetVehicleContractExpiryResponse.ToDataSourceResult(args.Request);
                    args.Data = DataSourceResult.Data;
                    // The total here is the filtered in-memory count, not the server's
                    // TotalRecord.
                    args.Total = DataSourceResult.Total;

                }
                else if (args.Request.Sorts.Count > 0)
                {
                    // The server returns only the requested page. Sorting is then applied in
                    // memory to that page's rows alone, through a request that carries only Sorts,
                    // so no further paging or filtering happens locally.
                    PageNumber = args.Request.Page;
                    await GetVehicleContractExpiry();
                    var DataSourceResult = GetVehicleContractExpiryResponse.ToDataSourceResult(new DataSourceRequest { Sorts = args.Request.Sorts });
                    args.Data = DataSourceResult.Data;
                    args.Total = TotalRecord;
                }
                else
                {
                    // Plain paging: the server's page goes straight to the grid, with the server
                    // total.
                    PageNumber = args.Request.Page;
                    await GetVehicleContractExpiry();
                    args.Data = GetVehicleContractExpiryResponse;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), ToJson(new { CompanyId, AspNetUserId, GetVehicleContractExpiryResponse }));
                NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Lower-casing makes the comparison case-insensitive against the browser's "Enter" key
            // value.
            if (e.Key.ToLower() == "enter")
            {
                await Search();
            }
        }
        protected Task Clear()
        {
            // Replacing the whole request object drops every search criterion at once.
            GetVehicleContractExpiryForDynamicQueryRequest = new();
            PageNumber = 1;
            // Passing null resets the grid's saved state, including filters, sorts and page.
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        protected Task Search()
        {
            // Unlike Clear, this keeps the current criteria in the request object.
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        #endregion

        protected void ViewVehicle(string VehicleId)
        {
            // The trailing route segment names this report. forceLoad and replace are both false,
            // so navigation stays client-side and adds a history entry.
            NavigationManager?.NavigateTo("vehicledetailstab/" + VehicleId + "/client-vehicle-contract-expiry", false, false);

        }
        protected void ViewEmployee(string AspnetUserId)
        {
            NavigationManager?.NavigateTo("employee-information-update/" + AspnetUserId, false, false);

        }
        /// <summary>
        /// Fills the client list for the session's company. result.Data is assigned without
        /// checking Succeeded.
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetClientsByCompanyForDropDown);
                CompanyId = await SessionStorage.GetItemAsync<int?>(ConstantVariables.CompanyId);
                // As in the report call, a missing company id is sent as 0.
                var result = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId));
                GetAllCompanyForDropDownResponse = result.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), ToJson(new { CompanyId, GetAllCompanyForDropDownResponse }));
                NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
    }
}
