/*
 * Drives an accident-reason and damage-type panel for one booking: it loads the data for the
 * booking passed in as a parameter, lets the user switch into an editing mode, saves the edited
 * model back, and reloads after each step. Every public action ends in
 * GetAccidentReasonDamageType, which refills ViewModel.GetAccidentReasonAndDamageTypeResponse from
 * AccidentDamageService. The two flags IsChangeServices and IsChangeEnabled together mark edit
 * mode; opening sets both true, and closing or a successful save sets both false. Failures are
 * logged and shown through the shared notification component rather than thrown.
 */
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Fleet.Resources.Common;
using Application.Models;

namespace Fleet.Pages.FleetBookings.AccidentalDamage;

/// <summary>
/// Base for a Razor component; markup is expected to bind to ViewModel and call OnChangeServices,
/// Save and OnChangeServicesClose.
/// </summary>
public class AccidentReasonBase : ComponentBase
{
    #region Inject
    [Inject]
    public GlobalValueState ValueStateManagement { get; set; }

    [Inject]
    public ILogger<AccidentReasonBase> Logger { get; set; }

    [Inject]
    public IStringLocalizer<ResourceCommon> Localizer { get; set; }

    [Inject]
    public IStringLocalizer<ResourceCommon> LocCommon { get; set; }

    [Inject]
    public IAccidentDamageService AccidentDamageService { get; set; }

    [Inject]
    public ICommonService CommonService { get; set; }

    [Inject]
    private IDisplayHelper DisplayHelper { get; set; }
    #endregion

    #region Parameter
    /// <summary>
    /// Only Id is read from this model; it becomes the booking id on every load and save.
    /// </summary>
    [Parameter]
    public Application.Models.BookingModel GetBookingByIdResponse { get; set; } = new Application.Models.BookingModel();
    #endregion

    #region Public OR Protected Properties
    public AccidentReasonView ViewModel { get; set; } = new AccidentReasonView();
    #endregion

    #region Life Cycle
    protected override async Task OnInitializedAsync()
    {
        try
        {
            ViewModel.Loader = true;
            // Builds the request once here; GetAccidentReasonDamageType then overwrites its fields
            // on each call, so later loads pick up the current booking Id.
            ViewModel.BaseRequest = new()
            {
                PageName = ViewModel.PageName,
                Id = GetBookingByIdResponse.Id
            };
            await GetAccidentReasonDamageType();
        }
        catch (Exception e)
        {
            Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }
    #endregion

    #region Other Method
    /// <summary>
    /// Leaves edit mode and reloads from the server, which drops unsaved edits in the view model;
    /// Loader is turned on by the nested load, not here.
    /// </summary>
    public async Task OnChangeServicesClose()
    {
        try
        {
            ViewModel.IsChangeServices = false;
            ViewModel.IsChangeEnabled = false;
            await GetAccidentReasonDamageType();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServicesClose), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }

    /// <summary>
    /// Enters edit mode and reloads so editing starts from the server's current values.
    /// </summary>
    public async Task OnChangeServices()
    {
        try
        {
            ViewModel.Loader = true;
            ViewModel.IsChangeServices = true;
            ViewModel.IsChangeEnabled = true;
            await GetAccidentReasonDamageType();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }

    /// <summary>
    /// Adds an explicit StateHasChanged, so a caller outside the component's own event handling
    /// still sees the reloaded data rendered.
    /// </summary>
    public async Task RefreshMe()
    {
        await OnChangeServicesClose();
        StateHasChanged();
    }
    #endregion

    #region Protected Method
    /// <summary>
    /// Loader is reset in this method's own finally, so callers that also reset it in their finally
    /// just repeat the same value.
    /// </summary>
    protected async Task GetAccidentReasonDamageType()
    {
        try
        {
            ViewModel.Loader = true;
            ViewModel.BaseRequest.PageName = ViewModel.PageName;
            ViewModel.BaseRequest.ActionName = nameof(GetAccidentReasonDamageType);
            ViewModel.BaseRequest.Id = GetBookingByIdResponse.Id;

            var bookingByIdResponses = await AccidentDamageService.GetAccidentReasonDamageType<Application.Models.ResponseModel.GetAccidentReasonAndDamageTypeResponseModel>(ViewModel.BaseRequest);
            // Data wins over messages: if Data is present it replaces the view model's response.
            // If Data is null, only the first message is shown. If the result is null or has
            // neither, nothing changes and the previous data stays.
            if (bookingByIdResponses is not null && bookingByIdResponses.Data is not null)
            {
                ViewModel.GetAccidentReasonAndDamageTypeResponse = bookingByIdResponses.Data;
            }
            else if (bookingByIdResponses is not null && bookingByIdResponses.Messages is not null && bookingByIdResponses.Messages.Any())
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(bookingByIdResponses.Messages[0]));
            }
        }
        catch (Exception e)
        {
            Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAccidentReasonDamageType), JsonHelper.ToJson(new { ViewModel.BaseRequest }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }
    #endregion

    #region Save
    /// <summary>
    /// Saves the edited response model itself, so the object bound to the form is the object sent.
    /// </summary>
    protected async Task Save()
    {
        try
        {
            ViewModel.Loader = true;
            // Stamps the page, action and booking id onto the model before posting, as the service
            // call takes this model in place of BaseRequest.
            ViewModel.GetAccidentReasonAndDamageTypeResponse.PageName = ViewModel.PageName;
            ViewModel.GetAccidentReasonAndDamageTypeResponse.ActionName = "SaveAccidentReasonAndDamageType";
            ViewModel.GetAccidentReasonAndDamageTypeResponse.BookingId = GetBookingByIdResponse.Id;
            var postAccidentReasonDamageTypeResult = await AccidentDamageService.PostAccidentReasonDamageType<bool>(ViewModel.GetAccidentReasonAndDamageTypeResponse);
            // On success it leaves edit mode and reloads the saved values. On failure with
            // messages the first one is shown and edit mode stays open, so the user can correct
            // and retry.
            if (postAccidentReasonDamageTypeResult is not null && postAccidentReasonDamageTypeResult.Succeeded)
            {
                await OnChangeServicesClose();
            }
            else if (postAccidentReasonDamageTypeResult is not null && postAccidentReasonDamageTypeResult.Messages is not null && postAccidentReasonDamageTypeResult.Messages.Any())
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(postAccidentReasonDamageTypeResult.Messages[0]));
            }
        }
        catch (Exception e)
        {
            Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveAccidentReasonAndDamageType", JsonHelper.ToJson(new { ViewModel.GetAccidentReasonAndDamageTypeResponse }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally 
        { 
            ViewModel.Loader = false; 
        }
    }
    #endregion
}
