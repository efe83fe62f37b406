/*
 * Code-behind for a Blazor page that shows the signed-in manager's vehicles in a Telerik grid and
 * lets the user assign, unassign or detach vehicles. The grid's read handler calls Load, which
 * fills a reusable search query from the session user id, page number, page size and the plate and
 * status filter fields, then stores the returned rows and total count. Each action method calls
 * the company vehicle service, shows a notification, then reloads and rebinds the grid. Most
 * service calls set PageProcessing first and clear it in a finally block. Exceptions are logged
 * with the relevant ids and shown as a generic error notification.
 */
using System.Resources;
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Environments;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Resources.Account;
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

namespace Fleet.Pages.Account;

public class VehicleInformationBase : ComponentBase
{
  private readonly string pageName = "VehicleInformation";
  /// <summary>
  /// Only Load fills this from session storage, so AddToMyCar and ExportVehicle send whatever value
  /// the most recent Load stored, or an empty string before the first Load.
  /// </summary>
  private string AspNetUserId = string.Empty;

  /// <summary>
  /// The reference is readonly but its contents are replaced: grid rows and status options are
  /// reassigned on each load.
  /// </summary>
  protected readonly ViewVehicleInformation ViewModel = new();
  protected int VehicleId;
  protected bool PageProcessing = true;
  protected int tab;
  [Inject] private ISessionStorageService SessionStorage { get; set; }
  [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
  [Inject] public IServices ApiServices { get; set; }
  [Inject] private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }
  [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; }
  [Inject] public ILogger<UpdateVehicleInformation> Logger { get; set; }

  [Inject] private NavigationManager NavigationManager { get; set; }
  [Inject] public IProductEnvironment productEnvironment { get; set; }

  protected TelerikGrid<EmployeeVehicleModel> GridRef { get; set; } = new();
  private DisplayHelper DisplayHelper { get; set; }

  protected int TotalRecord { get; set; }
  protected string ExportVehicles { get; set; }
  protected int PageNumber { get; set; } = 1;
  /// <summary>
  /// ReadItems raises this temporarily when filters are active and then restores the constant.
  /// </summary>
  protected int PageSize { get; set; } = Constants.CommonProperty.ConstantVariables.PageSize;
  public string carPlateNumber { get; set; }
  public string CarStatus { get; set; }
  public int CompanyId { get; set; }
  private BaseModel baseModel = new BaseModel();
  /// <summary>
  /// Reused across Load calls so its fields persist between reads; Clear replaces it with a fresh
  /// instance.
  /// </summary>
  private SearchEmployeeVehicleQuery searchEmployeeVehicleQuery = new SearchEmployeeVehicleQuery();

  protected override async Task OnInitializedAsync()
  {
    try
    {
      GridRef = new TelerikGrid<EmployeeVehicleModel>();

      // Created before GetCarStatus because that method's error path uses DisplayHelper to build
      // the message.
      DisplayHelper = new DisplayHelper(LocalizerComman);

      await GetCarStatus();
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { VehicleId, AspNetUserId }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
  }

  protected async Task Load()
  {
    try
    {
      PageProcessing = true;

      // Read again on every load rather than cached once at initialisation.
      AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");

      searchEmployeeVehicleQuery.managerAspnetUserId = AspNetUserId;
      searchEmployeeVehicleQuery.PageName = pageName;
      searchEmployeeVehicleQuery.PageNumber = PageNumber;
      searchEmployeeVehicleQuery.PageSize = PageSize;
      searchEmployeeVehicleQuery.ActionName = "Load";
      searchEmployeeVehicleQuery.carPlateNumber = carPlateNumber;
      searchEmployeeVehicleQuery.CarStatus = CarStatus;
      searchEmployeeVehicleQuery.onlyMyVehicles = true;

      // The helper returns the trimmed query, so the result must be reassigned for the trimming to
      // take effect.
      searchEmployeeVehicleQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeVehicleQuery);

      var result = await CompanyVehicleService.GetById<EmployeeVehicleModel>(searchEmployeeVehicleQuery);

      // On failure the previous rows and TotalRecord are kept, so the grid keeps showing stale
      // data without a message.
      if (result.Succeeded)
      {
        ViewModel.EmployeeVehicleModels = result.Data;
        TotalRecord = result.TotalCount;
      }

      // Built from the API base address, the export route, the user id and the page and action
      // names; a null environment leaves the address part empty, giving a URL starting with "/".
      ExportVehicles = $"{productEnvironment?.BaseAPIAddress}/{ApiConstants.CompanyVehicle.ExportVehicle}/{AspNetUserId}?pageName={pageName}&actionName=ExportVehicle";
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { VehicleId, AspNetUserId, searchEmployeeVehicleQuery, ViewModel.EmployeeVehicleModels }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
    finally
    {
      PageProcessing = false;
    }
  }

  /// <summary>
  /// The service result is not inspected; only an exception produces a notification.
  /// </summary>
  protected async void ExportVehicle()
  {
    try
    {
      PageProcessing = true;

      baseModel.PageName = pageName;
      baseModel.ActionName = "ExportVehicle";

      await CompanyVehicleService.ExportVehicle<string>(baseModel, AspNetUserId);
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveEmployeeCar", JsonHelper.ToJson(new { AspNetUserId }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
    finally
    {
      PageProcessing = false;
    }
  }

  protected async Task RemoveEmployeeCar(int vehicleId)
  {
    var updatedItem = new EmployeeModel();

    try
    {
      PageProcessing = true;

      updatedItem.Id = vehicleId;
      updatedItem.PageName = pageName;
      updatedItem.ActionName = "Put";

      // Trimming returns a new reference, so the model is reassigned before sending.
      updatedItem = WhiteSpaceHelper.RtrimLtrim(updatedItem);

      var result = await CompanyVehicleService.UnassignedEmployee<int>(updatedItem);

      if (result.Succeeded)
      {
        ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["unAssignedEmployee"]));

        // Load refreshes the rows held in ViewModel; Rebind then makes the grid run its read
        // handler again.
        await Load();

        GridRef?.Rebind();
      }
      else if (result != null && !result.Succeeded && result.Messages.Count > 0)
      {
        ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));

      }
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveEmployeeCar", JsonHelper.ToJson(new { VehicleId = vehicleId, AspNetUserId, updatedItem }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
    finally
    {
      PageProcessing = false;
    }
  }

  /// <summary>
  /// Links the vehicle to the user id captured by the last Load, using the same success and failure
  /// handling as RemoveEmployeeCar.
  /// </summary>
  protected async Task AddToMyCar(int vehicleId)
  {
    var updatedItem = new AssignVehicleToManagerModel();

    try
    {
      PageProcessing = true;

      updatedItem.PageName = pageName;
      updatedItem.ActionName = "Put";
      updatedItem.AspnetUserId = AspNetUserId;
      updatedItem.Id = vehicleId;

      updatedItem = WhiteSpaceHelper.RtrimLtrim(updatedItem);

      var result = await CompanyVehicleService.AddToManagerVehicle<int>(updatedItem);

      if (result.Succeeded)
      {
        ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["vehicleAssigned"]));

        await Load();

        GridRef?.Rebind();
      }
      else if (result != null && !result.Succeeded && result.Messages.Count > 0)
      {
        ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));

      }
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "AddToMyCar", JsonHelper.ToJson(new { VehicleId = vehicleId, AspNetUserId, updatedItem }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
    finally
    {
      PageProcessing = false;
    }
  }

  /// <summary>
  /// Unlike AddToMyCar, no user id is placed on the model, only the vehicle id.
  /// </summary>
  protected async Task RemoveCar(int vehicleId)
  {
    var updatedItem = new AssignVehicleToManagerModel();

    try
    {
      PageProcessing = true;

      updatedItem.PageName = pageName;
      updatedItem.ActionName = "Put";
      updatedItem.Id = vehicleId;

      updatedItem = WhiteSpaceHelper.RtrimLtrim(updatedItem);

      var result = await CompanyVehicleService.RemoveFromManagerVehicle<int>(updatedItem);

      if (result.Succeeded)
      {
        ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["vehicleUnassigned"]));

        await Load();

        GridRef?.Rebind();
      }
      else if (result != null && !result.Succeeded && result.Messages.Count > 0)
      {
        ViewModel.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
      }
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveCar", JsonHelper.ToJson(new { VehicleId = vehicleId, AspNetUserId, updatedItem }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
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
      // With grid filters active, every record is loaded in a single page and filtering and paging
      // are done in memory by ToDataSourceResult; without filters, paging is left to the server.
      if (args.Request.Filters.Count > 0)
      {
        foreach (var filters in args.Request.Filters)
        {
          if (filters.GetType() == typeof(CompositeFilterDescriptor))
          {
            var _filters = filters as CompositeFilterDescriptor;

            var valueData = (_filters.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
            var member = (_filters.FilterDescriptors[0] as FilterDescriptor).Member;
          }
        }

        PageNumber = 1;
        // The size is the last known total or the default, whichever is larger, e.g. TotalRecord
        // 137 and a default of 10 loads 137 rows; on the first read TotalRecord is 0, so the
        // default is used.
        PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
        await Load();
        // Restored before later unfiltered reads so they page normally again.
        PageSize = ConstantVariables.PageSize;
        var data = ViewModel.EmployeeVehicleModels.ToDataSourceResult(args.Request);

        args.Data = data.Data;
        args.Total = data.Total;
      }
      else
      {
        // Server-side paging: the grid's page number goes into the query and the service's total
        // count drives the pager.
        PageNumber = args.Request.Page;

        await Load();

        args.Data = ViewModel.EmployeeVehicleModels;
        args.Total = TotalRecord;
      }
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ReadItems", JsonHelper.ToJson(new { VehicleId, AspNetUserId, searchEmployeeVehicleQuery, ViewModel.EmployeeVehicleModels }));
      ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
  }

  public async Task GetCarStatus()
  {
    try
    {
      // Status options are loaded once during initialisation; on failure ViewModel.CarStatus keeps
      // its previous value.
      ViewModel.CarStatus = (await ApiServices.GetPaginatedResult<MetaDataModel>(ApiConstants.MetaData.CarStatus, pageName, "Load")).Data;
    }
    catch (Exception ex)
    {
      Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CarStatus", JsonHelper.ToJson(new { CompanyId, CarStatus = ViewModel.CarStatus }));
      ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
    }
  }

  protected void Clear()
  {
    // A fresh query drops any state kept from earlier loads before the filter fields and page are
    // reset.
    searchEmployeeVehicleQuery = new SearchEmployeeVehicleQuery();
    carPlateNumber = null;
    CarStatus = null;
    PageNumber = 1;

    // Clears the grid's own filter, sort and paging state so it matches the reset search fields.
    GridRef?.SetStateAsync(null);

    GridRef?.Rebind();
  }

  public Task EmployeeVehicleFilterChanged()
  {
    // A new filter always starts from the first page so a later page number does not point past
    // the filtered results.
    PageNumber = 1;

    GridRef?.SetStateAsync(null);

    return Task.CompletedTask;
  }

  public async Task KeyHandlerTb(KeyboardEventArgs e)
  {
    // The key name is lower-cased so the comparison ignores case; other keys are ignored.
    if (e.Key.ToLower() == "enter") await EmployeeVehicleFilterChanged();
  }

  /// <summary>
  /// Navigates without forcing a full page load and without replacing the current history entry.
  /// </summary>
  protected void Navigate(string url) => NavigationManager.NavigateTo(url, false, false);
}
