/*
 * Edits a company's cart-value pricing, meaning the maximum agreed approval price and the OE
 * price, and sends them together with a switch of the approval-price mode to cart value.
 * CompanyCartValueSettingView holds all page state: the edit flags, the loader and the editable
 * model. OnInitializedAsync seeds that model from the CompanySettingResponse parameter, and
 * OnChangeServices opens edit mode. UpdateCompanyCartValueSetting sends a JSON Patch through the
 * company setting service and then calls OnChangeServicesClose to leave edit mode.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Fleet.Pages.Account.CarPolicy;

public class CompanyCartValueSettingView
{
    public bool IsButtonDisabled { get; set; }
    public bool IsChangeServices { get; set; } = false;
    public bool IsChangeEnabled { get; set; } = false;
    public string PageName { get; set; } = "CompanyCartValueSettingBase";
    public JsonPatchDocument<CompanyCartValueSettingPatchRequestModel> BasePatchRequest = new();

    /// <summary>
    /// Editable copy of the settings; the page works on this copy rather than on the
    /// CompanySettingResponse parameter, which this component never writes back to.
    /// </summary>
    public CompanyCartValueSettingPatchRequestModel CompanyCartValueSettingPatchRequest { get; set; } =
        new CompanyCartValueSettingPatchRequestModel();

    /// <summary>
    /// Starts true so the page shows loading until OnInitializedAsync sets it false in its finally
    /// block.
    /// </summary>
    public bool Loader { get; set; } = true;
}

public class CompanyCartValueSettingBase : ComponentBase
{
    public CompanyCartValueSettingView ViewModel = new();
    [Parameter] public int? CompanyId { get; set; }
    [Parameter] public CompanySettingResponseModel CompanySettingResponse { get; set; }
    [Inject] private ICompanySettingService CompanySettingService { get; set; }
    [Inject] public GlobalValueState ValueStateManagement { get; set; }
    [Inject] public ILogger<CompanyCartValueSettingBase> Logger { get; set; }
    [Inject] private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; } = null!;
    [Inject] private IDisplayHelper DisplayHelper { get; set; } = null!;

    protected override async Task OnInitializedAsync()
    {
        try
        {
            ViewModel.Loader = true;
            // A null CompanySettingResponse throws here; the catch logs it, shows the generic
            // error message, and the model keeps its empty default. IsSendOeForCareReview is
            // copied, but no method here includes it in a patch.
            ViewModel.CompanyCartValueSettingPatchRequest = new CompanyCartValueSettingPatchRequestModel()
            {
                OePriceByCartValue = CompanySettingResponse.OePriceByCartValue,
                IsSendOeForCareReview = CompanySettingResponse.IsSendOeForCareReview,
                MaxAgreedApprovalPriceByCartValue = CompanySettingResponse.MaxAgreedApprovalPriceByCartValue
            };
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(OnInitializedAsync), JsonHelper.ToJson(new { CompanyId, CompanySettingResponse }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }

    public async Task UpdateCompanyCartValueSetting()
    {
        var request = new PatchBaseModel();
        try
        {
            ViewModel.Loader = true;
            // A fresh document per call keeps operations from earlier saves out of this request.
            ViewModel.BasePatchRequest = new JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();
            // The mode is set to cart value on every save, alongside the two prices taken from the
            // editable model.
            ViewModel.BasePatchRequest.Replace(e => e.SetApprovalPricesBy, "ByCartValue");
            ViewModel.BasePatchRequest.Replace(e => e.MaxAgreedApprovalPriceByCartValue,
                ViewModel.CompanyCartValueSettingPatchRequest.MaxAgreedApprovalPriceByCartValue);
            ViewModel.BasePatchRequest.Replace(e => e.OePriceByCartValue,
                ViewModel.CompanyCartValueSettingPatchRequest.OePriceByCartValue);
            var settingRequestBodyPatch = JsonConvert.SerializeObject(ViewModel.BasePatchRequest);

            request.ActionName = "Patch";
            request.PageName = ViewModel.PageName;
            request.PatchRequestBody = settingRequestBodyPatch;
            var response =
                await CompanySettingService.PatchById<int>(request, CompanyId.GetValueOrDefault());
            // The response is handed to the display helper, which chooses the message. Edit mode
            // is then closed whatever the outcome; only an exception skips the close and leaves
            // edit mode open.
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(response,
                LocalizerComman["cart-value-settings"]));
            await OnChangeServicesClose();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(UpdateCompanyCartValueSetting),
                JsonHelper.ToJson(new { CompanyId, request, CompanySettingResponse }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }

    public async Task OnChangeServicesClose()
    {
        ViewModel.IsChangeServices = false;
        ViewModel.IsChangeEnabled = false;
    }

    protected async Task OnChangeServices()
    {
        try
        {
            // All three assignments run synchronously, so finally sets Loader back to false before
            // the page re-renders; the net effect is only opening edit mode.
            ViewModel.Loader = true;
            ViewModel.IsChangeServices = true;
            ViewModel.IsChangeEnabled = true;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(OnChangeServices), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            ViewModel.Loader = false;
        }
    }
}
