/*
 * A Blazor component base backs a page that lists a manager's client employees in a Telerik grid
 * and swaps between that grid and an edit view. On initialisation it loads the company's clients
 * for a dropdown, using the company id kept in session storage. The grid pulls rows through
 * ReadItems, which sets paging on the shared ViewModel and calls Load. Load then fetches employees
 * for the signed-in manager from the employee service. Edit, add and delete flows change display
 * flags and dialog state on the same ViewModel, then Rebind the grid so it reads again. Most
 * handlers log failures and show a generic notification rather than rethrowing.
 */
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.Account.CompanyClients
{
    public class DynamicPricingModeEmployeeListBase : ComponentBase
    {
        #region Variable

        /// <summary>
        /// Carries only the page and action names sent with the client dropdown request.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Shared page state: the search request, paging values, fetched rows, display flags and
        /// dialog state all live here.
        /// </summary>
        public DynamicPricingModeEmployeeListView ViewModel = new DynamicPricingModeEmployeeListView();

        #endregion


        #region Parameters

        [CascadingParameter]
        public Task<Microsoft.AspNetCore.Components.Authorization.AuthenticationState> AuthenticationState { get; set; }

        #endregion

        #region Injections

        [Inject]
        public IServices ApiServices { get; set; }

        [Inject]
        private GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private ICompanyService CompanyService { get; set; }

        [Inject]
        private IEmployeeService EmployeeService { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        [Inject]
        public ILogger<EmployeesInformation> Logger { get; set; }

        #endregion

        #region Context

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Gives GridRef a non-null instance from the start, so later Rebind and
                // SetStateAsync calls have a target.
                ViewModel.GridRef = new TelerikGrid<GetEmployeeResponseModel>();
                await GetClientsByCompanyForDropDown();               
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), new { AspnetUserId = ViewModel.AspNetUserId }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task Load()
        {
            try
            {
                ViewModel.GetClientEmployeesQueryRequest.PageName = ViewModel.pageName;
                ViewModel.GetClientEmployeesQueryRequest.ActionName = "Load";
                // Trims the request's string fields before the manager id is added.
                ViewModel.GetClientEmployeesQueryRequest = WhiteSpaceHelper.RtrimLtrim(ViewModel.GetClientEmployeesQueryRequest);
                // Paging comes from the ViewModel, which ReadItems sets before each call.
                ViewModel.GetClientEmployeesQueryRequest.PageNumber = ViewModel.PageNumber;
                ViewModel.GetClientEmployeesQueryRequest.PageSize = ViewModel.PageSize;
                // Marks the page busy; the finally block clears it on both success and failure.
                ViewModel.PageProcessing = true;
                ViewModel.AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Results are limited to employees under the manager whose id was just read from
                // session storage.
                ViewModel.GetClientEmployeesQueryRequest.ManagerAspnetUserId = ViewModel.AspNetUserId;
                // Trims again so the newly set manager id is covered as well.
                ViewModel.GetClientEmployeesQueryRequest = WhiteSpaceHelper.RtrimLtrim(ViewModel.GetClientEmployeesQueryRequest);
                var response = await EmployeeService.GetClientEmployeesByManagerId<GetEmployeeResponseModel>(ViewModel.GetClientEmployeesQueryRequest);
                ViewModel.GetEmployeeResponse = response.Data;
                // TotalCount is the server-side total, which the grid uses for its pager on
                // unfiltered reads.
                ViewModel.TotalRecord = response.TotalCount;
             }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), new { ViewModel.AspNetUserId, ViewModel.GetClientEmployeesQueryRequest, ViewModel.GetEmployeeResponse }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.PageProcessing = false;
            }
        }
        public void EditEmployee(int tabNo, string AspnetUserId)
        {
            try
            {
                // Hides the grid and shows the edit view on the chosen tab for that employee.
                ViewModel.displayGrid = "none";
                ViewModel.displayEditMode = "block";
                ViewModel.tab = tabNo;
                ViewModel.EmployeeAspnetUserId = AspnetUserId;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(EditEmployee), new { ViewModel.AspNetUserId, tabNo }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Only stages the delete: it keeps the row, opens the confirm dialog and points the
        /// dialog's callback at DeletUserResponse.
        /// </summary>
        public async Task DeleateEmployee(GetEmployeeResponseModel model)
        {
            try
            {
                ViewModel.DeleteItem = model;
                ViewModel.IsDeleteConfirmDialogVisible = true;
                ViewModel.UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleateEmployee), new { ViewModel.AspNetUserId, model }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
              
                // The dialog closes whichever button was pressed; the delete itself runs only on
                // confirmation.
                ViewModel.IsDeleteConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    ViewModel.PageProcessing = true;
                    ViewModel.DeleteItem.PageName = ViewModel.pageName;
                    ViewModel.DeleteItem.ActionName = "Delete";
                    // Deletes by the staged row's own AspnetUserId and sends the row for page and
                    // action context.
                    var response = await EmployeeService.DeleteById<string>(ViewModel.DeleteItem, ViewModel.DeleteItem.AspnetUserId);

                    // A notification built from the response is shown whether the delete succeeded
                    // or not.
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForDelete(response, Localizer["employee"]));
                    if (response.Succeeded)
                    {
                        // Rebind makes the grid raise its read again, so the removed row
                        // disappears only after a successful delete.
                        ViewModel.GridRef?.Rebind();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletUserResponse), new { ViewModel.AspNetUserId, ViewModel.DeleteItem }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.PageProcessing = false;
            }
        }
        public async Task UpdateClose()
        {
            try
            {
                // Returns from the edit view to the grid, resets the tab and reloads rows so any
                // edits show.
                ViewModel.displayGrid = "block";
                ViewModel.displayEditMode = "none";
                ViewModel.tab = 0;
                ViewModel.GridRef?.Rebind();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateClose), new { AspnetUserId = ViewModel.AspNetUserId }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public void AddEmployee()
        {
            ViewModel.displayGrid = "none";
            ViewModel.displayEditMode = "block";
            // Tab 1 with an empty employee id opens the edit view for a new employee rather than
            // an existing one.
            ViewModel.tab = 1;
            ViewModel.EmployeeAspnetUserId = "";
        }
        /// <summary>
        /// Grid read handler; each call maps onto one or more Load calls.
        /// </summary>
        public async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // When filters are active, server paging is bypassed so that filtering can run in
                // memory over every row.
                if(args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var compositeFilter = filter as CompositeFilterDescriptor;
                            var filterVale = (compositeFilter.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var filterMember = (compositeFilter.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    ViewModel.PageNumber = 1;
                    // Requests a single page large enough for all rows, using the total from the
                    // previous read. For example, a total of 230 with a smaller default asks for
                    // 230 rows on page 1.
                    ViewModel.PageSize = Math.Max(ViewModel.TotalRecord, ConstantVariables.PageSize);
                    await Load();
                    // Restores the default page size so the next unfiltered read pages normally
                    // again.
                    ViewModel.PageSize = ConstantVariables.PageSize;
                    // Applies the grid's filters, sorting and paging locally to the full list and
                    // returns that result's data and total.
                    var response = ViewModel.GetEmployeeResponse.ToDataSourceResult(args.Request);
                    args.Data = response.Data;
                    args.Total = response.Total;
                }
                else
                {
                    // Without filters the grid's page number goes straight to the server, and the
                    // returned total drives the pager.
                    ViewModel.PageNumber = args.Request.Page;
                    await Load();
                    args.Data = ViewModel.GetEmployeeResponse;
                    args.Total = ViewModel.TotalRecord;
                }
              

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), new { AspnetUserId = ViewModel.AspNetUserId }.ToJson());
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
       
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Matches Enter regardless of case, so only that key triggers a search.
            if (e.Key.ToLower() == "enter")
            {
                await EmployeeFilterChanged();
            }
        }
        public Task EmployeeFilterChanged()
        {
            // A new search always starts from the first page.
            ViewModel.PageNumber = 1;
            // Resetting the grid state with null clears its filters, sorting and page, so the grid
            // reads again with the current search request.
            ViewModel.GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }
        public void Clear()
        {
            // Replaces the request with a fresh model, which drops every search criterion; the
            // grid is then reset and reloaded.
            ViewModel.GetClientEmployeesQueryRequest = new GetClientEmployeesQueryRequestModel();
            ViewModel.PageNumber = 1;
            ViewModel.GridRef?.SetStateAsync(null);
            ViewModel.GridRef?.Rebind();
        }
        
        /// <summary>
        /// Fills the client dropdown for the company whose id is stored in session storage; it runs
        /// once, during initialisation.
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                ViewModel.PageProcessing = true;
                baseModel.PageName = ViewModel.pageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";
                ViewModel.CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");

                var Response = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, ViewModel.CompanyId);
                // Only Data is kept; on failure the catch logs the company id and the current
                // list.
                ViewModel.GetAllCompanyForDropDownResponse = Response.Data;

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), new { ViewModel.CompanyId, ViewModel.GetAllCompanyForDropDownResponse }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.PageProcessing = false;
            }
        }
        #endregion
    }
}
