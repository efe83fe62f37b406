/*
 * Code-behind for a Blazor page that lists the employees under the signed-in manager in a Telerik
 * grid and lets the user search, add, edit and delete them. The grid's read event calls ReadItems,
 * which calls Load. Load reads the manager id from session storage, asks the employee service for
 * a page of results, and stores the rows and total count in fields. Add and edit hide the grid and
 * show an edit panel, with a tab number and a target employee id; UpdateClose switches back and
 * rebinds the grid. Deletion is split in two: one handler opens a confirm dialog and wires its
 * callback, and that callback performs the delete.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.Shared;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Blazored.SessionStorage;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Newtonsoft.Json;
using Microsoft.Extensions.Primitives;
using System.Web;
namespace Fleet.Pages.Account
{
    /// <summary>
    /// Base class for the EmployeesInformation component; the markup binds to its protected fields
    /// and handlers.
    /// </summary>
    public class EmployeesInformationBase : ComponentBase
    {
        [Inject]
        public ILogger<EmployeesInformation> Logger { get; set; }

        [Inject] private IEmployeeService EmployeeService { get; set; }
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationState { get; set; }
        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }


        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        /// <summary>
        /// Built in OnInitializedAsync from the common localizer and used for every notification
        /// text on this page.
        /// </summary>
        DisplayHelper? DisplayHelper { get; set; }
        protected List<EmployeeModel> GetAllEmployees { get; set; } = new List<EmployeeModel>();
        protected EmployeeModel employeeModel = new EmployeeModel();
        /// <summary>
        /// Sent as PageName with both the search query and the delete request.
        /// </summary>
        private readonly string pageName = "EmployeeInformation";
        /// <summary>
        /// Set from session storage on each Load and included in every error log entry.
        /// </summary>
        private string AspNetUserId = string.Empty;
        /// <summary>
        /// Starts true so the page shows as busy until the first Load reaches its finally block.
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// The display values of the grid panel and the edit panel, used as CSS display values; the
        /// handlers always change them as a pair, so exactly one is "block".
        /// </summary>
        protected string displayGrid = "block";
        protected string displayEditMode = "none";
        /// <summary>
        /// Zero while the grid is shown; AddEmployee uses 1, and EditEmployee takes its tab number
        /// from the caller.
        /// </summary>
        protected int tab = 0;

        protected async override Task OnInitializedAsync()
        {
            try
            {
                GridRef = new TelerikGrid<EmployeeModel>();
                DisplayHelper = new DisplayHelper(LocalizerComman);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task Load()
        {
            try
            {

                searchEmployeeQuery.PageName = pageName;
                searchEmployeeQuery.ActionName = nameof(Load);

                // Whitespace trimming runs here on the user-entered search fields, then again
                // after the manager id is added, so that value gets the same step.
                searchEmployeeQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeQuery);

                searchEmployeeQuery.PageNumber = PageNumber;
                searchEmployeeQuery.PageSize = PageSize;
                PageProcessing = true;
                // The session value is read again on every load, so each grid read is limited to
                // the employees under the current manager.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                searchEmployeeQuery.managerAspnetUserId = AspNetUserId;
                searchEmployeeQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeQuery);

                // Returns one page of rows in Data and the overall match count in TotalCount;
                // ReadItems uses both.
                var result = await EmployeeService.GetById<EmployeeModel>(searchEmployeeQuery);
                GetAllEmployees = result.Data;
                TotalRecord = result.TotalCount;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, searchEmployeeQuery, GetAllEmployees }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { PageProcessing = false; }
        }
        /// <summary>
        /// Bound to the confirm dialog; DeleateEmployee assigns it again each time a delete starts.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; }
        /// <summary>
        /// Opens the edit panel on the given tab for the employee identified by AspnetUserId.
        /// </summary>
        protected void EditEmployee(int tabNo, string AspnetUserId)
        {
            try
            {
                displayGrid = "none";
                displayEditMode = "block";
                tab = tabNo;
                EmployeeAspnetUserId = AspnetUserId;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(EditEmployee), JsonHelper.ToJson(new { AspNetUserId, tabNo }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        private EmployeeModel DeleteItem = new EmployeeModel();
        protected async Task DeleateEmployee(EmployeeModel model)
        {
            try
            {
                DeleteItem = model;
                IsDeleteConfirmDialogVisible = true;
                // The callback targets this component, so the component re-renders after the
                // dialog answer is handled.
                UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleateEmployee), JsonHelper.ToJson(new { AspNetUserId, model }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                // The dialog closes on either answer; a cancel does nothing more.
                IsDeleteConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    PageProcessing = true;
                    DeleteItem.PageName = pageName;
                    DeleteItem.ActionName = "Delete";

                    var result = await EmployeeService.Delete<string>(DeleteItem, DeleteItem.AspnetUserId);
                    if (result.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForDelete(result, Localizer["employee"]));
                        // Rebinding makes the grid call ReadItems again, so the deleted row
                        // disappears.
                        GridRef?.Rebind();
                    }
                    else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletUserResponse), JsonHelper.ToJson(new { AspNetUserId, DeleteItem }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { PageProcessing = false; }
        }
        /// <summary>
        /// Returns from the edit panel to the grid and rebinds it, so changes made in the panel
        /// appear.
        /// </summary>
        protected async Task UpdateClose()
        {
            try
            {
                displayGrid = "block";
                displayEditMode = "none";
                tab = 0;
                GridRef?.Rebind();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateClose), JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// An empty employee id on tab 1 tells the edit panel to create a new employee.
        /// </summary>
        protected void AddEmployee()
        {
            displayGrid = "none";
            displayEditMode = "block";
            tab = 1;
            EmployeeAspnetUserId = "";
        }
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            CompositeFilterDescriptor FilterObj = filter as CompositeFilterDescriptor;
                            var Oper = (FilterObj.FilterDescriptors[0] as Telerik.DataSource.FilterDescriptor).Value.ToString();
                            var fileds = (FilterObj.FilterDescriptors[0] as Telerik.DataSource.FilterDescriptor).Member;
                        }
                    }

                    // With grid filters active, all matching rows are fetched in one request and
                    // then filtered and paged in memory. The page size is the last known total or
                    // the constant, whichever is larger. For example, with TotalRecord 57 and a
                    // smaller constant, the request asks for 57 rows from page 1.
                    PageNumber = 1;
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await Load();
                    // The normal page size is restored so the next unfiltered read pages on the
                    // server again.
                    PageSize = ConstantVariables.PageSize;
                    // Applies the grid's own filters, sorting and paging to the fetched list, so
                    // args.Total is the filtered count.
                    DataSourceResult result = GetAllEmployees.ToDataSourceResult(args.Request);
                    args.Data = result.Data;
                    args.Total = result.Total;
                }
                else
                {
                    // Without filters the server does the paging: the grid's page number is passed
                    // through and the server's total is reported.
                    PageNumber = args.Request.Page;
                    await Load();
                    args.Data = GetAllEmployees;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //Search
        protected int PageNumber { get; set; } = 1;
        protected int PageSize { get; set; } = ConstantVariables.PageSize;
        protected int TotalRecord { get; set; }
        protected string EmployeeAspnetUserId = string.Empty;
        protected TelerikGrid<EmployeeModel> GridRef { get; set; } = new TelerikGrid<EmployeeModel>();
        protected SearchEmployeeQuery searchEmployeeQuery = new SearchEmployeeQuery();
        /// <summary>
        /// Only the Enter key starts a search; lowercasing the key name makes the comparison ignore
        /// case.
        /// </summary>
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {

            if (e.Key.ToLower() == "enter")
            {
                await EmployeeFilterChanged();
            }
        }
        /// <summary>
        /// Resetting the grid state to null returns the grid to its default state, so it reads
        /// again from page 1 using the current searchEmployeeQuery fields.
        /// </summary>
        public Task EmployeeFilterChanged()
        {
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        /// <summary>
        /// Replaces the query object, which drops every search field, before the grid is reset and
        /// rebound.
        /// </summary>
        protected void Clear()
        {
            searchEmployeeQuery = new SearchEmployeeQuery();
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            GridRef?.Rebind();
        }

    }
}
