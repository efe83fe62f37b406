/*
 * Code-behind for a Blazor page that shows the booking lines of one company invoice. On start it
 * takes the selected invoice from the shared state container, or else from browser session
 * storage. It copies the invoice's number, cost center, client and period into one query model and
 * runs the invoice details report with it. It then loads the company's client and cost-center
 * lists. Search, the Enter key and Clear all work on that same query field, and each service
 * method catches and logs its own exceptions and shows a generic notification instead of
 * rethrowing.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Environments;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.Account.CompanyClients.ClientInvoices
{
    public class InvoiceDetailsBase : ComponentBase

    {
        /// <summary>
        /// Holds the report's TotalPrice from the last search whose response had data; it stays
        /// null until then.
        /// </summary>
        protected decimal? totalInvoicePrice;

        [Parameter]
        public int CompanyId { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private ILogger<InvoiceDetailsBase> Logger { get; set; }

        [Parameter]
        public string? InvoiceNo { get; set; }

        [Inject]
        public StateContainerService StateService { get; set; }

        [Parameter]
        public GetAllCompanyInvoiceResponseModel SelectedInvoicDetails { get; set; }

        public GetAllCompanyInvoiceResponseModel InvoicDetailsforSearch { get; set; }

        /// <summary>
        /// The filter model shared by Load, Search, the Enter key handler and Clear, so filters
        /// built on start stay in place when the user searches again.
        /// </summary>
        public InvoiceInsightQueryRequestModel searchInvoiceInsightQueryRequest = new InvoiceInsightQueryRequestModel();
        protected List<CostCenterModel> costCenterModels = new List<CostCenterModel>();
        protected string StartDate = string.Empty;
        protected string EndDate = string.Empty;
        protected string invoice_number = string.Empty;
        /// <summary>
        /// Starts as an empty instance, not null, so the session-storage fallback and the later
        /// calls that read CompanyId have an object to use even when nothing was stored.
        /// </summary>
        protected Application.Models.GetAllCompanyInvoiceResponseModel? SelectedInvoiceDetails = new Application.Models.GetAllCompanyInvoiceResponseModel();
        [Inject]
        private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocComm { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        [Inject]
        public IProductEnvironment? productEnvironment { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        /// <summary>
        /// Export address built in Load from the API base address, the export route and the current
        /// invoice number.
        /// </summary>
        protected string ExportInvoice { get; set; }
        public IEnumerable<object> ExpandedItems { get; set; } = new List<BookingDetail>();
        private List<BookingDetail> bookingDetail { get; set; } = new List<BookingDetail>();
        /// <summary>
        /// The state container wins over session storage; after either source, Load runs first and
        /// then the two dropdown loads. Each of those catches its own errors, so a failed report
        /// does not stop the lists from loading.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                if (this.StateService.Value != null)
                {

                    SelectedInvoiceDetails = StateService.Value;
                    invoice_number = SelectedInvoiceDetails.InvoiceNo;

                    searchInvoiceInsightQueryRequest.InvoiceNo = SelectedInvoiceDetails.InvoiceNo;
                    // The null-conditional reads carry over null when the invoice has no cost
                    // center or client, and a null filter is left out of the "any filter set" test
                    // in SearchInvoiceDetails.
                    searchInvoiceInsightQueryRequest.CostCenter = SelectedInvoiceDetails?.CostCenterName;
                    searchInvoiceInsightQueryRequest.ClientName = SelectedInvoiceDetails?.ClientName;

                    // Period dates are copied only when present, so a missing date leaves whatever
                    // the request already held.
                    if (SelectedInvoiceDetails.InvoicePeriodStartDate != null)
                        searchInvoiceInsightQueryRequest.StartDate = SelectedInvoiceDetails.InvoicePeriodStartDate;

                    if (SelectedInvoiceDetails.InvoicePeriodEndDate != null)
                        searchInvoiceInsightQueryRequest.EndDate = SelectedInvoiceDetails.InvoicePeriodEndDate;
                }
                else
                {
                    // When the "selectedInvoice" key is missing the read gives null, and the ??
                    // keeps the existing empty instance rather than storing null.
                    SelectedInvoiceDetails = await SessionStorage.GetItemAsync<Application.Models.GetAllCompanyInvoiceResponseModel>("selectedInvoice") ?? SelectedInvoiceDetails;
                    invoice_number = await SessionStorage.GetItemAsync<string>("invoice_number");
                }

                await Load();
                await GetClientsByCompanyForDropDown(SelectedInvoiceDetails.CompanyId);
                await GetCostCenter(SelectedInvoiceDetails.CompanyId);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel
                                                                          , nameof(OnInitializedAsync)
                                                                          , JsonHelper.ToJson(new { this.CompanyId })
                                                                          );
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Fills the query again from SelectedInvoiceDetails, runs the report and builds the export
        /// address. The page loader flag is on for the whole run and is cleared in finally, even
        /// after an error.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                ViewModel.Loader = true;

                if (SelectedInvoiceDetails != null)
                {
                    searchInvoiceInsightQueryRequest.InvoiceNo = SelectedInvoiceDetails.InvoiceNo;
                    searchInvoiceInsightQueryRequest.CostCenter = SelectedInvoiceDetails?.CostCenterName;
                    searchInvoiceInsightQueryRequest.ClientName = SelectedInvoiceDetails?.ClientName;

                    if (SelectedInvoiceDetails.InvoicePeriodStartDate != null)
                        searchInvoiceInsightQueryRequest.StartDate = SelectedInvoiceDetails.InvoicePeriodStartDate;

                    if (SelectedInvoiceDetails.InvoicePeriodEndDate != null)
                        searchInvoiceInsightQueryRequest.EndDate = SelectedInvoiceDetails.InvoicePeriodEndDate;
                }
                else
                {
                    invoice_number = await SessionStorage.GetItemAsync<string>("invoice_number");
                    searchInvoiceInsightQueryRequest.InvoiceNo = invoice_number;
                }

                await SearchInvoiceDetails(searchInvoiceInsightQueryRequest);

                // TrimEnd keeps the join to a single slash: a base of "base/" or "base" both give
                // "base/<route>/<invoice number>". A null environment or base address leaves the
                // first part empty.
                ExportInvoice = $"{productEnvironment?.BaseAPIAddress?.TrimEnd('/')}/{ApiConstants.CompanyInformation.ExportInvoices}/{searchInvoiceInsightQueryRequest.InvoiceNo}";

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel
                                                                          , nameof(Load)
                                                                          , JsonHelper.ToJson(new { searchInvoiceInsightQueryRequest.InvoiceNo })
                                                                          );
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// An empty or null company id skips the call and keeps the current cost-center list. The
        /// "Invoice" argument picks the address type that is returned as cost centers.
        /// </summary>
        protected async Task GetCostCenter(string CompanyId)
        {
            try
            {
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "GetCostCenter";
                if (!string.IsNullOrEmpty(CompanyId))
                {
                    var response = await CompanyAddressService.GetAddressType<CostCenterModel>(baseModel, CompanyId.ToString(), "Invoice");
                    this.costCenterModels = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel
                                                                          , nameof(GetCostCenter)
                                                                          , JsonHelper.ToJson(new { CompanyId, costCenterModels })
                                                                          );
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Removes only the stored invoice number; "selectedInvoice" stays in session storage.
        /// Navigation is client-side because forceLoad is false.
        /// </summary>
        protected async Task Close()
        {
            SessionStorage.RemoveItemAsync("invoice_number");
            NavigationManager.NavigateTo($"/compnay-client-invoices", forceLoad: false);
        }
        /// <summary>
        /// View state for the page: loader flag, page name used for request tagging, the latest
        /// report result and its expanded rows.
        /// </summary>
        public InvoiceDetailsView ViewModel = new InvoiceDetailsView();
        /// <summary>
        /// Reused by both dropdown loads; each sets its own ActionName before calling, so the value
        /// reflects the last call made.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        [Inject]
        private ICompanyDesignationService CompanyDesignationService { get; set; }

        [Inject]
        private ICompanyAddressService CompanyAddressService { get; set; }

        [Inject]
        private ICompanyService CompanyService { get; set; }

        /// <summary>
        /// The parameter shadows the field of the same name, so calls pass the field in explicitly.
        /// Tagging the request with page and action names comes before trimming.
        /// </summary>
        protected async Task SearchInvoiceDetails(InvoiceInsightQueryRequestModel searchInvoiceInsightQueryRequest)
        {
            try
            {
                searchInvoiceInsightQueryRequest.PageName = ViewModel.PageName;
                searchInvoiceInsightQueryRequest.ActionName = "SearchInvoiceDetails";

                // The assignment rebinds only the parameter; the field keeps pointing at the
                // object that was passed in.
                searchInvoiceInsightQueryRequest = searchInvoiceInsightQueryRequest.RtrimLtrim();

                // The service is called only if at least one filter is non-null; otherwise a
                // localized validation message asks for search data. The test is for null only, so
                // an empty string still counts as set.
                if (searchInvoiceInsightQueryRequest.InvoiceNo is not null ||
                    searchInvoiceInsightQueryRequest.StartDate is not null ||
                    searchInvoiceInsightQueryRequest.EndDate is not null ||
                    searchInvoiceInsightQueryRequest.CarPlateNo is not null ||
                    searchInvoiceInsightQueryRequest.BookingNo is not null ||
                    searchInvoiceInsightQueryRequest.ServiceName is not null ||
                    searchInvoiceInsightQueryRequest.SubServiceName is not null ||
                    searchInvoiceInsightQueryRequest.CostCenter is not null ||
                    searchInvoiceInsightQueryRequest.ClientName is not null)
                {

                    var response = await CompanyService.GetInvoiceDetailsReport<GetAllInvoiceInsightResponse>(searchInvoiceInsightQueryRequest);
                    // When the response has no data, the earlier results, expanded rows and total
                    // stay on screen.
                    if (response.Data != null)
                    {
                        ViewModel.getAllInvoiceInsightResponses = response.Data;
                        // Expanded rows start as the report's booking list, so every booking of
                        // the loaded invoice is shown expanded.
                        ViewModel.ExpandedItems = ViewModel.getAllInvoiceInsightResponses.Booking;
                        totalInvoicePrice = response.Data.TotalPrice;
                    }
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocComm["invoiceSearchDataRequired"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel
                                                                          , nameof(SearchInvoiceDetails)
                                                                          , JsonHelper.ToJson(new { this.CompanyId, searchInvoiceInsightQueryRequest })
                                                                          );
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Passes false for forceLoad, so the router moves to the page without reloading the app.
        /// </summary>
        protected void Navigate(string PageURL)
        {
            NavigationManager?.NavigateTo(PageURL, false);
        }
        protected async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Lower-casing makes the key name match regardless of case; any other key does
            // nothing.
            if (e.Key.ToLower() == "enter")
            {
                await Search();
            }
        }
        /// <summary>
        /// Swaps in new query and result objects. Bindings then point to the new request, so a
        /// following Search sends whatever defaults that fresh model has.
        /// </summary>
        protected void Clear()
        {
            searchInvoiceInsightQueryRequest = new InvoiceInsightQueryRequestModel();
            ViewModel.getAllInvoiceInsightResponses = new GetAllInvoiceInsightResponse();
        }
        protected async Task Search()
        {
            await SearchInvoiceDetails(searchInvoiceInsightQueryRequest);

        }
        /// <summary>
        /// Removes StateHasChanged from the state container's change event, so later state changes
        /// no longer re-render this component; removing a handler that was never added has no
        /// effect.
        /// </summary>
        public void Dispose()
        {
            StateService.OnStateChange -= StateHasChanged;
        }

        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();

        /// <summary>
        /// Uses the shared global loader flag rather than the page's own, and always clears it in
        /// finally. Convert.ToInt32 gives 0 for a null id and throws on text that is not a number;
        /// that FormatException is caught, logged and shown like any service error.
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown(string CompanyId)
        {
            try
            {
                ValueStateManagement.Loader = true;
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";
                var response = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId));
                // Replaced as a whole with the response data on every successful call.
                GetAllCompanyForDropDownResponse = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel
                                                                          , nameof(GetClientsByCompanyForDropDown)
                                                                          , JsonHelper.ToJson(new { CompanyId, GetAllCompanyForDropDownResponse })
                                                                          );
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
    }
}
