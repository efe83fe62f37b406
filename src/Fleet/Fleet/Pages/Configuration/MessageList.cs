/*
 * Backs a Blazor page that shows email log entries in a Telerik grid, using a company id and
 * pricing model read from browser session storage. On initialization it loads the company's
 * clients for a dropdown. Each grid read event goes through ReadItems, which sets the paging
 * values and calls Load to fill the query and fetch log rows from the logs service. When the grid
 * request carries filters, Load fetches one large page and the grid's filtering and paging are
 * applied in memory instead. ViewGrid and ViewForm hold CSS display values that ViewInfo and Close
 * swap to move between the grid and a detail form.
 */
#region

using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

#endregion

namespace Fleet.Pages.Configuration;

public class MessageListBase : ComponentBase
{
    #region PROPERTIES

    /// <summary>
    /// Set while a service call runs and reset in each finally block; because ReadItems calls Load,
    /// the inner finally clears it before ReadItems itself has finished.
    /// </summary>
    protected bool PageProcessing;

    protected TelerikNotification NotificationComponent { get; set; } = new();

    public List<AllEmailLogResponseModel> AllEmailLogResponse { get; set; } = new();

    /// <summary>
    /// ViewInfo and Close always set these to opposite values, so only one of the grid and the
    /// detail form is displayed.
    /// </summary>
    public string ViewGrid { get; set; } = "block";
    public string ViewForm { get; set; } = "none";

    public int PageNumber { get; set; } = 1;

    public int PageSize { get; set; } = ConstantVariables.PageSize;

    public TelerikGrid<AllEmailLogResponseModel> GridRef { get; set; } = new();

    [Inject]
    // ReSharper disable once PropertyCanBeMadeInitOnly.Local
    public NavigationManager NavigationManager { get; set; }

    public long Id { get; set; }

    public int tab { get; set; }

    // For pagenation
    public int TotalRecord { get; set; }

    public string CompanyId { get; set; }

    public string PricingModel { get; set; }

    #endregion

    #region LOCAL PROPERTIES

    /// <summary>
    /// Sent as PageName on both the log query and baseModel.
    /// </summary>
    private readonly string PageName = "MessageList";

    public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();

    [Inject]
    private ICompanyService CompanyService { get; set; }

    [Inject]
    public ILogger<MessageListBase> Logger { get; set; }

    /// <summary>
    /// Holds the search criteria; Load overwrites its paging and company fields before every
    /// request, and clear replaces the whole instance.
    /// </summary>
    public SearchMessageModelQuery searchMessageModelQuery = new();

    [Inject]
    private ISessionStorageService SessionStorage { get; set; }

    [Inject]
    private ILogsService LogsService { get; set; }

    #endregion

    #region LOCAL PROPERTIES - MODEL

    private BaseModel baseModel = new();

    [Inject]
    private IDisplayHelper DisplayHelper { get; set; }

    #endregion

    #region PAGE ON READ EVENT

    /// <summary>
    ///     Method invoked when the component is ready to start, having received its
    ///     initial parameters from its parent in the render tree.
    ///     Override this method if you will perform an asynchronous operation and
    ///     want the component to refresh when that operation is completed.
    /// </summary>
    /// <returns>A <see cref="Task" /> representing any asynchronous operation.</returns>
    protected override async Task OnInitializedAsync()
    {
        GridRef = new TelerikGrid<AllEmailLogResponseModel>();
        // GetItemAsync yields null when nothing was stored under this key.
        var _pricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
        PricingModel = _pricingModel;
        await GetClientsByCompanyForDropDown();
    }

    /// <summary>
    /// Reads CompanyId from session on every call. AllEmailLogResponse is replaced only when the
    /// result succeeded, so a failed result keeps the previous rows while TotalRecord still takes
    /// the returned TotalCount.
    /// </summary>
    public async Task Load()
    {
        try
        {
            PageProcessing = true;
            var _companyId = await SessionStorage.GetItemAsync<string>("CompanyId");
            CompanyId = _companyId;
            searchMessageModelQuery.PageNumber = PageNumber;
            searchMessageModelQuery.PageName = PageName;
            searchMessageModelQuery.PageSize = PageSize;
            searchMessageModelQuery.CompanyId = CompanyId;

            // The trimmed query is assigned back, so later requests reuse the trimmed values.
            searchMessageModelQuery = WhiteSpaceHelper.RtrimLtrim(searchMessageModelQuery);

            var data = await LogsService.GetAll<AllEmailLogResponseModel>(searchMessageModelQuery);

            if (data.Succeeded)
            {
                AllEmailLogResponse = data.Data;
            }
            TotalRecord = data.TotalCount;
        }
        catch (Exception ex)
        {
            // The exception is logged with the query and current rows and then swallowed, so
            // callers continue with whatever data was already loaded.
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new
            {
                CompanyId,
                searchMessageModelQuery,
                AllEmailLogResponse
            }));
            NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            PageProcessing = false;
        }
    }

    /// <summary>
    /// </summary>
    /// <param name="url"></param>
    public void Navigate(string url)
    {
        NavigationManager.NavigateTo(url);
    }

    /// <summary>
    /// </summary>
    /// <param name="tabNo"></param>
    /// <param name="emailid"></param>
    public void ViewInfo(int tabNo, long emailid)
    {
        // Stores the chosen email id and tab number for the detail form and hides the grid.
        ViewGrid = "none";
        ViewForm = "block";

        Id = emailid;
        tab = tabNo;
    }

    public async Task Close()
    {
        ViewGrid = "block";
        ViewForm = "none";
        tab = 0;
        // Close also resets tab and returns the grid to page 1 with its state cleared.
        await Clear();
    }

    protected Task Clear()
    {
        PageNumber = 1;
        // The SetStateAsync task is discarded rather than awaited, so Clear returns before the
        // grid state reset has finished.
        _ = GridRef?.SetStateAsync(null);

        return Task.CompletedTask;
    }

    /// <summary>
    /// </summary>
    /// <param name="args"></param>
    protected async Task ReadItems(GridReadEventArgs args)
    {
        try
        {
            PageProcessing = true;

            // With filters present, paging moves from the server to memory.
            if (args.Request.Filters.Count > 0)
            {
                foreach (var item in args.Request.Filters)
                {
                    if (item.GetType() == typeof(CompositeFilterDescriptor))
                    {
                        var descriptor = item as CompositeFilterDescriptor;
                        var value = ((FilterDescriptor)descriptor.FilterDescriptors[0]).Value.ToString();
                        var member = ((FilterDescriptor)descriptor.FilterDescriptors[0]).Member;
                    }
                }

                PageNumber = 1;
                // Requests a single page large enough for the last known total; for example, with
                // TotalRecord 230 and a smaller constant page size, 230 rows are fetched at once.
                // On the first read TotalRecord is 0, so the constant size is used.
                PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                await Load();
                // Restored so that later unfiltered reads page normally on the server.
                PageSize = ConstantVariables.PageSize;
                // ToDataSourceResult applies the grid's filters, sorting and paging to the
                // in-memory list and computes the filtered total.
                var data = ((IEnumerable)AllEmailLogResponse).ToDataSourceResult(args.Request);

                args.Data = data.Data;
                args.Total = data.Total;
            }
            else
            {
                // Without filters, the grid's page number is passed straight to the server, and
                // the server's TotalCount drives the pager.
                PageNumber = args.Request.Page;
                await Load();
                args.Data = AllEmailLogResponse;
                args.Total = TotalRecord;
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ReadItems", JsonHelper.ToJson(new
            {
                CompanyId,
                searchMessageModelQuery,
                AllEmailLogResponse

            }));
            NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            PageProcessing = false;
        }
    }

    protected async Task KeyHandlerTb(KeyboardEventArgs e)
    {
        // Lowercasing the key makes the Enter comparison case-insensitive.
        if (e.Key.ToLower() == "enter")
        {
            await searchforMessages();
        }
    }

    /// <summary>
    /// Unlike Clear, this drops all search criteria. Rebind triggers ReadItems, so the grid reloads
    /// from page 1 with an empty query.
    /// </summary>
    protected async Task clear()
    {
        PageNumber = 1;
        searchMessageModelQuery = new SearchMessageModelQuery();
        _ = GridRef?.SetStateAsync(null);
        _ = GridRef?.Rebind();
    }

    /// <summary>
    /// Keeps the current criteria and rebinds, so ReadItems runs Load with them starting at page 1.
    /// </summary>
    protected Task searchforMessages()
    {
        PageNumber = 1;
        _ = GridRef?.SetStateAsync(null);
        _ = GridRef?.Rebind();
        return Task.CompletedTask;
    }

    protected async Task GetClientsByCompanyForDropDown()
    {
        try
        {
            PageProcessing = true;
            baseModel.PageName = PageName;
            baseModel.ActionName = "GetClientsByCompanyForDropDown";
            var _companyId = await SessionStorage.GetItemAsync<string>("CompanyId");
            CompanyId = _companyId;
            // Convert.ToInt32 turns a null company id into 0; a non-numeric value throws, and the
            // catch below handles it.
            var data = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId));

            // The data is assigned without checking Succeeded.
            GetAllCompanyForDropDownResponse = data.Data;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetClientsByCompanyForDropDown", JsonHelper.ToJson(new
            {
                CompanyId,
                GetAllCompanyForDropDownResponse

            }));
            NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            PageProcessing = false;
        }
    }
    #endregion
}
