/*
 * Loads upcoming service reminders for a company's clients into a Telerik grid, along with a
 * client dropdown and a set of service-type filters. On startup it builds the filter list, loads
 * the dropdown, and reads the user's claims, saving the user id to session storage. It reads
 * CompanyId from session storage and fetches the first page. After that, the grid's ReadItems
 * handler drives every fetch through GetUpcomingServiceReminder. That method rebuilds the shared
 * request object from session values and the paging fields, then stores the rows and the total in
 * fields that ReadItems reads. The filter, clear and search handlers change the request or page
 * number and reset the grid state, which makes the grid read again.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Dashboard;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.SvgIcons;

namespace Fleet.Pages.Account.CompanyClients.ClientReports;
/// <summary>
/// ClientUpcomingServiceReminderBase
/// </summary>
public class ClientUpcomingServiceReminderBase: ComponentBase
{
    #region Private and Protected properties

    /// <summary>
    /// Sent as PageName on both the reminder request and the dropdown request.
    /// </summary>
    private readonly string pageName = "ClientUpcomingServiceReminderBase";
    /// <summary>
    /// Filled from the nameidentifier claim and written to session storage, then read back from
    /// session before each reminder request.
    /// </summary>
    private string AspNetUserId = string.Empty;
    protected string Username = string.Empty;

    /// <summary>
    /// Set true while a load runs; each loading method sets it back to false in its finally block.
    /// </summary>
    protected bool Loader = true;
    /// <summary>
    /// Holds the rows from the last successful fetch; ReadItems hands these rows, or a local filter
    /// or sort of them, to the grid.
    /// </summary>
    protected List<GetUpcomingServiceReminderForDynamicResponseModel> GetUpcomingServiceReminderForDynamicResponseModels = new();
    #endregion

    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] public ILogger<ClientUpcomingServiceReminderBase> Logger { get; set; }
    [Inject] private ISessionStorageService SessionStorage { get; set; }
    [Inject] private ICompanyService CompanyService { get; set; } = default!;
    [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; } = default!;
    [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
    [Inject] private IStringLocalizer<ResourceDashboard> Localizer { get; set; } = default!;
    [CascadingParameter] private Task<AuthenticationState> AuthenticationState { get; set; } = default!;
    /// <summary>
    /// Created in OnInitializedAsync from the common localizer; the catch blocks use it to build
    /// the generic error message.
    /// </summary>
    protected DisplayHelper? DisplayHelper { get; set; }

    #region Filters
    /// <summary>
    /// Gets or sets the MetaData's value
    /// </summary>
    public List<MetaDataModel> Filters { get; set; } = new List<MetaDataModel>();
    #endregion

    #region Pagination
    /// <summary>
    /// Get and Set Page Number
    /// </summary>
    public int PageNumber { get; set; } = 1;
    /// <summary>
    /// Get and Set Page Size
    /// </summary>
    public int PageSize { get; set; } = Fleet.Constants.CommonProperty.ConstantVariables.PageSize;
    #endregion

    /// <summary>
    /// Reused for the dropdown request, where only PageName and ActionName are set.
    /// </summary>
    BaseModel baseModel = new();
    /// <summary>
    /// Get and Set model for Get Upcoming Service Reminder
    /// </summary>
    public GetUpcomingServiceReminderForDynamicQueryRequestModel GetUpcomingServiceReminderForDynamicQueryRequest = new GetUpcomingServiceReminderForDynamicQueryRequestModel();

    /// <summary>
    /// Get and Set model for Get All Company For DropDown 
    /// </summary>
    public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new List<GetAllCompanyForDropDownResponseModel>();

    /// <summary>
    /// Get and Set Telerik Notification components
    /// </summary>
    protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

    /// <summary>
    /// Get and Set Company Id from Session
    /// </summary>
    public int? CompanyId { get; set; } = null;

    /// <summary>
    /// Get and Set Telerik Grid reference
    /// </summary>
    public TelerikGrid<GetUpcomingServiceReminderForDynamicResponseModel> GridRef { get; set; } = default!;

    /// <summary>
    /// Gets or sets the number of Records
    /// </summary>
    public int TotalRecord { get; set; }

    /// <summary>
    /// Init call
    /// </summary>
    /// <returns></returns>
    protected override async Task OnInitializedAsync()
    {
        try
        {
            Loader = true;
            // LoadFilters appends to Filters and is called only here, so each filter entry appears
            // once per component instance.
            LoadFilters();
            // Gives GridRef a non-null value from the start, so the handlers' GridRef?. calls have
            // an instance to work on.
            GridRef = new TelerikGrid<GetUpcomingServiceReminderForDynamicResponseModel>();
            DisplayHelper = new DisplayHelper(this.LocalizerComman);
            // Get Client for DropDown
           await GetClientsByCompanyForDropDown();
            var authState = await AuthenticationState;
            // Unauthenticated users are sent to the root path, but execution continues, so the
            // reminder load below still runs after the navigation call.
            if(authState.User is not null && authState.User.Identity.IsAuthenticated)
            {
                var user = authState.User;
                // Claim types are matched with Contains, so a full URI type that ends in
                // nameidentifier also matches; Username becomes null when there is no givenname
                // claim.
                if (user.Identity != null && user.Identity.IsAuthenticated && user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                {
                    Username = user.Claims.FirstOrDefault(claim => claim.Type.Contains("givenname"))?.Value;
                    AspNetUserId = user.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
                    // Must happen before the load below, because GetUpcomingServiceReminder reads
                    // AspNetUserId back from session storage rather than from the field.
                    await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                    CompanyId = await SessionStorage.GetItemAsync<int?>("CompanyId");
                }
            }
            else
            {
                NavigationManager.NavigateTo("/", forceLoad: false);
            }

            await GetUpcomingServiceReminder();
        }
        catch (Exception ex)
        {
            if (this.Logger is not null)
			{
				// Logs the user id and company id as JSON next to the exception, then shows a
				// generic localized error.
				this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
			}
            NotificationComponent?.Show(this.DisplayHelper!.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }

    /// <summary>
    /// Event of service filter change 
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public Task ServiceFilterChanged(string type)
    {
        // The chosen code is kept on the shared request and sent with every later fetch until
        // Clear replaces the request. The returned task does not wait for the grid reset to
        // finish.
        GetUpcomingServiceReminderForDynamicQueryRequest.ServiceCode = type;
        GridRef?.SetStateAsync(null);
        return Task.CompletedTask;
    }
    /// <summary>
    /// Load Filters
    /// </summary>
    private void LoadFilters()
    {
        Loader = true;
        // Each entry pairs a localized label with the service code value. The first entry carries
        // a null value.
        Filters?.AddRange(new List<MetaDataModel>()
        {
            new() { DisplayValue=Localizer["all"],MetadataValue=null,MetadataName="ReminderServiceCode"},
            new() { DisplayValue=Localizer["uvv"] ,MetadataValue=Fleet.Constants.CommonProperty.ReminderServiceCode.Uvv,MetadataName="ReminderServiceCode"},
            new() { DisplayValue=Localizer["huau"],MetadataValue="MOT",MetadataName="ReminderServiceCode" },
            new() { DisplayValue=Localizer["winterTyre"],MetadataValue=Fleet.Constants.CommonProperty.ReminderServiceCode.WinterTyre,MetadataName="ReminderServiceCode" },
            new() { DisplayValue=Localizer["summerTyre"],MetadataValue=Fleet.Constants.CommonProperty.ReminderServiceCode.SummerTyre,MetadataName="ReminderServiceCode" },
            new() { DisplayValue=Localizer["inspection"],MetadataValue="Inspection" ,MetadataName="ReminderServiceCode"},
            new() { DisplayValue=Localizer["allWeatherTyre"] ,MetadataValue="AllWeatherTyre",MetadataName="ReminderServiceCode"},

        });
        // Re-renders the component so controls bound to Filters show the new entries.
        StateHasChanged();
        Loader = false;
    }
    /// <summary>
    /// Get Upcoming Service Reminder
    /// </summary>
    /// <returns></returns>
    protected async Task GetUpcomingServiceReminder()
    {
        try
        {
            Loader = true;
            // The request object is shared, so the paging values and the ServiceCode set elsewhere
            // stay on it between calls.
            GetUpcomingServiceReminderForDynamicQueryRequest.PageName = pageName;
            GetUpcomingServiceReminderForDynamicQueryRequest.ActionName = "Load";
            GetUpcomingServiceReminderForDynamicQueryRequest.ManagerAspNetUserId = AspNetUserId;
            // The values read from session storage are written to both the request and the fields,
            // so the session values replace whatever the fields held before.
            GetUpcomingServiceReminderForDynamicQueryRequest.CompanyId = CompanyId = await SessionStorage.GetItemAsync<int?>("CompanyId");
            GetUpcomingServiceReminderForDynamicQueryRequest.ManagerAspNetUserId = AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
            GetUpcomingServiceReminderForDynamicQueryRequest.PageNumber = PageNumber;
            GetUpcomingServiceReminderForDynamicQueryRequest.PageSize = PageSize;
            GetUpcomingServiceReminderForDynamicQueryRequest = CoreLibrary.Helper.WhiteSpaceHelper.RtrimLtrim(GetUpcomingServiceReminderForDynamicQueryRequest);
            var result = await CompanyVehicleService.UpcomingServiceReminderForDynamic<GetUpcomingServiceReminderForDynamicResponseModel>(GetUpcomingServiceReminderForDynamicQueryRequest);

            // When the call does not succeed, the previous rows and TotalRecord stay as they were,
            // so the grid shows the last good result.
            if (result.Succeeded)
            {
                this.GetUpcomingServiceReminderForDynamicResponseModels = result.Data;
                TotalRecord = result.TotalCount;
            }
        }
        catch (Exception ex)
        {
            if (this.Logger is not null)
			{
				this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetUpcomingServiceReminder), JsonHelper.ToJson(new { AspNetUserId, CompanyId, GetUpcomingServiceReminderForDynamicQueryRequest, GetUpcomingServiceReminderForDynamicResponseModels }));
			}
            NotificationComponent?.Show(this.DisplayHelper!.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }
    /// <summary>
    /// Read Items using tele grid
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    protected async Task ReadItems(GridReadEventArgs args)
    {
        // Takes one of three paths: filtering is done locally over an enlarged fetch, sorting is
        // done locally over one server page, and plain paging uses the server page as it is.
        try
        {
            // Search filters
            if (args.Request.Filters.Count > 0)
            {
                foreach (var mainfilter in args.Request.Filters)
                {
                    if (mainfilter.GetType() == typeof(CompositeFilterDescriptor))
                    {
                        var compositeFilterDescription = mainfilter as CompositeFilterDescriptor;
                        var value = (compositeFilterDescription.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                        var FilterMemeberType = (compositeFilterDescription.FilterDescriptors[0] as FilterDescriptor).Member;
                    }
                }
                // Fetches from page 1 with a page size of at least the last known total, so the
                // grid's filters, sorting and paging can be applied locally. For example, with
                // TotalRecord 45 and a smaller default size, the request asks for 45 rows.
                PageNumber = 1;
                PageSize = Math.Max(TotalRecord, Fleet.Constants.CommonProperty.ConstantVariables.PageSize);
                await GetUpcomingServiceReminder();
                // Restores the default size so later paging and sorting requests fetch normal
                // pages again.
                PageSize = Fleet.Constants.CommonProperty.ConstantVariables.PageSize;
                var resultafterfilter = GetUpcomingServiceReminderForDynamicResponseModels.ToDataSourceResult(args.Request);
                args.Data = resultafterfilter.Data;
                args.Total = resultafterfilter.Total;
                return;
            }

            // Search Sorting
            if (args.Request.Sorts.Count > 0)
            {
                // Fetches the server page the grid asks for, then sorts only that page's rows. For
                // page 3, the rows of page 3 are reordered among themselves.
                PageNumber = args.Request.Page;
                await GetUpcomingServiceReminder();
                // The new request carries only Sorts, so no local paging cuts the page. The total
                // comes from the server count, so the pager still spans every page.
                var read = GetUpcomingServiceReminderForDynamicResponseModels.ToDataSourceResult(new DataSourceRequest { Sorts = args.Request.Sorts });
                args.Data = read.Data;
                args.Total = this.TotalRecord;
                return;
            }
            // Plain paging: the server page and total go to the grid unchanged.
            PageNumber = args.Request.Page;
            await GetUpcomingServiceReminder();
            args.Data = this.GetUpcomingServiceReminderForDynamicResponseModels;
            args.Total = this.TotalRecord;
        }
        catch (Exception ex)
        {
            if (this.Logger is not null)
			{
				this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { AspNetUserId, CompanyId, GetUpcomingServiceReminderForDynamicQueryRequest, GetUpcomingServiceReminderForDynamicResponseModels }));
			}
            // There is no finally block here because Loader is handled by
            // GetUpcomingServiceReminder.
            NotificationComponent.Show(this.DisplayHelper!.DisplayMessageForExeception());
        }
    }
    /// <summary>
    /// Method to navigate to the vehicle details page
    /// </summary>
    /// <param name="VehicleId">The ID of the vehicle to view details for.</param>
    protected void ViewVehicle(string VehicleId)
    {
        // The vehicle id is joined into the route as given, with a fixed trailing segment.
        this.NavigationManager?.NavigateTo("vehicledetailstab/" + VehicleId + "/client-upcoming-service-reminder", forceLoad: false);
    }

    /// <summary>
    /// Navigates to the employee update page for the given user id, inserted into the route as
    /// given.
    /// </summary>
    protected void ViewEmployee(string AspnetUserId)
    {
        this.NavigationManager?.NavigateTo("employee-information-update/" + AspnetUserId, forceLoad: false);
    }
    /// <summary>
    /// Clear Filter
    /// </summary>
    protected Task Clear()
    {
        // Replacing the request drops ServiceCode and any other criteria on it. CompanyId, user id
        // and paging are filled in again on the next fetch.
        GetUpcomingServiceReminderForDynamicQueryRequest = new GetUpcomingServiceReminderForDynamicQueryRequestModel()
        {
        };

        PageNumber = 1;
        GridRef?.SetStateAsync(null);
        return Task.CompletedTask;
    }
    /// <summary>
    /// Event to search using keypress
    /// </summary>
    /// <returns></returns>
    protected Task Search()
    {
        // Only resets the page and the grid state; the criteria already held on the shared request
        // are used for the fetch that follows.
        PageNumber = 1;
        GridRef?.SetStateAsync(null);
        return Task.CompletedTask;
    }
    /// <summary>
    /// Key Handlder for TB
    /// </summary>
    /// <param name="e"></param>
    /// <returns></returns>
    public async Task KeyHandlerTb(KeyboardEventArgs e)
    {
        // Lower-casing the key makes the check match "Enter" whatever its case.
        if (e.Key.ToLower() == "enter")
        {
            await Search();
        }
    }
    /// <summary>
    /// Method to fetch clients by company for the dropdown.
    /// </summary>
    /// <returns>Task representing the asynchronous operation.</returns>
    protected async Task GetClientsByCompanyForDropDown()
    {
        try
        {
            Loader = true;
            baseModel.PageName = pageName;
            baseModel.ActionName = "GetClientsByCompanyForDropDown";
            CompanyId = await SessionStorage.GetItemAsync<int?>("CompanyId");
            // Convert.ToInt32 on a null CompanyId gives 0, so 0 is sent when session storage holds
            // no company id.
            var result = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId));
            // result.Data is assigned without checking Succeeded.
            GetAllCompanyForDropDownResponse = result.Data;
        }
        catch (Exception ex)
        {
			if (this.Logger is not null)
			{
				this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), JsonHelper.ToJson(new { CompanyId, GetAllCompanyForDropDownResponse }));
			}
            NotificationComponent.Show(this.DisplayHelper!.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }
}
