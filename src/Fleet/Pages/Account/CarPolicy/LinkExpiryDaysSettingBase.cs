/*
 * Copies the company's link expiry day from the setting parameter into an editable request, then
 * sends only that value back to the API as a JSON Patch replace operation. The request and the
 * Loader flag live on ViewModel. UpdateLinkExpiryDays reads ViewModel.LinkExpiryDaysPatchRequest,
 * so OnInitializedAsync must run first. IsLinkExpiryDaysSettingChangeEnabled is the edit-mode
 * switch: ChangeLinkExpiryDaysSetting turns it on, and a successful update or
 * OnChangeServicesClose turns it off. On failure the code logs the company id and input settings,
 * shows a generic notification, and still clears Loader in the finally block.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Globalization;

namespace Fleet.Pages.Account.CarPolicy
{
    public class LinkExpiryDaysSettingBase : ComponentBase
    {
        #region Parameter
        [Parameter] public CompanySettingResponseModel CompanySettingResponse { get; set; }
        [Parameter] public int? CompanyId { get; set; } //CompanyId
        #endregion

        #region Services
        [Inject] public IServices ApiServices { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<PricingAndDiscountSettingsBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        #endregion

        #region Class
        public LinkExpiryDaysSettingView ViewModel = new();
        #endregion

        #region HTTP request
        /// <summary>
        /// Edit-mode flag. When the patch throws it stays true, so the user remains in edit mode
        /// and can retry.
        /// </summary>
        protected bool IsLinkExpiryDaysSettingChangeEnabled;
        protected override async Task OnInitializedAsync()
        {
            ViewModel.Loader = true;
            try
            {
                // The null-conditional lets a missing CompanySettingResponse give a null
                // LinkExpiryDay, so the editor starts empty instead of the method throwing.
                ViewModel.LinkExpiryDaysPatchRequest = new LinkExpiryDaysRequestModel
                {
                    LinkExpiryDay = CompanySettingResponse?.LinkExpiryDay,
                };
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(OnInitializedAsync), JsonHelper.ToJson(new { CompanyId, CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        public async Task UpdateLinkExpiryDays()
        {
            ViewModel.Loader = true;
            PatchBaseModel patchBaseModel = new();
            try
            {
                // A new patch document is built on every call, because Replace appends an
                // operation. Reusing the old document would pile up operations from earlier saves.
                ViewModel.BasePatchRequest = new();
                ViewModel.BasePatchRequest.Replace(e => e.LinkExpiryDay, ViewModel.LinkExpiryDaysPatchRequest.LinkExpiryDay);
                // The patch is serialized to a JSON string and carried in
                // PatchBaseModel.PatchRequestBody, together with the action and page names.
                var patchRequestBody = Newtonsoft.Json.JsonConvert.SerializeObject(ViewModel.BasePatchRequest);

                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = ViewModel.PageName;
                patchBaseModel.PatchRequestBody = patchRequestBody;

                // A null CompanyId becomes 0 through GetValueOrDefault. Invariant culture keeps
                // the id string the same whatever the user's locale.
                var result = await ApiServices.Patch<int>(ApiConstants.CompanySetting.PatchById, patchBaseModel, CompanyId.GetValueOrDefault().ToString(CultureInfo.InvariantCulture));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["LinkExpiryDaysSettings"]));
                // This line runs only when the Patch call did not throw.
                IsLinkExpiryDaysSettingChangeEnabled = false;
            }
            catch (Exception ex)
            {
                // patchBaseModel is declared before the try, so the log shows whatever fields were
                // set before the failure.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(UpdateLinkExpiryDays), JsonHelper.ToJson(new { CompanyId, patchBaseModel, CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        #endregion

        #region common method
        /// <summary>
        /// Closing clears both view-model flags and the local edit-mode flag, which returns the
        /// component to read-only display.
        /// </summary>
        protected void OnChangeServicesClose()
        {
            ViewModel.IsChangeServices = false;
            ViewModel.IsChangeEnabled = false;
            IsLinkExpiryDaysSettingChangeEnabled = false;
        }

        protected void ChangeLinkExpiryDaysSetting()
        {
            IsLinkExpiryDaysSettingChangeEnabled = true;
        }
        #endregion

    }
}
