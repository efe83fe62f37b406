/*
 * Backs a report page that lists employees with expiring licences, loaded page by page from
 * EmployeeService for the company id kept in session storage. On initialisation it loads the
 * client drop-down for that company, then reads the signed-in user's claims, or sends an
 * unauthenticated user to the root path. The grid's read handler ReadItems sets PageNumber (and
 * for filtering, PageSize) and then calls GetEmployeeLicenseExpiry. That method fills the shared
 * request model and stores the returned rows and total count in fields that ReadItems then hands
 * back to the grid. Search, Clear and the Enter key reset paging and grid state, and failures are
 * logged and shown through the notification component.
 */
using Application.Models;
using AntDesign;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Telerik.Blazor.Components;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Blazored.SessionStorage;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Fleet.Constants;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using CoreLibrary.Helper;
using Newtonsoft.Json;

namespace Fleet.Pages.Account.CompanyClients.ClientReports
{
    public class ClientEmployeeLicenceExpiryBase : ComponentBase
    {
		[Inject]

		NavigationManager NavigationManager { get; set; }

        [Inject]

        public ILogger<ClientEmployeeLicenceExpiryBase> Logger { get; set; }

        [Inject]

        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        ICompanyService CompanyService { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject]
        IEmployeeService EmployeeService { get; set; }

        [CascadingParameter]
        private Task<AuthenticationState> AuthenticationState { get; set; }

        protected DisplayHelper DisplayHelper { get; set; }

        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        private readonly string pageName = nameof(ClientEmployeeLicenceExpiryBase);

        /// <summary>
        /// Taken from the nameidentifier claim at start-up, then overwritten with the
        /// session-storage value on every licence query.
        /// </summary>
        private string AspNetUserId = string.Empty;

        protected string Username = string.Empty;

        /// <summary>
        /// Starts true so the page shows loading until the first call finishes; each service call
        /// sets it true and its finally block sets it false.
        /// </summary>
        protected bool Loader = true;

        /// <summary>
        /// Holds the rows from the last successful query only; a failed or unsuccessful call leaves
        /// the previous rows in place.
        /// </summary>
        private List<GetEmployeeLicenseExpiryResponseModel> UpcomingLicenseExpirylist = new List<GetEmployeeLicenseExpiryResponseModel>();
        public TelerikGrid<GetEmployeeLicenseExpiryResponseModel> GridRef { get; set; } = new TelerikGrid<GetEmployeeLicenseExpiryResponseModel>();

        public List<MetaDataModel> Filters { get; set; } = new List<MetaDataModel>();
        public int PageNumber { get; set; } = 1;
        /// <summary>
        /// Normal page size for server paging; ReadItems enlarges it for one call when filters are
        /// active and then restores it.
        /// </summary>
        public int PageSize { get; set; } = ConstantVariables.PageSize;


        private BaseModel baseModel = new BaseModel();

        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new List<GetAllCompanyForDropDownResponseModel>();

        /// <summary>
        /// Reused across every query, so fields set on it persist between calls until Clear
        /// replaces it with a new instance.
        /// </summary>
        public GetEmployeeLicenseExpiryForDynamicQueryRequestModel GetEmployeeLicenseExpiryForDynamicQueryRequest = new GetEmployeeLicenseExpiryForDynamicQueryRequestModel();

        public int? CompanyId { get; set; }
        /// <summary>
        /// Total row count reported by the server across all pages, not the size of the current
        /// list.
        /// </summary>
        public int TotalRecord { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                GridRef = new TelerikGrid<GetEmployeeLicenseExpiryResponseModel>();
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Runs before the authentication check, so the drop-down request is made even for
                // a user who is then redirected.
                await GetClientsByCompanyForDropDown();
                var authState = await AuthenticationState;
                var user = authState?.User;

                if (user != null && user.Identity.IsAuthenticated)
                {
                    // Claim types are matched with Contains, so a long claim type URI ending in
                    // nameidentifier also matches.
                    if (user.Identity.IsAuthenticated && user.Claims.Any(claim => claim.Type.Contains("nameidentifier")))
                    {
                        // Username stays null when no givenname claim exists, because
                        // FirstOrDefault feeds the null-conditional access.
                        Username = user.Claims.Where(claim => claim.Type.Contains("givenname")).FirstOrDefault()?.Value;
                        AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                        // Stored so that GetEmployeeLicenseExpiry, which reads the id back from
                        // session storage, sends it as the manager id.
                        await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        CompanyId = await SessionStorage.GetItemAsync<int?>("CompanyId");
                    }
                }
                else
                {
                    NavigationManager.NavigateTo("/", false);
                }


            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), new { AspNetUserId, CompanyId }.ToJson());
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }


        protected async Task GetEmployeeLicenseExpiry()
        {
            try
            {
                Loader = true;
                GetEmployeeLicenseExpiryForDynamicQueryRequest.PageName = pageName;

                GetEmployeeLicenseExpiryForDynamicQueryRequest.ActionName = "Load";

                // The chained assignment refreshes both the component field and the request from
                // the same session value.
                GetEmployeeLicenseExpiryForDynamicQueryRequest.CompanyId = CompanyId = await SessionStorage.GetItemAsync<int?>("CompanyId");

                GetEmployeeLicenseExpiryForDynamicQueryRequest.ManagerAspNetUserId = AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");

                GetEmployeeLicenseExpiryForDynamicQueryRequest.PageNumber = PageNumber;

                GetEmployeeLicenseExpiryForDynamicQueryRequest.PageSize = PageSize;

                // The trimming helper returns the model, and that return value replaces the shared
                // request field.
                GetEmployeeLicenseExpiryForDynamicQueryRequest = WhiteSpaceHelper.RtrimLtrim(GetEmployeeLicenseExpiryForDynamicQueryRequest);

                var employeeLicenseExpiryResponse = await EmployeeService.LicenseExpiryForDynamic<GetEmployeeLicenseExpiryResponseModel>(GetEmployeeLicenseExpiryForDynamicQueryRequest);

                // On an unsuccessful response nothing is updated and no notification is shown; the
                // grid gets the old rows and total.
                if (employeeLicenseExpiryResponse.Succeeded)
                {
                    UpcomingLicenseExpirylist = employeeLicenseExpiryResponse.Data;
                    TotalRecord = employeeLicenseExpiryResponse.TotalCount;
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeLicenseExpiry), new { AspNetUserId, CompanyId, GetEmployeeLicenseExpiryForDynamicQueryRequest }.ToJson());

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs after an exception too, so the loader never stays on after a failed query.
                Loader = false;
            }
        }

        /// <summary>
        /// Picks one of three strategies: filters fetch everything and process it locally, sorts
        /// sort only the current server page, and otherwise plain server paging is passed through.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var item in args.Request.Filters)
                    {
                        if (item.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var filter = item as CompositeFilterDescriptor;
                            var filterValue = (filter.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var filterName = (filter.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }

                    PageNumber = 1;
                    // Asks for all rows in one page so the filter can run over the full set; with
                    // TotalRecord 240 and a constant page size of 10, one page of 240 rows is
                    // fetched. Before any load TotalRecord is 0, so the constant size is used.
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await GetEmployeeLicenseExpiry();
                    // Restored right after the call so later plain or sorted reads go back to
                    // normal server paging.
                    PageSize = ConstantVariables.PageSize;
                    // The full request, including filters, sort and page, is applied in memory, so
                    // the total comes from the filtered result and not from the server.
                    DataSourceResult response = UpcomingLicenseExpirylist.ToDataSourceResult(args.Request);
                    args.Data = response.Data;
                    args.Total = response.Total;
                }
                else if (args.Request.Sorts.Count > 0)
                {
                    PageNumber = args.Request.Page;
                    await GetEmployeeLicenseExpiry();
                    // Only the sorts are passed, so the already paged server rows are reordered
                    // but not paged again; the order holds within one page only.
                    var response = UpcomingLicenseExpirylist.ToDataSourceResult(new DataSourceRequest { Sorts = args.Request.Sorts });
                    args.Data = response.Data;
                    // The server total keeps the pager showing all pages even though only one page
                    // is in memory.
                    args.Total = TotalRecord;
                }
                else
                {
                    // The grid's page number goes straight to the server, which returns that page
                    // and the overall total.
                    PageNumber = args.Request.Page;

                    await GetEmployeeLicenseExpiry();

                    args.Data = UpcomingLicenseExpirylist;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), new { AspNetUserId, CompanyId }.ToJson());

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // The key is lower-cased first, so "Enter" from the browser matches.
            if (e.Key.ToLower() == "enter")
            {
                await Search();
            }
        }
        protected Task Clear()
        {
            // Replacing the request model drops every value set on the previous request.
            GetEmployeeLicenseExpiryForDynamicQueryRequest = new GetEmployeeLicenseExpiryForDynamicQueryRequestModel();
            PageNumber = 1;
            // Resetting the grid state after PageNumber is set means the next data request starts
            // from the first page.
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        protected Task Search()
        {
            // Same reset as Clear but keeps the request model, so the current search values are
            // reused from page one.
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        protected void ViewVehicle(string VehicleId)
        {
			// The trailing segment is part of the vehicle-details route and identifies this report
			// page.
			NavigationManager?.NavigateTo("vehicledetailstab/" + VehicleId + "/client-employee-licence-expiry", false);
		}

		protected void ViewEmployee(string AspnetUserId)
        {
			NavigationManager?.NavigateTo("employee-information-update/" + AspnetUserId, false);
        }

        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetClientsByCompanyForDropDown);
                // Read again from session storage instead of trusting the field, because this runs
                // before OnInitializedAsync sets CompanyId.
                CompanyId = await SessionStorage.GetItemAsync<int?>("CompanyId");

                // Convert.ToInt32 turns a null CompanyId into 0, so the service is called with 0
                // when no company is stored.
                var getAllCompanyForDropDownReponse = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId));

                // Data is taken without checking Succeeded, so an unsuccessful response sets the
                // drop-down to whatever Data holds.
                GetAllCompanyForDropDownResponse = getAllCompanyForDropDownReponse.Data;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), new { CompanyId, GetAllCompanyForDropDownResponse }.ToJson());

                NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
    }
}
