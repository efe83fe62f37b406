/*
 * Lists a company's client invoices in a Telerik grid and lets the user pick or delete one.
 * ReadItems is the grid's read handler. With no filters or sorts it asks ICompanyService for one
 * page through Load. With any filter or sort it fetches every record through LoadAllRecords and
 * lets ToDataSourceResult filter, sort and page in memory. Selecting an invoice stores it in
 * session storage and hands it to the shared state service. Delete opens a confirmation whose
 * answer DeletUserResponse acts on. OnInitializedAsync subscribes StateHasChanged to that service
 * and Dispose removes the subscription.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Fleet.Resources.Account;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
using Telerik.DataSource.Extensions;
using Fleet.Helper;
using Fleet.Constants;
using Telerik.DataSource;
using Microsoft.AspNetCore.Components.Web;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Fleet.Constants.CommonProperty;
using Application.Models;
using Fleet.Resources.Enums;
using Blazored.SessionStorage;

namespace Fleet.Pages.Account.CompanyClients.ClientInvoices
{
    public partial class InvoicesBase : ComponentBase
    {
        /// <summary>
        /// CSS display value for the invoice panel. It is "none" until SelectInvoice sets it to
        /// "block".
        /// </summary>
        protected string displayInvoice = "none";
        protected bool showInvoice;
        #region Parameters
        [Parameter] public int CompanyId { get; set; }
        #endregion

        #region Services
        [Inject] private NavigationManager? NavigationManager { get; set; }
        [Inject] private ICompanyService? CompanyService { get; set; }
        [Inject] private ILogger<InvoicesBase>? Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }
        [Inject] private ISessionStorageService? SessionStorage { get; set; }
        #endregion

        #region HelperClasses
        [Inject] private IDisplayHelper? DisplayHelper { get; set; }
        [Inject] public StateManagement.GlobalValueState ValueStateManagement { get; set; }
        [Inject] public StateManagement.StateContainerService stateService { get; set; }

        #endregion

        #region ViewModels
        /// <summary>
        /// Shared by every method: paging numbers, the outgoing request, the grid reference, the
        /// loaded rows and total, the loader flag and the delete dialog state.
        /// </summary>
        public InvoicesView ViewModel = new();
        BaseModel baseModel = new BaseModel();
        protected GetAllCompanyInvoiceResponseModel InvoiceDetials { get; set; }

        public bool IsInvoiceSelected { get; set; } = false;

        [Parameter]
        public EventCallback<GetAllCompanyInvoiceResponseModel> OnInvoiceSelection { get; set; }
        #endregion

        protected override async Task OnInitializedAsync()
        {

            ViewModel.DeleteItem.PageName = ViewModel.PageName;
            // The first request is limited to the current year and month. Clear later sets both to
            // null.
            ViewModel.PaginatedPostRequest = new GetAllCompanyClientInvoicesQueryRequestModel()
            {
                PageSize = ViewModel.PageSize,
                PageNumber = ViewModel.PageNumber,
                PageName = ViewModel.PageName,
                CompanyId = CompanyId,
                Year = DateTime.Now.Year,
                Month = DateTime.Now.Month
            };

            // Gives GridRef an instance from initialization on. DeletUserResponse calls Rebind on
            // it without a null check.
            ViewModel.GridRef = new TelerikGrid<GetAllCompanyInvoiceResponseModel>();
            // Re-renders this component whenever the state service raises OnStateChange. Dispose
            // must remove the handler, or the service keeps a reference to this component.
            stateService.OnStateChange += StateHasChanged;
        }

        protected void SelectInvoice(GetAllCompanyInvoiceResponseModel SelectedInvoice)
        {
            try
            {
                showInvoice = true;
                // Writes the company id, as a string, onto the grid row object itself before it is
                // stored and shared.
                SelectedInvoice.CompanyId = CompanyId.ToString();
                InvoiceDetials = SelectedInvoice;
                // Stores the invoice under the session key "selectedInvoice" and then passes the
                // same object to stateService.
                SessionStorage.SetItemAsync<GetAllCompanyInvoiceResponseModel>("selectedInvoice", InvoiceDetials);
                stateService.SetValue(SelectedInvoice);

                displayInvoice = "block";
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectInvoice), JsonHelper.ToJson(new { SelectedInvoice }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        #region Crud Operation

        /// <summary>
        /// Both filter and sort paths need all rows on the client, because filtering and sorting
        /// are done locally. Only the plain paging path relies on the server for paging.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                //do any required filtering here if required

                //HACK This is specifically added for case In case other field search.The data does not clear from Grid Data
                //So basically Case of Telerik For Filtering the data you need to manually ,adjust the filter then perform this opreation
                if (args.Request.Filters.Count > 0)
                {
                    foreach (IFilterDescriptor filterDescriptor in args.Request.Filters)
                    {
                        if (filterDescriptor.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            CompositeFilterDescriptor? compositeFilterDescriptor = filterDescriptor as CompositeFilterDescriptor;

                            string value = (compositeFilterDescriptor.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            string member = (compositeFilterDescriptor.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }

                    // ToDataSourceResult then applies the request's filters, sorts and page to the
                    // full list. Its Total is the count after filtering, so the pager matches the
                    // filtered rows.
                    await LoadAllRecords();
                    DataSourceResult result = ViewModel.GetAllCompanyInvoiceResponse.ToDataSourceResult(args.Request);

                    args.Data = result.Data;
                    args.Total = result.Total;
                    return;
                }

                //HACK This is specifically added for case In case Sort Operation.I Telerik Sort is not working properly on server basis
                if (args.Request.Sorts.Count > 0)
                {
                    // Same full-load path as for filters. It is taken only when no filter is set,
                    // since the filter branch returns first.
                    await LoadAllRecords();
                    DataSourceResult result = ViewModel.GetAllCompanyInvoiceResponse.ToDataSourceResult(args.Request);

                    args.Data = result.Data;
                    args.Total = result.Total;
                    return;
                }

                // Server paging: the grid's requested page goes into the view model, and Load
                // copies it into the request.
                ViewModel.PageNumber = args.Request.Page;
                await Load();

                // Data holds one page, while Total is the server's full count, so the pager still
                // shows every page.
                args.Data = ViewModel.GetAllCompanyInvoiceResponse;
                args.Total = ViewModel.TotalRecord;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { args }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Fetches every record in at most two calls. Example: PageSize 10 and no total known yet.
        /// The first call uses size 10 and reports TotalCount 57. Since 57 &gt; 10, a second call
        /// fetches 57. If 57 was already known, one call of size 57 is enough unless the count has
        /// grown.
        /// </summary>
        private async Task LoadAllRecords()
        {
            ViewModel.PageNumber = 1;
            ViewModel.PaginatedPostRequest.PageSize = ViewModel.TotalRecord > 0 ? ViewModel.TotalRecord : ViewModel.PageSize;
            await Load();
            if (ViewModel.TotalRecord > ViewModel.PaginatedPostRequest.PageSize)
            {
                ViewModel.PaginatedPostRequest.PageSize = ViewModel.TotalRecord;
                await Load();
            }
            // Restores the normal page size so later server-paged Loads are not oversized.
            // PageNumber stays 1, but the paging path of ReadItems sets it again.
            ViewModel.PaginatedPostRequest.PageSize = ViewModel.PageSize;
        }

        /// <summary>
        /// Sends PaginatedPostRequest with the current page number. It replaces the loaded rows and
        /// total, and keeps Loader true only while the call runs.
        /// </summary>
        protected async Task Load()
        {

            try
            {
                ViewModel.Loader = true;
                ViewModel.PaginatedPostRequest.ActionName = nameof(PageActions.Load);
                ViewModel.PaginatedPostRequest.PageNumber = ViewModel.PageNumber;
                // The company id is read from session key "CompanyId" on every load and overwrites
                // the CompanyId parameter. That stored value, not the parameter, decides whose
                // invoices come back.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                ViewModel.PaginatedPostRequest.CompanyId = CompanyId;
                PaginatedResult<GetAllCompanyInvoiceResponseModel> paginatedResult = await CompanyService.GetCompanyClientInvoice<GetAllCompanyInvoiceResponseModel>(ViewModel.PaginatedPostRequest);

                // If the call throws, these keep their previous values, and ReadItems then hands
                // those older rows to the grid.
                ViewModel.GetAllCompanyInvoiceResponse = paginatedResult.Data;
                ViewModel.TotalRecord = paginatedResult.TotalCount;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { ViewModel.GetAllCompanyInvoiceResponse }));
                // This reports through the view model's notification component, unlike the other
                // handlers, which use ValueStateManagement.
                ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        protected void Navigate(string PageURL)
        {
            NavigationManager?.NavigateTo(PageURL);
        }

        /// <summary>
        /// Deletes nothing itself. It records the id, shows the confirmation dialog, and wires the
        /// dialog's answer to DeletUserResponse.
        /// </summary>
        protected async Task Delete(GetAllCompanyInvoiceResponseModel deleteObject)
        {
            try
            {
                ViewModel.DeleteItem.Id = deleteObject.Id;
                ViewModel.IsDeleteConfirmDialogVisible = true;
                ViewModel.UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Delete), JsonHelper.ToJson(new { ViewModel.DeleteItem }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }

        }

        /// <summary>
        /// Acts only when the user confirms. On success it reports and calls Rebind, which runs
        /// ReadItems again so the removed row disappears.
        /// </summary>
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                if (isConfirmed)
                {
                    ViewModel.DeleteItem.ActionName = nameof(PageActions.Delete);

                    IResult<string> serviceResponse = await CompanyService.DeleteCompanyInvoice<string>(ViewModel.DeleteItem);

                    if (serviceResponse.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete(serviceResponse, LocalizerComman["invoice"]));
                        ViewModel.GridRef.Rebind();
                    }
                    else if (serviceResponse != null && !serviceResponse.Succeeded && serviceResponse.Messages.Count > 0)
                    {
                        // Only the first of the service's messages is shown.
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(serviceResponse.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletUserResponse), JsonHelper.ToJson(new { ViewModel.DeleteItem }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Hides the dialog in every case: confirmed, cancelled, failed or thrown.
                ViewModel.IsDeleteConfirmDialogVisible = false;
            }
        }

        #endregion
        #region  Common Function

        /// <summary>
        /// Matches the key name case-insensitively, so any casing of "Enter" starts a search.
        /// </summary>
        protected async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await Search();
            }
        }

        /// <summary>
        /// Rebuilds the request with the year and month values from initialization removed. It then
        /// resets the grid's state and returns at once.
        /// </summary>
        protected Task Clear()
        {
            ViewModel.PageNumber = 1;
            ViewModel.PaginatedPostRequest = new GetAllCompanyClientInvoicesQueryRequestModel()
            {
                PageSize = ViewModel.PageSize,
                PageNumber = ViewModel.PageNumber,
                PageName = ViewModel.PageName,
                CompanyId = CompanyId,
                Year = null,
                Month = null
            };

            ViewModel?.GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Changes no request fields. It relies on whatever criteria PaginatedPostRequest already
        /// holds, and only returns to page 1 and resets the grid state.
        /// </summary>
        protected Task Search()
        {

            ViewModel.PageNumber = 1;  //Init Page Count

            ViewModel?.GridRef?.SetStateAsync(null);

            return Task.CompletedTask;
        }
        #endregion

        /// <summary>
        /// Unsubscribes the handler added in OnInitializedAsync.
        /// </summary>
        public void Dispose()
        {
            stateService.OnStateChange -= StateHasChanged;
        }
    }
}
