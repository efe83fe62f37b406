/*
 * Supplies data to the invoice grid one page at a time: the grid calls ReadItems, which records
 * the requested page and runs Load. Load reads the company id from browser local storage, fills a
 * reused PaginatedBaseModel with that id, page name, action, page number and page size, asks the
 * recurring fee service for that page, and stores the rows and total count. Both methods catch
 * errors, log them and show a generic notification through the shared state, so a failed load
 * leaves the previous rows and total in place.
 */
using System;
using System.Collections.Generic;
using Fleet.Constants.CommonProperty;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Fleet.Shared;
using Application.Models;
using Fleet.Resources.Account;
using Fleet.Resources.Shared;
using Fleet.Environments;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Blazored.LocalStorage;
using Fleet.Services;

namespace Fleet.Pages.Account.CompanyClients.RecurringFee
{
    public class RecurringFeeInvoiceListBase : ComponentBase
    {
        [Inject] public IRecurringFeeService RecurringFeeService { get; set; }

        [Inject] public ILogger<RecurringFeeInvoiceListBase> Logger { get; set; }

        [Inject] public GlobalValueState ValueStateManagement { get; set; }

        [Inject] private ILocalStorageService LocalStorage { get; set; }

        [Inject] private IDisplayHelper DisplayHelper { get; set; }

        protected bool Loader = false;
        /// <summary>
        /// One instance is reused for every request; each Load overwrites all five fields it sends.
        /// </summary>
        private PaginatedBaseModel paginatedBaseModel = new PaginatedBaseModel();
        private List<RecurringFeeInvoiceModel> recurringFeeInvoiceModels = new List<RecurringFeeInvoiceModel>();
        /// <summary>
        /// Starts at 1 and is set from the grid's request before each Load.
        /// </summary>
        public int PageNumber = 1;
        private int CompanyId;
        /// <summary>
        /// Read by the grid markup, which turns paging on once this is above 0.
        /// </summary>
        public int TotalRecord { get; set; }
        private string PageName = "RecurringFeeInvoiceList";

        protected async Task ReadItems(GridReadEventArgs args)
        {

            try
            {
                // Only the page number is taken from the request; for example, clicking page 3
                // makes Load send PageNumber 3 with ConstantVariables.PageSize.
                PageNumber = args.Request.Page;
                await Load();
                // Load catches its own errors, so these lines also run after a failed load and
                // hand the grid the rows and total from the last successful one, or an empty list
                // and 0 if none succeeded.
                args.Data = recurringFeeInvoiceModels;
                args.Total = TotalRecord;
            }
            catch (Exception ex)
            {
                // The request args are serialized into the log entry to record which page was
                // asked for.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { args }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        public async Task Load()
        {
            try
            {
                // The company id is read again on every page request, so a changed value in local
                // storage applies from the next page on.
                CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
                Loader = true;
                paginatedBaseModel.Id = CompanyId;
                paginatedBaseModel.PageName = PageName;
                paginatedBaseModel.ActionName = "Get";
                paginatedBaseModel.PageNumber = PageNumber;
                paginatedBaseModel.PageSize = ConstantVariables.PageSize;
                var result = await RecurringFeeService.GetAllRecurringFeeInvoice<RecurringFeeInvoiceModel>(paginatedBaseModel);
                // Data and TotalCount replace the stored rows and total; the total feeds both
                // args.Total and the grid's Pageable check.
                recurringFeeInvoiceModels = result.Data;
                TotalRecord = result.TotalCount;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // finally clears Loader on success and on error alike.
                Loader = false;
            }
        }
    }
}
