/*
 * Lets a user view and edit two company cart-booking settings, a retention period in days and a
 * deletion reminder period in days, and saves them as a JSON Patch. On initialization the current
 * values are copied from the CompanySettingResponse parameter into editable fields.
 * ChangeInCartBookingSetting turns on edit mode, and CloseInCartBookingSetting discards edits by
 * copying the parameter's values back. ConfirmInCartBookingSetting validates the pair, builds a
 * patch with two replace operations, wraps the serialized patch in a request tagged with this
 * page's name and sends it through the company setting service for CompanyId. Results and errors
 * are reported through the shared notification component.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using static Fleet.StateManagement.GlobalValueState;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Represents the base class for managing in-cart booking settings.
    /// </summary>
    public class InCartBookingSettingsBase : ComponentBase
    {
        /// <summary>
        /// True while the settings are in edit mode; set by ChangeInCartBookingSetting and cleared
        /// by CloseInCartBookingSetting or a successful save.
        /// </summary>
        protected bool IsInCartBookingSettingChangeEnabled;
        /// <summary>
        /// True only while a save request is in progress; the finally block of
        /// ConfirmInCartBookingSetting resets it.
        /// </summary>
        protected bool IsInCartBookingSettingLoader;
        /// <summary>
        /// Editable copies of the saved retention and reminder day counts; these, not
        /// CompanySettingResponse, are the values sent on save.
        /// </summary>
        protected int? CurrentInCartBookingRetentionPeriodDaysValue;
        protected int? CurrentInInCartBookingDeletionReminderPeriodDaysValue;
        /// <summary>
        /// Sent as PageName in every patch request built by this component.
        /// </summary>
        private const string PageName = "InCartBookingSettings";

        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        public ILogger<ClientPriceSettingsBase> Logger { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }
        [Parameter]
        public int CompanyId { get; set; }
        /// <summary>
        /// Must be set before initialization, since OnInitialized and CloseInCartBookingSetting
        /// read its values directly.
        /// </summary>
        [Parameter]
        public CompanySettingResponseModel CompanySettingResponse { get; set; }
       
        protected override void OnInitialized()
        {
            CurrentInCartBookingRetentionPeriodDaysValue = CompanySettingResponse.CartBookingDelDays;
            CurrentInInCartBookingDeletionReminderPeriodDaysValue = CompanySettingResponse.CartBookingDelReminderDays;
        }

      

        protected void ChangeInCartBookingSetting()
        {
            IsInCartBookingSettingChangeEnabled = true;
        }

        /// <summary>
        /// Discards unsaved edits by reloading both values from CompanySettingResponse, then leaves
        /// edit mode.
        /// </summary>
        protected void CloseInCartBookingSetting()
        {
            CurrentInCartBookingRetentionPeriodDaysValue = CompanySettingResponse.CartBookingDelDays;
            CurrentInInCartBookingDeletionReminderPeriodDaysValue = CompanySettingResponse.CartBookingDelReminderDays;
            IsInCartBookingSettingChangeEnabled = false;
        }

    

        protected async Task ConfirmInCartBookingSetting()
        {
            PatchBaseModel patchRequest = new PatchBaseModel();
            try
            {
                // Rejects a retention period shorter than the reminder period: 5 retention with 7
                // reminder is refused, while 7 and 7 pass. If either value is null the lifted
                // comparison is false, so the save goes ahead.
                if (CurrentInCartBookingRetentionPeriodDaysValue < CurrentInInCartBookingDeletionReminderPeriodDaysValue)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["notLessThanReminderDays"]));
                    return;
                }
                IsInCartBookingSettingLoader = true;
                // A new patch document is built on each save so Replace operations from an earlier
                // save are not sent again.
                BasePatchRequest = new Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();
                BasePatchRequest.Replace(e => e.CartBookingDelDays, CurrentInCartBookingRetentionPeriodDaysValue);
                BasePatchRequest.Replace(e => e.CartBookingDelReminderDays, CurrentInInCartBookingDeletionReminderPeriodDaysValue);
                // The patch is serialized to JSON with Newtonsoft and carried as a string inside
                // the PatchBaseModel wrapper.
                var patchDoc = JsonConvert.SerializeObject(BasePatchRequest);
                patchRequest.ActionName = "Patch";
                patchRequest.PageName = PageName;
                patchRequest.PatchRequestBody = patchDoc;
                var reponse = await CompanySettingService.PatchById<int>(patchRequest, CompanyId);
                // On a null or unsuccessful response no message is shown and edit mode stays on.
                if (reponse != null && reponse.Succeeded)
                {
                    IsInCartBookingSettingChangeEnabled = false;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["savedInCartBookingSetting"]));
                }
            }
            catch (Exception ex)
            {
                // Logs the company id, the wrapper request and the settings model, then shows a
                // generic error message.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ConfirmInCartBookingSetting), JsonHelper.ToJson(new { companyId = CompanyId, request = patchRequest, companySettingResponse = CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on every exit path, including the validation return, so the loader is
                // always cleared.
                IsInCartBookingSettingLoader = false;
            }
        }
        /// <summary>
        /// Holds the most recent patch document; ConfirmInCartBookingSetting replaces it before
        /// adding operations.
        /// </summary>
        public Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<CompanyCartValueSettingPatchRequestModel> BasePatchRequest = 
            new Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();
    }
}
