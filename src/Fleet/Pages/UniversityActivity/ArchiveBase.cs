/*
 * Shows archived reminder and alert log entries for the session's company in a paged Telerik grid,
 * and switches between that grid and a detail view. On start it reads the company id and pricing
 * model from session storage and loads the client drop-down. The grid's read event goes through
 * ReadItems, which sets the paging values and calls Load to fetch rows through the reminder and
 * alert log service. These methods share the query object, the paging numbers and the
 * PageProcessing flag. Each one logs a failure and shows a generic notification rather than
 * throwing.
 */
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.SvgIcons;
using LoggerErrorMessageConstant = Fleet.Constants.LoggerErrorMessageConstant;

namespace Fleet.Pages.Configuration
{
    public class ArchiveBase : ComponentBase
    {
        [Inject] private ISessionStorageService SessionStorage { get; set; } = null!;
        [Inject] private IReminderAndAlertLogService ReminderAndAlertLogService { get; set; } = null!;
        [Inject] private ICompanyService CompanyService { get; set;} = null!;
        [Inject] public IServices ApiServices { get; set; } = null!;
        [Inject] public ILogger<Archive> Logger { get; set; } = null!;
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set;} = null!;
        public string PricingModel { get; set;} = null!;
        private DisplayHelper DisplayHelper { get; set; } = null!;
        /// <summary>
        /// This is true while a service call runs, and each method sets it back to false in
        /// finally. When ReadItems calls Load, the flag is already false once Load returns, before
        /// ReadItems has finished.
        /// </summary>
        protected bool PageProcessing;

        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        private readonly string pageName = "Archive";

        /// <summary>
        /// These hold CSS display values. ViewInfo and Close swap them so that only one of the grid
        /// and the form is visible.
        /// </summary>
        protected string ViewGrid = "block";
        protected string ViewForm = "none";

        /// <summary>
        /// This is kept as the string read from session storage and read again before each call. It
        /// is converted to an int only for the drop-down request.
        /// </summary>
        protected string CompanyId = string.Empty;
        protected int ArchiveId;

        private BaseModel baseModel = new BaseModel();
        protected List<ArchiveModel> archiveModel = new();

        protected int tab;
        protected SearchCimmunicationArchiveQuery searchCimmunicationArchiveQuery = new SearchCimmunicationArchiveQuery();
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();

        /// <summary>
        /// PageNumber is the 1-based page sent with the query. PageSize is widened only during a
        /// filtered read.
        /// </summary>
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = ConstantVariables.PageSize;

        protected override async Task OnInitializedAsync()
        {
            GridRef = new TelerikGrid<ArchiveModel>();
      
            try
            {
                // The helper is built first because every catch block uses it to build the error
                // message.
                DisplayHelper = new DisplayHelper(LocalizerComman);

                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");
                PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
                await GetClientsByCompanyForDropDown();
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "OnInitializedAsync",
                    JsonHelper.ToJson(new
                    {
                        CompanyId
                    }));
                }
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Copies the current company, page number and page size into the query and trims its text.
        /// It then asks the service for one page. The returned rows replace archiveModel, and the
        /// returned count goes to TotalRecord.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;

                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");

                searchCimmunicationArchiveQuery.ActionName = "Load";
                searchCimmunicationArchiveQuery.PageName = pageName;
                searchCimmunicationArchiveQuery.PageSize = PageSize;
                searchCimmunicationArchiveQuery.CompanyId = CompanyId;
                searchCimmunicationArchiveQuery.PageNumber = PageNumber;
                // The trim helper returns the query, and that result replaces the field.
                searchCimmunicationArchiveQuery = WhiteSpaceHelper.RtrimLtrim(searchCimmunicationArchiveQuery);
                var pagedData = await ReminderAndAlertLogService.GetById<ArchiveModel>(searchCimmunicationArchiveQuery);
                archiveModel = pagedData.Data;
                TotalRecord = pagedData.TotalCount;
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "Load", JsonHelper.ToJson(new { CompanyId, searchCimmunicationArchiveQuery, archiveModel }));
                }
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
                PageProcessing = true;
                // When any filter is set, server paging is bypassed. Page 1 is requested with a
                // page size of at least TotalRecord, so one call returns every row the last count
                // saw. ToDataSourceResult then filters, sorts and pages those rows in memory. For
                // example, with TotalRecord at 230 and a smaller default, 230 rows are fetched.
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var item = filter as CompositeFilterDescriptor;
                            var value = (item.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var member = (item.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    PageNumber = 1;
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await Load();
                    // The default is restored so that later unfiltered loads page on the server
                    // again.
                    PageSize = ConstantVariables.PageSize;
                    var gridData = archiveModel.ToDataSourceResult(args.Request);
                    args.Data = gridData.Data;
                    args.Total = gridData.Total;
                }
                else
                {
                    // Without filters, the grid's page number goes to the server. The returned
                    // rows are used as they are, and the server count sets the pager's total.
                    PageNumber = args.Request.Page;
                    await Load();
                    args.Data = archiveModel;
                    args.Total = TotalRecord;
                }
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "ReadItems", JsonHelper.ToJson(new { CompanyId, searchCimmunicationArchiveQuery, archiveModel }));
                }
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Hides the grid and shows the form, recording the selected record id and tab number.
        /// </summary>
        protected void ViewInfo(int tabNo, int Id)
        {
            ViewGrid = "none";
            ViewForm = "block";
            ArchiveId = Id;
            tab = tabNo;
        }

        /// <summary>
        /// Returns to the grid, drops the search values and paging, and then reloads from page 1.
        /// </summary>
        protected async Task Close()
        {
            ViewGrid = "block";
            ViewForm = "none";
            await Clear();
            await Load();
        }

        /// <summary>
        /// Replacing the query discards every earlier search value. SetStateAsync(null) resets the
        /// grid state; it is not awaited, so the method returns at once.
        /// </summary>
        protected Task Clear()
        {
            searchCimmunicationArchiveQuery = new SearchCimmunicationArchiveQuery();
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Does the same paging and grid reset as Clear but keeps the current query, so the search
        /// values stay.
        /// </summary>
        public Task ArchiveFilterChanged()
        {
            PageNumber = 1;
            GridRef?.SetStateAsync(null);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The key name is lowercased, so "Enter" matches in any casing.
        /// </summary>
        public async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await ArchiveFilterChanged();
            }
        }

        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";

                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");

                // Convert.ToInt32 turns a null id into 0. A non-numeric id throws, and the catch
                // below handles it.
                GetAllCompanyForDropDownResponse = (await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId))).Data;
            }
            catch (Exception ex)
            {
                if (Logger != null)
                {
                    Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "GetClientsByCompanyForDropDown",
                    JsonHelper.ToJson(new { CompanyId, GetAllCompanyForDropDownResponse }));
                }
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        public TelerikGrid<ArchiveModel> GridRef { get; set; } = new TelerikGrid<ArchiveModel>();

        /// <summary>
        /// This is the row count from the last Load. It sets the grid total and the minimum fetch
        /// size of a filtered read.
        /// </summary>
        public int TotalRecord { get; set; }
    }
}
