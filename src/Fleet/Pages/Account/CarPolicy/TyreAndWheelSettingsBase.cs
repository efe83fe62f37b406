/*
 * Loads the company's tyre and wheel settings into an editable request, fetches lookup lists for
 * rim types, run-flat options, brand categories and brands, and saves all nine fields back in one
 * JSON Patch. The brand list depends on the chosen category. GetTyreBrands reads the category id
 * from the request, so OnInitializedAsync must fill the request before calling it.
 * OnTyreBrandCategoryChange sets the new category and clears the brand before it reloads brands.
 * OnChangeServices and OnChangeServicesClose switch the edit flags, and a successful save closes
 * the editor. Errors are logged with their inputs and shown as a generic notification.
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
    /// View state for the tyre editor. Every list starts empty, so the markup can iterate over them
    /// before a lookup finishes or after one fails.
    /// </summary>
    public class TyreAndWheelSettingsView
    {
        public bool IsButtonDisabled { get; set; }
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; }
        public string PageName { get; set; } = nameof(TyreAndWheelSettingsBase);
        public JsonPatchDocument<TyreAndWheelSettingsPatchRequestModel> BasePatchRequest = new();
        public TyreAndWheelSettingsPatchRequestModel TyreAndWheelSettingsPatchRequest { get; set; } = new TyreAndWheelSettingsPatchRequestModel();
        /// <summary>
        /// Rim type and run-flat options come from MetaDataService, looked up by metadata name.
        /// </summary>
        public List<MetaDataModel> RimType = new();
        public List<TyreBrandCategoryResponseModel> TyreBrandCategoryResponse { get; set; } = new List<TyreBrandCategoryResponseModel>();
        public List<MetaDataModel> TyreRunflat = new();
        /// <summary>
        /// Brands for the selected category only. The list is empty while no category is chosen.
        /// </summary>
        public List<TyreBrandModel> TyreBrandResponse = new();
        /// <summary>
        /// Starts true and is cleared in the finally block of OnInitializedAsync, so the loading
        /// state ends even when a lookup throws.
        /// </summary>
        public bool Loader { get; set; } = true;
    }

    public class TyreAndWheelSettingsBase : ComponentBase
    {
        [Parameter] public int? CompanyId { get; set; }
        [Parameter] public CompanySettingResponseModel CompanySettingResponse { get; set; }

        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Inject] private Infrastructure.Managers.IServices ApiServices { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<TyreAndWheelSettingsBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }

        public TyreAndWheelSettingsView ViewModel = new();

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // With an empty model as the fallback, every field is copied with its default
                // value when the parameter is null, and no null check is needed for each field.
                var setting = CompanySettingResponse ?? new CompanySettingResponseModel();
                ViewModel.TyreAndWheelSettingsPatchRequest = new()
                {
                    MinimumWinterTyreDepth = setting.MinimumWinterTyreDepth,
                    MinimumSummerTyreDepth = setting.MinimumSummerTyreDepth,
                    TyreApprovalSharingLimit = setting.TyreApprovalSharingLimit,
                    TyreRimSize = setting.TyreRimSize,
                    DefaultProfileDepth = setting.DefaultProfileDepth,
                    TyreRimTypeId = setting.TyreRimTypeId,
                    TyreRunFlatId = setting.TyreRunFlatId,
                    TyreBrandCategoryId = setting.TyreBrandCategoryId,
                    TyreBrandId = setting.TyreBrandId
                };
                // The lookups are awaited one after another. Each one falls back to an empty list
                // when Data is null. If one throws, the later ones are skipped, lists filled
                // earlier keep their data, and the catch below reports the error.
                ViewModel.RimType = (await MetaDataService.GetByMetadataName<MetaDataModel>(new MetaDataBaseModel { PageName = ViewModel.PageName, ActionName = "RimType", MetaDataName = "RimType" })).Data ?? new();
                ViewModel.TyreRunflat = (await MetaDataService.GetByMetadataName<MetaDataModel>(new MetaDataBaseModel { PageName = ViewModel.PageName, ActionName = "TyreRunflat", MetaDataName = "TyreRunflat" })).Data ?? new();
                ViewModel.TyreBrandCategoryResponse = (await ApiServices.GetPaginatedResult<TyreBrandCategoryResponseModel>(ApiConstants.Tyre.BrandCategory, ViewModel.PageName, nameof(OnInitializedAsync))).Data ?? new();
                // This call must come after the request is built, because GetTyreBrands reads
                // TyreBrandCategoryId from it.
                await GetTyreBrands();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { CompanyId, CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// With a null category id, the API call is skipped and the brand list becomes empty.
        /// Otherwise the id goes as the filter argument, for example category 3 requests brands
        /// with TyreBrandCategoryId = 3. Exceptions are not caught here; they reach the caller's
        /// catch block.
        /// </summary>
        private async Task GetTyreBrands()
        {
            var tyreBrandCategoryId = ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandCategoryId;
            ViewModel.TyreBrandResponse = tyreBrandCategoryId == null ? new()
                : (await ApiServices.GetPaginatedResult<TyreBrandModel>(ApiConstants.Tyre.Brand, ViewModel.PageName, nameof(GetTyreBrands), new { TyreBrandCategoryId = tyreBrandCategoryId })).Data ?? new();
        }

        protected async Task OnTyreBrandCategoryChange(int? TyreBrandCategoryId)
        {
            try
            {
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandCategoryId = TyreBrandCategoryId;
                // The brand is cleared because the brand list is about to be reloaded for the new
                // category. A brand id chosen under the old category may not appear in the new
                // list.
                ViewModel.TyreAndWheelSettingsPatchRequest.TyreBrandId = null;
                await GetTyreBrands();
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one never touches Loader, so a brand reload
                // shows no loading state.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnTyreBrandCategoryChange), JsonHelper.ToJson(new { TyreBrandCategoryId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// All nine fields are replaced every time, whether or not they changed. A null value is
        /// sent as a replace to null, so clearing the category and brand in the editor clears them
        /// in the saved settings.
        /// </summary>
        public async Task UpdateCompanyPricingAndDiscountSettings()
        {
            ViewModel.Loader = true;
            PatchBaseModel patchBaseModel = new();
            try
            {
                var request = ViewModel.TyreAndWheelSettingsPatchRequest;
                // A new document on every save keeps the operation list at exactly nine entries,
                // because Replace appends rather than overwrites.
                ViewModel.BasePatchRequest = new();
                ViewModel.BasePatchRequest.Replace(e => e.MinimumWinterTyreDepth, request.MinimumWinterTyreDepth);
                ViewModel.BasePatchRequest.Replace(e => e.MinimumSummerTyreDepth, request.MinimumSummerTyreDepth);
                ViewModel.BasePatchRequest.Replace(e => e.TyreApprovalSharingLimit, request.TyreApprovalSharingLimit);
                ViewModel.BasePatchRequest.Replace(e => e.TyreRimSize, request.TyreRimSize);
                ViewModel.BasePatchRequest.Replace(e => e.DefaultProfileDepth, request.DefaultProfileDepth);
                ViewModel.BasePatchRequest.Replace(e => e.TyreRimTypeId, request.TyreRimTypeId);
                ViewModel.BasePatchRequest.Replace(e => e.TyreRunFlatId, request.TyreRunFlatId);
                ViewModel.BasePatchRequest.Replace(e => e.TyreBrandCategoryId, request.TyreBrandCategoryId);
                ViewModel.BasePatchRequest.Replace(e => e.TyreBrandId, request.TyreBrandId);

                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = ViewModel.PageName;
                patchBaseModel.PatchRequestBody = Newtonsoft.Json.JsonConvert.SerializeObject(ViewModel.BasePatchRequest);

                // A null CompanyId is sent as 0 through GetValueOrDefault.
                var result = await CompanySettingService.PatchById<int>(patchBaseModel, CompanyId.GetValueOrDefault());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["tyre-and-wheel-settings"]));
                // This line is reached only when the patch did not throw. On failure the editor
                // stays open, with the user's edits kept in the request.
                await OnChangeServicesClose();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateCompanyPricingAndDiscountSettings), JsonHelper.ToJson(new { CompanyId, patchBaseModel, CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Contains no await and completes synchronously. It clears both edit flags.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            ViewModel.IsChangeServices = false;
            ViewModel.IsChangeEnabled = false;
        }

        /// <summary>
        /// Synchronous as well. It sets both edit flags to enter edit mode, and unlike the pricing
        /// component it leaves Loader unchanged.
        /// </summary>
        protected async Task OnChangeServices()
        {
            ViewModel.IsChangeServices = true;
            ViewModel.IsChangeEnabled = true;
        }
    }
}
