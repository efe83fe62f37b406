/*
 * Code-behind for a Blazor page that lists the leasing companies of the company id held in session
 * storage in a server-paged Telerik grid, and switches between that grid and an add/edit form.
 * Initialization loads the leasing mode metadata. Each grid read goes through ReadItems, which
 * sets the paging values and calls Load, and Load sends the search query to the leasing company
 * service. Deleting is a two-step flow: DeleateLeasingCompany remembers the row and opens the
 * confirm dialog, and DeletUserResponse deletes on confirmation and rebinds the grid.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Fleet.Constants.CommonProperty;
using Fleet.Constants;
using Blazored.SessionStorage;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components.Forms;
using Fleet.Resources.Common;
using Infrastructure.Wrapper;
using CoreLibrary.Helper;

namespace Fleet.Pages.Account
{
    public class LeasingCompanyBase : ComponentBase
    {
        private readonly string pageName = "Leasing Company";
        /// <summary>
        /// Read again from session storage on every Load, so it follows the current session value.
        /// </summary>
        protected string CompanyId = string.Empty;
        /// <summary>
        /// Zero means a new record (set by AddLeasing); EditLeasingCompany sets it to the selected
        /// row's id.
        /// </summary>
        protected int LeasingCompanyId = 0;
        /// <summary>
        /// Load sets this true on entry and false in its finally block, so it resets even when
        /// loading throws.
        /// </summary>
        protected bool PageProcessing = true;
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        protected List<LeasingCompanyModel> leasingCompanyModels = new List<LeasingCompanyModel>();
        /// <summary>
        /// CSS display values: the grid and the form toggle between "block" and "none", and only
        /// one of them shows at a time.
        /// </summary>
        protected string ViewGrid = "block";
        protected string ViewForm = "none";
        /// <summary>
        /// Zero while the grid is shown; AddLeasing sets 1 and EditLeasingCompany sets the tab the
        /// caller asks for.
        /// </summary>
        protected int tab = 0;
        /// <summary>
        /// Holds the id chosen for deletion between the click and the dialog answer.
        /// </summary>
        private BaseModel DeleteItem = new();


        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IMetaDataService MetaDataService { get; set; }

        [Inject]
        public ILogger<LeasingCompanyBase> Logger { get; set; }

        [Inject]
        private ILeasingCompanyService LeasingCompanyService { get; set; }

        /// <summary>
        /// Reassigned on every delete request so the dialog's answer reaches DeletUserResponse.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }

        public bool IsDeleteConfirmDialogVisible { get; set; } = false;

        protected int PageNumber { get; set; } = 1;
        /// <summary>
        /// Normally the constant page size; ReadItems enlarges it only for the length of a filtered
        /// load.
        /// </summary>
        protected int PageSize { get; set; } = ConstantVariables.PageSize;

        [Inject]
        private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        private DisplayHelper DisplayHelper { get; set; }

        public List<MetaDataModel> LeasingModeList = new List<MetaDataModel>();

        protected TelerikGrid<LeasingCompanyModel> GridRef { get; set; } = new TelerikGrid<LeasingCompanyModel>();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                GridRef = new TelerikGrid<LeasingCompanyModel>();

                DisplayHelper = new DisplayHelper(LocalizerComman);

                // Errors inside GetLeasingModeListMetdata are caught and reported there, so they
                // do not reach the catch below.
                await GetLeasingModeListMetdata();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { LeasingModeList }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }

        public async Task GetLeasingModeListMetdata()
        {
            try
            {
                var model = new MetaDataBaseModel();
                model.PageName = this.pageName;
                model.ActionName = nameof(GetLeasingModeListMetdata);
                model.MetaDataName = "LeasingCompanyMode";

                var metaDataList = await MetaDataService.GetByMetadataName<MetaDataModel>(model);

                // On failure LeasingModeList keeps its previous value, which is empty after
                // construction.
                if (metaDataList.Succeeded)
                {
                    LeasingModeList = metaDataList.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetLeasingModeListMetdata), JsonHelper.ToJson(new { MetaDataName = "LeasingCompanyMode" }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task Load()
        {
            try
            {
                PageProcessing = true;

                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");

                searchLeasingCompanyQuery.PageNumber = PageNumber;
                searchLeasingCompanyQuery.PageSize = PageSize;
                // The query is replaced by the helper's result, so later reads of
                // searchLeasingCompanyQuery see the processed values.
                searchLeasingCompanyQuery = WhiteSpaceHelper.RtrimLtrim(searchLeasingCompanyQuery);

                var data = await LeasingCompanyService.GetByCompanyId<LeasingCompanyModel>(searchLeasingCompanyQuery, CompanyId);
                if (data.Succeeded)
                {
                    leasingCompanyModels = data.Data;
                    // TotalRecord feeds the grid total for unfiltered pages and sets the fetch
                    // size for filtered reads.
                    TotalRecord = data.TotalCount;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { CompanyId, leasingCompanyModels }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // With grid filters active, filtering, sorting and paging run in memory: the whole
                // set is fetched as one page and then processed by ToDataSourceResult.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (IFilterDescriptor item in args.Request.Filters)
                    {
                        if (item.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            CompositeFilterDescriptor descriptor = item as CompositeFilterDescriptor;
                            string filterValue = (descriptor.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var member = (descriptor.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }

                    PageNumber = 1;
                    // Sizes the single page to hold every known record, e.g. TotalRecord 230 with
                    // a constant of 10 gives a page size of 230; TotalRecord comes from the
                    // previous load.
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await Load();
                    // Restored right after the load so later unfiltered reads page normally.
                    PageSize = ConstantVariables.PageSize;
                    var finalResult = leasingCompanyModels.ToDataSourceResult(args.Request);

                    args.Data = finalResult.Data;
                    args.Total = finalResult.Total;


                }
                else
                {
                    // Without filters the server does the paging: the grid's page number is passed
                    // through, and the rows and total are used as returned.
                    PageNumber = args.Request.Page;

                    await Load();

                    args.Data = leasingCompanyModels;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { CompanyId, leasingCompanyModels }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task AddLeasing()
        {
            // Zero tells the form to create rather than edit.
            LeasingCompanyId = 0;
            ViewGrid = "none";
            ViewForm = "block";
            tab = 1;
        }
        protected async Task EditLeasingCompany(int tabNo, int Id)
        {
            LeasingCompanyId = Id;
            ViewGrid = "none";
            ViewForm = "block";
            tab = tabNo;
        }
        /// <summary>
        /// Does not delete anything; it only records the id and opens the confirmation dialog.
        /// </summary>
        protected async Task DeleateLeasingCompany(LeasingCompanyModel model)
        {
            try
            {
                DeleteItem = new BaseModel
                {
                    Id = model.Id
                };

                IsDeleteConfirmDialogVisible = true;

                // Binding the callback to this component lets its invocation trigger a re-render
                // of this page.
                UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleateLeasingCompany), JsonHelper.ToJson(new { CompanyId, model }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        public async Task DeletUserResponse(bool isConfirmed)
        {
            try
            {
                // A cancelled dialog skips the service call; the finally block still hides the
                // dialog.
                if (isConfirmed)
                {
                    DeleteItem.PageName = pageName;
                    DeleteItem.ActionName = "Delete";
                    var data = await LeasingCompanyService.DeleteLeasingCompany<int>(DeleteItem, DeleteItem.Id);
                    if (data.Succeeded)
                    {
                        NotificationComponent.Show(DisplayHelper.DisplayMessageForDelete(data, Localizer["leasingCompany"]));
                        // Rebind makes the grid run ReadItems again, so the deleted row
                        // disappears.
                        GridRef?.Rebind();
                    }
                    else if (data != null && !data.Succeeded && data.Messages.Count > 0)
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(data.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletUserResponse), JsonHelper.ToJson(new { CompanyId, DeleteItem }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs whether the user confirmed, cancelled or the call threw, so the dialog
                // always closes.
                IsDeleteConfirmDialogVisible = false;
            }
        }
        /// <summary>
        /// Returns from the form to the grid and rebinds so that rows added or edited in the form
        /// appear.
        /// </summary>
        protected async Task UpdateClose()
        {
            try
            {
                ViewGrid = "block";
                ViewForm = "none";
                tab = 0;

                GridRef?.Rebind();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateClose), JsonHelper.ToJson(new { CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected int TotalRecord { get; set; }
        public SearchLeasingCompanyQuery searchLeasingCompanyQuery = new SearchLeasingCompanyQuery();
        /// <summary>
        /// Resets the search query, returns to the first page and clears grid state such as filters
        /// before reloading.
        /// </summary>
        protected void Clear()
        {
            searchLeasingCompanyQuery = new SearchLeasingCompanyQuery();
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            GridRef?.Rebind();
        }

        /// <summary>
        /// Restarts paging at page 1 and clears the grid state; it returns a completed task so it
        /// can serve as an async handler.
        /// </summary>
        public Task LeasingCompanyFilterChanged()
        {
            PageNumber = 1;
            GridRef?.SetStateAsync(null);

            return Task.CompletedTask;
        }
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Lower-casing the key makes the Enter check case-insensitive; other keys are ignored.
            if (e.Key.ToLower() == "enter")
            {
                await LeasingCompanyFilterChanged();
            }
        }
    }
}
