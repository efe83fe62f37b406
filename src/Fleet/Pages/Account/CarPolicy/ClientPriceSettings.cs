/*
 * Lets a user switch two company flags on and off: whether prices are shown to client managers and
 * whether they are shown to employees. Each flag has its own edit, confirm and cancel cycle. A
 * Change method opens editing. The matching Confirm method sends a one-field JSON Patch through
 * the company setting service and, on success, copies the value into the shared
 * CompanySettingResponse object. The Close method reverts the pending value from that object, so
 * CompanySettingResponse acts as the last saved state while the Current...Value fields hold the
 * unsaved choice.
 */
#region Namespaces

using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;

#endregion

namespace Fleet.Pages.Account.CarPolicy;

public class ClientPriceSettingsBase : ComponentBase
{
    #region Injects

    [Inject] private ICompanySettingService CompanySettingService { get; set; } = null!;
    [Inject] public GlobalValueState ValueStateManagement { get; set; }
    [Inject] public ILogger<ClientPriceSettingsBase> Logger { get; set; }
    [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = null!;
    [Inject] private IDisplayHelper DisplayHelper { get; set; } = null!;

    #endregion

    #region Parameters

    [Parameter] public int CompanyId { get; set; }

    /// <summary>
    /// Supplied by the parent and read in OnInitializedAsync without a null check, so it must be
    /// set before the component initializes; the Confirm methods write saved values back into this
    /// same object.
    /// </summary>
    [Parameter] public CompanySettingResponseModel CompanySettingResponse { get; set; }
    #endregion

    #region Private Variables

    /// <summary>
    /// Rebuilt at the start of each Confirm call so one request carries only the field being saved;
    /// reusing it would also resend the other flag's earlier Replace operation.
    /// </summary>
    public JsonPatchDocument<CompanyCartValueSettingPatchRequestModel> BasePatchRequest =
        new JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();

    protected bool IsManagerPriceChangeEnabled = false;
    protected bool IsEmployeePriceChangeEnabled = false;

    /// <summary>
    /// Pending, unsaved choice for the manager flag; nullable to match the response property it is
    /// copied from, and sent unchanged in the patch.
    /// </summary>
    protected bool? CurrentManagerPriceValue = false;

    protected bool? CurrentEmployeePriceValue = false;

    /// <summary>
    /// Set true while the matching Confirm call awaits the service and reset in finally, so it ends
    /// false after success, failure or an exception.
    /// </summary>
    protected bool ManagerLoader = false;
    protected bool EmployeeLoader = false;

    private string PageName = "ClientPriceSettings";

    #endregion

    #region Events

    protected override async Task OnInitializedAsync()
    {
        CurrentManagerPriceValue = CompanySettingResponse.IfShowPricesToClientManager;
        CurrentEmployeePriceValue = CompanySettingResponse.IfShowPricesToEmployee;
    }

    protected void ChangeClientManagerSetting()
    {
        IsManagerPriceChangeEnabled = true;
    }

    protected async Task ConfirmClientManagerSetting()
    {
        // Created before the try so the catch block can log whatever had been filled in when the
        // failure happened.
        var request = new PatchBaseModel();
        try
        {
            ManagerLoader = true;
            BasePatchRequest = new JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();
            BasePatchRequest.Replace(e => e.IfShowPricesToClientManager, CurrentManagerPriceValue);

            var settingRequestBodyPatch = JsonConvert.SerializeObject(BasePatchRequest);

            request.ActionName = "Patch";
            request.PageName = PageName;
            request.PatchRequestBody = settingRequestBodyPatch;
            var response = await CompanySettingService.PatchById<int>(request, CompanyId);

            // The pattern is false when the response is null or not succeeded. In that case no
            // message is shown, edit mode stays on and CompanySettingResponse keeps the old saved
            // value.
            if (response is { Succeeded: true })
            {
                CompanySettingResponse.IfShowPricesToClientManager = CurrentManagerPriceValue;
                IsManagerPriceChangeEnabled = false;
                ValueStateManagement?.NotificationComponent?.Show(
                    DisplayHelper?.DisplayMessageForInfo(LocalizerComman["savedClientManagerSetting"]));
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(ConfirmClientManagerSetting),
                JsonHelper.ToJson(new { CompanyId, request = request, CompanySettingResponse }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            ManagerLoader = false;
        }
    }

    protected void CloseClientManagerSetting()
    {
        // Discards the unsaved choice: for example, if the saved value is true and the user picked
        // false, Close resets the pending value to true.
        CurrentManagerPriceValue = CompanySettingResponse.IfShowPricesToClientManager;
        IsManagerPriceChangeEnabled = false;
    }

    protected void ChangeClientEmployeeSetting()
    {
        IsEmployeePriceChangeEnabled = true;
    }

    protected async Task ConfirmClientEmployeeSetting()
    {
        var request = new PatchBaseModel();
        try
        {
            EmployeeLoader = true;
            BasePatchRequest = new JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();
            BasePatchRequest.Replace(e => e.IfShowPricesToEmployee, CurrentEmployeePriceValue);

            var settingRequestBodyPatch = JsonConvert.SerializeObject(BasePatchRequest);

            request.ActionName = "Patch";
            request.PageName = PageName;
            request.PatchRequestBody = settingRequestBodyPatch;
            var response = await CompanySettingService.PatchById<int>(request, CompanyId);

            if (response is { Succeeded: true })
            {
                CompanySettingResponse.IfShowPricesToEmployee = CurrentEmployeePriceValue;
                IsEmployeePriceChangeEnabled = false;
                ValueStateManagement?.NotificationComponent?.Show(
                    DisplayHelper?.DisplayMessageForInfo(LocalizerComman["savedClientEmployeeSetting"]));
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(ConfirmClientEmployeeSetting),
                JsonHelper.ToJson(new { CompanyId, request = request, CompanySettingResponse }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            EmployeeLoader = false;
        }
    }

    protected void CloseClientEmployeeSetting()
    {
        CurrentEmployeePriceValue = CompanySettingResponse.IfShowPricesToEmployee;
        IsEmployeePriceChangeEnabled = false;
    }

    #endregion
}
