/*
 * Shows upcoming employee licence expiries in a Telerik grid with paging. On initialization it
 * reads the signed-in user's identifier and given name from claims, stores the identifier in
 * session storage and reads the company id from it; unauthenticated users are sent to the root.
 * The grid's read event goes to ReadItems, which sets paging fields and calls
 * GetEmployeeLicenseExpiry to fill a shared list and total count from the employee service. Search
 * and Clear reset to page one and reset the grid state so the grid asks for data again; failures
 * are logged and shown as a notification.
 */
using Blazored.SessionStorage;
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
using CoreLibrary.Helper;

namespace Fleet.Pages.Dashboard
{
    public class EmployeeLicenceExpiryBase : ComponentBase
    {
        private readonly string pageName = nameof(EmployeeLicenceExpiryBase);

        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] public ILogger<EmployeeLicenceExpiryBase> Logger { get; set; } = default!;
        [Inject] private ISessionStorageService SessionStorage { get; set; } = default!;
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        [Inject] private IEmployeeService EmployeeService { get; set; } = default!;
        [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; } = default!;
        protected DisplayHelper DisplayHelper { get; set; } = default!;
        public string CompanyId { get; set; } = default!;
        public int TotalRecord { get; set; } = default!;
        /// <summary>
        /// Filled from the nameidentifier claim and sent as ManagerAspNetUserId; it stays empty if
        /// that claim is absent.
        /// </summary>
        private string AspNetUserId = string.Empty;
        protected string Username = string.Empty;
        protected bool Loader = true;
        public TelerikGrid<Application.Models.UpcomingLicenseExpiryModel> GridRef { get; set; } = new TelerikGrid<Application.Models.UpcomingLicenseExpiryModel>();
        public List<Application.Models.MetaDataModel> Filters { get; set; } = new();
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = ConstantVariables.PageSize;
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        /// <summary>
        /// Written by GetEmployeeLicenseExpiry and read by ReadItems right after each fetch.
        /// </summary>
        private List<Application.Models.UpcomingLicenseExpiryModel> UpcomingLicenseExpirylist = new List<Application.Models.UpcomingLicenseExpiryModel>();
        public string EmployeeName { get; set; } = default!;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                GridRef = new TelerikGrid<Application.Models.UpcomingLicenseExpiryModel>();
                DisplayHelper = new DisplayHelper(LocalizerComman);
                var state = await AuthenticationState;
                var User = state.User;
                // A null user or an unauthenticated identity redirects to the root. An
                // authenticated user without a nameidentifier claim stays on the page with an
                // empty AspNetUserId.
                if (User != null && User.Identity.IsAuthenticated)
                {
                    // Claim types are matched with Contains, so full URI claim types ending in
                    // these names also match.
                    if (User.Identity.IsAuthenticated && User.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                    {
                        // Username becomes null when no givenname claim exists.
                        Username = User.Claims.Where(claim => claim.Type.Contains("givenname")).FirstOrDefault()?.Value;
                        AspNetUserId = User.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                        await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        // CompanyId is null if session storage holds no value under this key.
                        string? CompanyIdValue = await SessionStorage.GetItemAsync<string>("CompanyId");
                        CompanyId = CompanyIdValue;
                    }
                }
                else
                {
                    NavigationManager.NavigateTo("/");
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Builds the query from the current PageNumber, PageSize and EmployeeName fields, so
        /// callers must set those first. If the result does not succeed, the list and TotalRecord
        /// keep their previous values. Loader is cleared in every case.
        /// </summary>
        protected async Task GetEmployeeLicenseExpiry()
        {
            var EmployeeLicenseExpiryGetRequest = new Application.Models.EmployeeLicenseExpiryQueryModel();
            try
            {
                Loader = true;
                EmployeeLicenseExpiryGetRequest.PageName = pageName;
                EmployeeLicenseExpiryGetRequest.ActionName = "Load";
                EmployeeLicenseExpiryGetRequest.ManagerAspNetUserId = AspNetUserId;
                EmployeeLicenseExpiryGetRequest.PageNumber = PageNumber;
                EmployeeLicenseExpiryGetRequest.PageSize = PageSize;
                EmployeeLicenseExpiryGetRequest.EmployeeName = EmployeeName;
                // Trims surrounding whitespace from the request's values, such as a typed employee
                // name, before sending.
                EmployeeLicenseExpiryGetRequest = WhiteSpaceHelper.RtrimLtrim(EmployeeLicenseExpiryGetRequest);

                var result = await EmployeeService.LicenseExpiry<Application.Models.UpcomingLicenseExpiryModel>(EmployeeLicenseExpiryGetRequest);
                if (result.Succeeded)
                {
                    UpcomingLicenseExpirylist = result.Data;
                    TotalRecord = result.TotalCount;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeLicenseExpiry), JsonHelper.ToJson(new { AspNetUserId, CompanyId, EmployeeLicenseExpiryGetRequest }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        protected async Task ReadItems(Telerik.Blazor.Components.GridReadEventArgs args)
        {
            try
            {
                // With grid filters, the server is asked for everything on one page and the grid's
                // filtering, sorting and paging run locally. For example, with TotalRecord 120 and
                // a smaller page-size constant, page 1 is fetched with size 120. TotalRecord comes
                // from the previous fetch, so rows added since then are not included. On a first
                // read it is 0, and the constant is used instead.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var item = filter as CompositeFilterDescriptor;
                            var value = ((FilterDescriptor)item!.FilterDescriptors[0]).Value.ToString();
                            var member = ((FilterDescriptor)item.FilterDescriptors[0]).Member;
                        }
                    }

                    PageNumber = 1;
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await GetEmployeeLicenseExpiry();
                    // Restored so later unfiltered reads use the normal page size again.
                    PageSize = ConstantVariables.PageSize;
                    // ToDataSourceResult applies the grid's request to the in-memory list, and its
                    // Total is the filtered count.
                    var result = UpcomingLicenseExpirylist.ToDataSourceResult(args.Request);
                    args.Data = result.Data;
                    args.Total = result.Total;
                }
                else
                {
                    // Without filters the server does the paging: only the grid's page number is
                    // passed on, while the page size stays at the PageSize field.
                    PageNumber = args.Request.Page;
                    await GetEmployeeLicenseExpiry();
                    args.Data = UpcomingLicenseExpirylist;
                    args.Total = TotalRecord;
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Any Enter key press in the search box runs the same search as the button; the key name
        /// is compared in lower case.
        /// </summary>
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            if ((e.Key.ToLower() == "enter"))
            {
                await Search();
            }
        }
        /// <summary>
        /// Unlike Search, this also empties the employee name filter before the grid is reset.
        /// </summary>
        protected Task Clear()
        {
            EmployeeName = string.Empty;
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Keeps EmployeeName, so the reload after the reset is filtered by the typed name from
        /// page one.
        /// </summary>
        protected Task Search()
        {
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        protected void ViewVehicle(string VehicleId)
        {
            // The trailing segment is part of the route sent to the vehicle details page.
            NavigationManager?.NavigateTo("vehicledetailstab/" + VehicleId + "/employee-licence-expiry");
        }
        protected void ViewEmployee(string AspnetUserId)
        {
            NavigationManager?.NavigateTo("employee-information-update/" + AspnetUserId);
        }

    }
}
