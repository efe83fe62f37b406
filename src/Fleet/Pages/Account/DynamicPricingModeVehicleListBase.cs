/*
 * Backs a Blazor page that lists the signed-in manager's company vehicles in a Telerik grid and
 * lets the manager add a vehicle to their own list, remove it, or unassign its employee.
 * Initialization loads the client drop-down and car statuses; the grid's read event then calls
 * Load, which reads the user id from session storage, sends the paged query and stores the rows
 * and total count on the view model. Each action reuses the AspNetUserId captured by Load, calls
 * the vehicle service, and on success notifies, reloads and rebinds the grid. Failures are logged
 * and shown as a generic notification instead of being rethrown.
 */
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Environments;
using Infrastructure.Managers;
using Telerik.DataSource.Extensions;
using Telerik.DataSource;

namespace Fleet.Pages.Account
{
    public class DynamicPricingModeVehicleListBase : ComponentBase
    {
        /// <summary>
        /// Resets the search to the first page and resets the grid state so the grid reads again
        /// with the current filter values.
        /// </summary>
        public Task EmployeeVehicleFilterChanged()
        {
            PageNumber = 1;
            GridRef?.SetStateAsync(null);

            return Task.CompletedTask;
        }
        /// <summary>
        /// Only the Enter key, compared case-insensitively, runs the search; every other key does
        /// nothing here.
        /// </summary>
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await EmployeeVehicleFilterChanged();
            }
        }

        /// <summary>
        /// Holds the query request, the loaded rows, the drop-down data and the notification
        /// component that every method's error path writes to.
        /// </summary>
        protected readonly DynamicPricingModeVehicleListView ViewModel = new();
        /// <summary>
        /// Starts true so the page shows as busy until the first service call's finally block
        /// clears it.
        /// </summary>
        protected bool PageProcessing = true;
        [Inject] public Infrastructure.Managers.IServices ApiServices { get; set; }
        [Inject] ISessionStorageService SessionStorage { get; set; }
        [Inject] IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] IStringLocalizer<ResourceMainAccount> Localizer { get; set; }
        [Inject] ICompanyService CompanyService { get; set; }
        [Inject] ICompanyVehicleService CompanyVehicleService { get; set; }
        [Inject] public ILogger<UpdateVehicleInformation> Logger { get; set; }
        [Inject] NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Sent as PageName with every request and embedded in the export URL.
        /// </summary>
        readonly string pageName = "VehicleInformation";
        /// <summary>
        /// Empty until Load reads it from session storage; AddToMyCar and ExportVehicle send
        /// whatever value Load last stored.
        /// </summary>
        string AspNetUserId = string.Empty;
        [Inject] public IProductEnvironment productEnvironment { get; set; }
        protected int VehicleId;
        protected int tab;
        [Inject] public IDisplayHelper DisplayHelper { get; set; }
        protected TelerikGrid<GetCompanyVehiclesByMangerResponseModel> GridRef { get; set; } = new TelerikGrid<GetCompanyVehiclesByMangerResponseModel>();
        protected int TotalRecord { get; set; }
        /// <summary>
        /// Page requested from the server; ReadItems sets it from the grid request, and the filter,
        /// clear and search paths reset it to 1.
        /// </summary>
        protected int PageNumber { get; set; } = 1;
        protected int PageSize { get; set; } = ConstantVariables.PageSize;
        protected string ExportVehicles { get; set; }
        /// <summary>
        /// Shared by GetClientsByCompanyForDropDown and ExportVehicle, each of which overwrites
        /// PageName and ActionName before its own call.
        /// </summary>
        private BaseModel baseModel = new BaseModel();


        public string carPlateNumber { get; set; }
        public int CompanyId { get; set; }

        #region Page Events

        /// <summary>
        /// On Initialized Method
        /// </summary>
        /// <returns>Status</returns>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                #region Declarations
                // DisplayHelper is replaced with one built on the common localizer, so the catch
                // blocks below use this instance rather than the injected one.
                GridRef = new TelerikGrid<GetCompanyVehiclesByMangerResponseModel>();
                DisplayHelper = new DisplayHelper(LocalizerComman);
                #endregion Declarations

                #region Calls
                // Runs sequentially; each call catches its own errors, so a failed client lookup
                // still lets the car statuses load.
                await GetClientsByCompanyForDropDown();
                await GetCarStatus();

                #endregion Calls
            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { VehicleId, AspNetUserId }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Shared loader for the grid and for the reload after every successful action; the caller
        /// sets PageNumber and PageSize first.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                // Read again on each load, so later calls that send AspNetUserId use the latest
                // session value.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");

                #region Search Information
                ViewModel.GetClientCompanyVehiclesQueryRequest.PageName = pageName;
                ViewModel.GetClientCompanyVehiclesQueryRequest.ActionName = "Load";
                ViewModel.GetClientCompanyVehiclesQueryRequest.PageNumber = PageNumber;
                ViewModel.GetClientCompanyVehiclesQueryRequest.PageSize = PageSize;
                ViewModel.GetClientCompanyVehiclesQueryRequest.ManagerAspnetUserId = AspNetUserId;
                // Limits the results to vehicles belonging to the manager whose id is sent above.
                ViewModel.GetClientCompanyVehiclesQueryRequest.OnlyMyVehicles = true;
                // The trimmed request returned by the helper is assigned back so the trimmed
                // values are what gets sent.
                ViewModel.GetClientCompanyVehiclesQueryRequest = WhiteSpaceHelper.RtrimLtrim(ViewModel.GetClientCompanyVehiclesQueryRequest);
                PaginatedResult<GetCompanyVehiclesByMangerResponseModel> result = await CompanyVehicleService.GetClientCompanyVehiclesByManagerAspnetId<GetCompanyVehiclesByMangerResponseModel>(ViewModel.GetClientCompanyVehiclesQueryRequest);
                ViewModel.GetCompanyVehiclesByMangerResponse = result.Data;
                TotalRecord = result.TotalCount;
                // Points at the API's export endpoint for this user; if productEnvironment is null
                // the address starts with a bare slash.
                ExportVehicles = $"{productEnvironment?.BaseAPIAddress}/{ApiConstants.CompanyVehicle.ExportVehicle}/{AspNetUserId}?pageName={pageName}&actionName=ExportVehicle";
                #endregion Search Information

            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { VehicleId, AspNetUserId, ViewModel.GetCompanyVehiclesByMangerResponse }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #region Finally
            finally
            { PageProcessing = false; }
            #endregion Finally
        }

        /// <summary>
        /// Grid read handler with two modes: with filters it fetches everything and lets Telerik
        /// filter, sort and page in memory; without filters it pages on the server.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // The loop below reads the first descriptor of each composite filter but its
                // values are not used later; the in-memory filtering comes from args.Request
                // itself.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var ObjCom = filter as CompositeFilterDescriptor;
                            var filterValue = (ObjCom.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var filterColumn = (ObjCom.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    PageNumber = 1;
                    // Requests every row in one page, at least the constant page size; for example
                    // with TotalRecord 240 and a smaller constant, page 1 of size 240 is fetched.
                    // TotalRecord comes from the previous load, so on the first read it is 0 and
                    // the constant is used.
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await Load();
                    // Restored right after loading so later unfiltered reads go back to normal
                    // page sizes.
                    PageSize = ConstantVariables.PageSize;
                    // ToDataSourceResult applies the grid's filters, sorting and paging to the
                    // fetched list, and Total becomes the filtered count rather than the server
                    // count.
                    var result = ViewModel.GetCompanyVehiclesByMangerResponse.ToDataSourceResult(args.Request);
                    args.Data = result.Data;
                    args.Total = result.Total;
                }
                else
                {
                    // Server-side paging: the grid's page number is passed through and the
                    // server's TotalCount drives the pager.
                    PageNumber = args.Request.Page;
                    await Load();
                    args.Data = ViewModel.GetCompanyVehiclesByMangerResponse;
                    args.Total = TotalRecord;
                }

            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { VehicleId, AspNetUserId, ViewModel.GetCompanyVehiclesByMangerResponse }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion Page Events

        /// <summary>
        /// Sends an export request for the current user with the shared baseModel; the result value
        /// is not used here.
        /// </summary>
        protected async void ExportVehicle()
        {
            try
            {
                PageProcessing = true;
                #region Search Information
                baseModel.PageName = pageName;
                baseModel.ActionName = "ExportVehicle";
                // Uses the AspNetUserId stored by the last Load, so it is empty if no load has run
                // yet.
                await CompanyVehicleService.ExportVehicle<string>(baseModel, AspNetUserId);
                #endregion Search Information
            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ExportVehicle), JsonHelper.ToJson(new { AspNetUserId }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #region Finally
            finally
            { PageProcessing = false; }
            #endregion Finally
        }

        /// <summary>
        /// Unassigns the employee from the given vehicle and, on success, reloads the list and
        /// redraws the grid.
        /// </summary>
        protected async Task RemoveEmployeeCar(int vehicleId)
        {
            // Declared outside the try so the catch block can log the model as it stood when the
            // failure occurred.
            var model = new EmployeeModel();
            try
            {
                PageProcessing = true;
                #region Search Information
                model.Id = vehicleId;
                model.PageName = pageName;
                model.ActionName = "Put";
                model = WhiteSpaceHelper.RtrimLtrim(model);
                // Only the Succeeded flag and the message list of the result are inspected.
                var result = await CompanyVehicleService.UnassignedEmployee<int>(model);
                if (result.Succeeded)
                {
                    ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["unAssignedEmployee"]));
                    // Load refreshes the view-model data and Rebind makes the grid read again so
                    // the change shows in the list.
                    await Load();
                    this.GridRef?.Rebind();
                }
                else if (result != null && result.Succeeded == false)
                {
                    // Only the first message is shown; a failure with no messages leaves the page
                    // silent.
                    if (result.Messages.Count > 0)
                    {
                        ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
                #endregion Search Information
            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveEmployeeCar), JsonHelper.ToJson(new { vehicleId, AspNetUserId, model }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #region Finally
            finally
            { PageProcessing = false; }
            #endregion Finally
        }
        /// <summary>
        /// Adds the vehicle to the current manager's own list, identified by the AspNetUserId
        /// captured in Load.
        /// </summary>
        protected async Task AddToMyCar(int vehicleId)
        {
            var model = new AssignVehicleToManagerModel();
            try
            {
                PageProcessing = true;
                #region Search Information
                model.PageName = pageName;
                model.ActionName = "Put";
                // Set before trimming, so the user id goes through the same whitespace helper as
                // the rest of the model.
                model.AspnetUserId = AspNetUserId;
                model.Id = vehicleId;
                model = WhiteSpaceHelper.RtrimLtrim(model);
                var result = await CompanyVehicleService.AddToManagerVehicle<int>(model);
                if (result.Succeeded)
                {
                    // Success text comes from the account localizer, while the unassign-employee
                    // message uses the common localizer.
                    ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["vehicleAssigned"]));
                    await Load();
                    this.GridRef?.Rebind();
                }
                else if (result != null && result.Succeeded == false)
                {
                    if (result.Messages.Count > 0)
                    {
                        ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
                #endregion Search Information
            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddToMyCar), JsonHelper.ToJson(new { vehicleId, AspNetUserId, model }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #region Finally
            finally
            { PageProcessing = false; }
            #endregion Finally
        }
        /// <summary>
        /// Removes the vehicle from the manager's list; unlike AddToMyCar it sends only the vehicle
        /// id, page and action, without the user id.
        /// </summary>
        protected async Task RemoveCar(int vehicleId)
        {
            var model = new AssignVehicleToManagerModel();
            try
            {
                PageProcessing = true;
                #region Search Information
                model.PageName = pageName;
                model.ActionName = "Put";
                model.Id = vehicleId;
                model = WhiteSpaceHelper.RtrimLtrim(model);
                var result = await CompanyVehicleService.RemoveFromManagerVehicle<int>(model);
                if (result.Succeeded)
                {
                    ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["vehicleUnassigned"]));
                    await Load();
                    this.GridRef?.Rebind();
                }
                else if (result != null && result.Succeeded == false)
                {
                    if (result.Messages.Count > 0)
                    {
                        // As in the other actions, only the first validation message is displayed.
                        ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
                #endregion Search Information
            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveCar), JsonHelper.ToJson(new { vehicleId, AspNetUserId, model }));

                #endregion Exception Handling
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #region Finally
            finally
            { PageProcessing = false; }
            #endregion Finally
        }
        /// <summary>
        /// Drops every search criterion by replacing the request object, clears the plate text,
        /// returns to page 1, then resets and rebinds the grid.
        /// </summary>
        protected void Clear()
        {
            ViewModel.GetClientCompanyVehiclesQueryRequest = new();
            carPlateNumber = null;
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            GridRef?.Rebind();
        }

        protected void Navigate(string url)
        {
            NavigationManager.NavigateTo(url);
        }
        /// <summary>
        /// Loads the client companies for the drop-down, scoped to the CompanyId read from session
        /// storage.
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";
                // Stored on the component so the catch block and GetCarStatus logging can include
                // it.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                // PageName and ActionName are written to the shared baseModel just above, so this
                // call sends its own action name.
                PaginatedResult<GetAllCompanyForDropDownResponseModel> result = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, CompanyId);
                ViewModel.GetAllCompanyForDropDownResponse = result.Data;
            }
            catch (Exception ex)
            {
                #region Exception Handling
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), JsonHelper.ToJson(new { CompanyId, ViewModel.GetAllCompanyForDropDownResponse }));

                #endregion Exception Handling
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #region Finally
            finally
            { PageProcessing = false; }
            #endregion Finally
        }
        /// <summary>
        /// Loads the car status list into the view model; it does not toggle PageProcessing and
        /// takes its page name from ViewModel.pageName rather than this class's field.
        /// </summary>
        public async Task GetCarStatus()
        {
            try
            {
                PaginatedResult<MetaDataModel> result = await ApiServices.GetPaginatedResult<MetaDataModel>(ApiConstants.MetaData.CarStatus, ViewModel.pageName, "Load");
                ViewModel.CarStatus = result.Data;
            }
            catch (Exception ex)
            {
                #region Exception Handling
                // The logged action name is the CarStatus property name rather than this method's
                // name.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ViewModel.CarStatus), JsonHelper.ToJson(new { CompanyId, ViewModel.CarStatus }));

                #endregion Exception Handling
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
    }
}
