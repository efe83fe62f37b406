/*
 * Loads and saves one company setting: whether prices are shown to employees. OnInitializedAsync
 * reads the user id and company id from session storage, then calls Load. Load fetches the
 * settings model and copies its nullable flag into showPrices, the bool the page edits.
 * UpdateSettings sends the current showPrices back as a one-operation JSON Patch serialized with
 * Newtonsoft. Load, UpdateSettings and every catch block rely on DisplayHelper, so it must be
 * built first.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Services;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration;

public class EmployeeSettingsBase : ComponentBase
{
    #region Dependency Injection
    [Inject]
    private ISessionStorageService SessionStorage { get; set; }
    [Inject]
    private ICompanySettingService CompanySettingService { get; set; }
    [Inject]
    public ILogger<EmployeeSettingsBase> Logger { get; set; }
    #endregion

    #region Local Variable
    protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
    [Inject]
    private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }
    private DisplayHelper DisplayHelper { get; set; }
    [Inject]
    private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
    private readonly string pageName = "EmployeeSettings";
    private string AspNetUserId = string.Empty;
    private int CompanyId;

    #endregion

    #region Field

    /// <summary>
    /// Never left null after a fetch, because Load substitutes a fresh model when the service
    /// returns no data.
    /// </summary>
    protected EmployeeSettingsModel employeeSettingsModel = new();
    /// <summary>
    /// Defaults to true, but a successful Load overwrites it, turning a missing setting into false.
    /// </summary>
    protected bool showPrices = true;
    /// <summary>
    /// The two choices offered for the show-prices setting.
    /// </summary>
    protected bool[] ShowPricesToEmployeeOptions { get; set; } = new bool[] { true, false };

    /// <summary>
    /// Starts true and is cleared in Load's finally block, even when Load skips the fetch.
    /// </summary>
    protected bool PageProcessing = true;
    #endregion

    #region Overrides
    private BaseModel baseModel = new();
    protected override async Task OnInitializedAsync()
    {
        try
        {
            DisplayHelper = new(LocalizerComman);
            AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
            // Read as an int; a value of zero or less makes Load skip the fetch entirely.
            CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");

            await Load();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
            NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
    }
    #endregion

    #region Methods
    protected async Task Load()
    {
        try
        {
            baseModel.PageName = pageName;
            baseModel.ActionName = "Load";

            PageProcessing = true;

            if (CompanyId > 0)
            {

                var result = await CompanySettingService.CompanySettingById<EmployeeSettingsModel>(baseModel, CompanyId);
                // A null Data becomes an empty model, so later reads of its properties do not
                // fail.
                employeeSettingsModel = result.Data == null ? new EmployeeSettingsModel() : result.Data;

                // Maps the nullable flag to a plain bool. For example, null gives false and true
                // gives true.
                showPrices = employeeSettingsModel?.IfShowPricesToEmployee == null ? false : (bool)employeeSettingsModel.IfShowPricesToEmployee;
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { AspNetUserId, CompanyId, employeeSettingsModel }));
            NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            PageProcessing = false;
        }
    }
    protected async Task UpdateSettings()
    {
        // Declared outside the try so the catch block can include it in the log.
        PatchBaseModel patchBaseModel = new();
        try
        {
            var ifShowPricesToEmployeePatch = new JsonPatchDocument<EmployeePatchRequestModel>();
            // A single replace operation on IfShowPricesToEmployee. Convert.ToString turns the
            // bool into the text "True" or "False", which is sent as a string value.
            ifShowPricesToEmployeePatch.Replace(e => e.IfShowPricesToEmployee, Convert.ToString(showPrices));

            // The patch document becomes a JSON string that travels in PatchRequestBody.
            var serializedIncomePatch = JsonConvert.SerializeObject(ifShowPricesToEmployeePatch);

            patchBaseModel.ActionName = "Patch";
            patchBaseModel.PageName = pageName;
            patchBaseModel.PatchRequestBody = serializedIncomePatch;

            var result = await CompanySettingService.PatchById<int>(patchBaseModel, CompanyId);
            if (result.Succeeded)
            {
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, Localizer["settings"]));
            }
            else if (result != null && !result.Succeeded && result.Messages.Count > 0)
            {
                NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateSettings", JsonHelper.ToJson(new { AspNetUserId, CompanyId, employeeSettingsModel, patchBaseModel }));
            NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
    }
    #endregion
}
