/*
 * Edits the company's dynamic pricing margin percentage and saves it through
 * ICompanySettingService.PatchById as a JSON Patch with a single replace operation.
 * PricingAndDiscountSettingsView holds the editable request, the patch document, the edit flags
 * and the loading flag. OnInitializedAsync copies the current margin from the setting parameter,
 * and OnChangeServices switches the editor on. UpdateCompanyPricingAndDiscountSettings sends the
 * value and shows a localized result message. After a successful update OnChangeServicesClose
 * switches the editor off. After a failure the flags stay as they were and a generic error
 * notification is shown.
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

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// View state for the pricing editor. Loader starts true, and in this class it is cleared only
    /// in the finally blocks of the update and of OnChangeServices.
    /// </summary>
    public class PricingAndDiscountSettingsView
    {
        public bool IsButtonDisabled { get; set; }
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; }
        /// <summary>
        /// Defaults to the component class name and goes out with each patch as
        /// PatchBaseModel.PageName.
        /// </summary>
        public string PageName { get; set; } = nameof(PricingAndDiscountSettingsBase);
        /// <summary>
        /// A public field rather than a property. The update replaces it with a new document on
        /// each save.
        /// </summary>
        public JsonPatchDocument<PricingAndDiscountSettingsPatchRequestModel> BasePatchRequest = new();
        public PricingAndDiscountSettingsPatchRequestModel PricingAndDiscountSettingsPatchRequest { get; set; } = new PricingAndDiscountSettingsPatchRequestModel();
        public bool Loader { get; set; } = true;
    }

    public class PricingAndDiscountSettingsBase : ComponentBase
    {
        #region Parameter
        [Parameter] public int? CompanyId { get; set; }
        [Parameter] public CompanySettingResponseModel CompanySettingResponse { get; set; }
        #endregion

        #region Services   
        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<PricingAndDiscountSettingsBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }

        #endregion

        #region Class
        public PricingAndDiscountSettingsView ViewModel = new();
        #endregion

        #region HTTP Request
        protected override async Task OnInitializedAsync()
        {
            // Only DynamicPricingMarginPercentage is copied. A null CompanySettingResponse gives a
            // null margin rather than an exception.
            ViewModel.PricingAndDiscountSettingsPatchRequest = new()
            {
                DynamicPricingMarginPercentage = CompanySettingResponse?.DynamicPricingMarginPercentage
            };
        }
        public async Task UpdateCompanyPricingAndDiscountSettings()
        {
            ViewModel.Loader = true;
            PatchBaseModel patchBaseModel = new();
            try
            {
                // A fresh document keeps replace operations from earlier saves out of this
                // request.
                ViewModel.BasePatchRequest = new();
                // The patch carries only the margin field, taken from the value the user edited on
                // the view model.
                ViewModel.BasePatchRequest.Replace(e => e.DynamicPricingMarginPercentage, ViewModel.PricingAndDiscountSettingsPatchRequest.DynamicPricingMarginPercentage);
                var patchRequestBody = Newtonsoft.Json.JsonConvert.SerializeObject(ViewModel.BasePatchRequest);

                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = ViewModel.PageName;
                patchBaseModel.PatchRequestBody = patchRequestBody;

                // A null CompanyId is sent as 0 through GetValueOrDefault. The generic int is the
                // result type that DisplayHelper turns into the update message.
                var result = await CompanySettingService.PatchById<int>(patchBaseModel, CompanyId.GetValueOrDefault()); ;
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["pricing-and-discount-settings"]));

                // The editor closes only on success. If the patch throws, control goes to the
                // catch and the editor stays open.
                await OnChangeServicesClose();
            }
            catch (Exception ex)
            {
                // The log payload includes patchBaseModel, so it shows the serialized request body
                // when the failure happened after serialization.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(UpdateCompanyPricingAndDiscountSettings), JsonHelper.ToJson(new { CompanyId, patchBaseModel, CompanySettingResponse }));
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
        /// Contains no await, so it runs synchronously. The task the update awaits has already
        /// finished when it is returned.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            ViewModel.IsChangeServices = false;
            ViewModel.IsChangeEnabled = false;
        }

        /// <summary>
        /// Turns on both edit flags. Loader is set to true and then false within the same
        /// synchronous run, and the finally block guarantees it ends false.
        /// </summary>
        protected async Task OnChangeServices()
        {
            ViewModel.Loader = true;
            try
            {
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
        #endregion

    }
}
