/*
 * Blazor code-behind for a booked services details component, keeping its UI flags in a separate
 * view object. Two handlers switch change-services mode on and off by setting both change flags
 * together. Each handler and initialization ends by clearing the loader flag in a finally block.
 * Any exception is logged with the method name and shown through the shared notification component
 * from global state.
 */
using Fleet.Constants;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Application.Models;
using Fleet.Helper;

namespace Fleet.Pages.FleetBookings;

/// <summary>
/// Loader starts true, so the loading indicator shows until initialization reaches its finally
/// block.
/// </summary>
public class BookedServicesDetailsView
{
    public string PageName { get; set; } = "BookedServicesDetailsBase";
    public bool Loader { get; set; } = true;
    public bool IsButtonDisabled { get; set; }
    public bool IsChangeServices { get; set; }
    public bool IsChangeEnabled { get; set; }
}

public class BookedServicesDetailsBase : ComponentBase
{
    #region DI

    [Inject]
    public GlobalValueState ValueStateManagement { get; set; }

    [Inject]
    public ILogger<BookedServicesDetailsBase> Logger { get; set; }

    [Inject]
    public IStringLocalizer<ResourceCommon> LocCommon { get; set; }

    [Inject]
    public IAccidentDamageService AccidentDamageService { get; set; }

    [Inject]
    private IDisplayHelper DisplayHelper { get; set; }
    #endregion
    public BookedServicesDetailsView ViewModel { get; set; } = new BookedServicesDetailsView();

    /// <summary>
    /// Supplied by the parent component; when no value is bound it stays an empty model rather than
    /// null.
    /// </summary>
    [Parameter]
    
    public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();
    /// <summary>
    /// Sets the loader and then clears it in finally, so the loader is false once initialization
    /// finishes, whether or not it threw.
    /// </summary>
    protected async override Task OnInitializedAsync()
    {
        try
        {
            ViewModel.Loader = true;
       
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, Constants.LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }
    /// <summary>
    /// Leaves change-services mode by clearing both flags; finally also clears the loader.
    /// </summary>
    public async Task OnChangeServicesClose()
    {
        try
        {
       
            ViewModel.IsChangeServices = false;
            ViewModel.IsChangeEnabled = false;
   }
        catch (Exception ex)
        {
            // Adds the current IsChangeServices value, serialized as JSON, to the log entry as
            // context.
            Logger?.LogError(ex, Constants.LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServicesClose), Helper.JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }
    /// <summary>
    /// Turns both change flags on. Loader is set true here but cleared again in finally, so the
    /// method ends with the flags true and the loader false.
    /// </summary>
    public async Task OnChangeServices()
    {
        try
        {
            ViewModel.Loader = true;
            ViewModel.IsChangeServices = true;
            ViewModel.IsChangeEnabled = true;
   
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, Constants.LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), Helper.JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }
}
