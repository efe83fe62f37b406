/*
 * Loads the garage and workshop options from the metadata service, tracks which option codes the
 * company has selected, and saves that selection as a JSON Patch through the company setting
 * service. On initialization it fetches the options first and then seeds the patch request from
 * the incoming company settings. Saving joins the selected codes into one comma-separated value,
 * wraps a single replace operation in a PatchBaseModel and sends it for CompanyId. All methods
 * share the ViewModel, toggle its Loader flag, and report failures through the logger and the
 * global notification component.
 */
using Application.Models;
using Blazored.LocalStorage;
using Fleet.Constants;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using static Fleet.StateManagement.GlobalValueState;
using Telerik.DataSource;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Helper;
namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Represents the base view model for the <see cref="GarageApplicables"/> component.
    /// </summary>
    public class GarageApplicablesSettingsBase : ComponentBase
    {
        /// <summary>
        /// A null value is sent as 0 because the save uses GetValueOrDefault.
        /// </summary>
        [Parameter]
        public int? CompanyId { get; set; }

        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }
        
        /// <summary>
        /// Supplies the initial selection; when it is null the request starts with an empty code
        /// list and a null code.
        /// </summary>
        [Parameter]
        public CompanySettingResponseModel CompanySettingResponse { get; set; }

        [Inject]
        private IMetaDataService MetaDataService { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        public ILogger<GarageApplicablesSettingsBase> Logger { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainAccount> LocalizerComman { get; set; }
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        public GarageApplicablesSettingsView ViewModel = new GarageApplicablesSettingsView();

        protected async override Task OnInitializedAsync()
        {
            try
            {
                ViewModel.Loader = true;
                // The metadata fetch runs before the patch request is rebuilt below, so its
                // selection filter reads the request as it stood before this assignment.
                await GetClientGarageWorkShopSystemMetdata();
                ViewModel.GarageApplicablesSettingsPatchRequest = new GarageApplicablesSettingsPatchRequestModel 
                { 
                    GarageCategoryCodeList = CompanySettingResponse?.GarageCategoryCodeList ?? new List<string>(),
                    GarageCategoryCode = CompanySettingResponse?.GarageCategoryCode
                  };
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateCompanyPricingAndDiscountSettings", JsonHelper.ToJson(new { request = ViewModel.GarageApplicablesSettingsPatchRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // The components are shown even when loading failed, so the page renders with
                // whatever state was reached.
                ViewModel.Loader = false;
                ViewModel.ShowComponets = true;
            }
        }
        public async Task UpdateGarageApplicablesSettings()
        {
            PatchBaseModel patchRequest = new PatchBaseModel();
            try
            {
                ViewModel.Loader = true;
                // The selected option objects, not the raw multi-select values, decide which codes
                // are saved.
                if (ViewModel.SelectedItems?.Any() == true)
                {
                    ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList = ViewModel.SelectedItems?.Select(x => x.MetadataValue)?.ToList();
                }
                else
                {
                    // With nothing selected, both the list and the joined code are cleared.
                    ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList = new List<string>();
                    ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCode = null;
                }
                ViewModel.BasePatchRequest = new JsonPatchDocument<GarageApplicablesSettingsPatchRequestModel>();
                if (ViewModel.GarageApplicablesSettingsPatchRequest?.GarageCategoryCodeList?.Count() > 0)
                {                   
                 
                        // For example, a selection with values "A" and "B" becomes the code "A,B".
                        ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCode = string.Join(",",ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList);
                  
                }
                // The replace operation is always added, so clearing the selection sends a replace
                // whose value is null.
                ViewModel.BasePatchRequest.Replace(e => e.GarageCategoryCode, ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCode);

                // Newtonsoft produces the operations array as JSON text, which travels as a string
                // inside PatchBaseModel.
                var patchDoc = JsonConvert.SerializeObject(ViewModel.BasePatchRequest);

                patchRequest.ActionName = "Patch";
                patchRequest.PageName = ViewModel.PageName;
                patchRequest.PatchRequestBody = patchDoc;
                // The service response is passed on so the helper can pick a success or failure
                // message.
                var reponse = await CompanySettingService.PatchById<int>(patchRequest, CompanyId.GetValueOrDefault());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(reponse, LocalizerComman["garage-applicables"]));

              
            }
            catch (Exception ex)
            {
                // patchRequest is declared before the try, so the log still has it, with only the
                // fields set before the exception filled in.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateCompanyPricingAndDiscountSettings", JsonHelper.ToJson(new { companyId = CompanyId, request = patchRequest, companySettingResponse = CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        public async Task GetClientGarageWorkShopSystemMetdata()
        {
            try
            {
                ViewModel.Loader = true;
                MetaDataBaseModel model = new ();
                model.PageName = ViewModel.PageName;
                model.ActionName = nameof(GetClientGarageWorkShopSystemMetdata);
                model.MetaDataName = "ClientGarageWorkShopSystem";
                var result = await this.MetaDataService.GetByMetadataName<MetaDataModel>(model);
                // When the call does not succeed, the option list, the selection and the count
                // keep their previous values.
                if (result.Succeeded)
                {
                    ViewModel.ClientGarageWorkShopSystem = new ObservableCollection<MetaDataModel>(result.Data);
                    // Where and AsEnumerable are deferred, so the filter runs again on each
                    // enumeration against whatever code list the request holds at that moment.
                    ViewModel.SelectedItems = ViewModel.ClientGarageWorkShopSystem?.Where(x => ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList.Contains(x.MetadataValue)).AsEnumerable();
                    // Counts every option returned, not only the selected ones.
                    ViewModel.TotalRecord = result.Data.Count;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientGarageWorkShopSystemMetdata), JsonHelper.ToJson(new { companyId = CompanyId, ClientGarageWorkShopSystem = ViewModel.ClientGarageWorkShopSystem }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Leaves change mode by clearing both flags that OnChangeServices sets.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            ViewModel.IsChangeServices = false;
            ViewModel.IsChangeEnabled = false;
        }
        protected async Task OnChangeServices()
        {
            try
            {
                // Loader is set and cleared within the same synchronous block, so it does not
                // cover any awaited work here.
                ViewModel.Loader = true;
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;              
              
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), JsonHelper.ToJson(new { isChangeServices = ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }



        /// <summary>
        /// Stores the list instance it receives as the new code list, so later changes to that list
        /// show up in the request.
        /// </summary>
        public async void OnGarageMultiSelectChanged(List<string> newValues)
        {
            ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList = newValues;
        }
        public bool GetGarageCheckedAsync(MetaDataModel user)
        {
            // A null list is replaced by an empty one before the check, so a missing list counts
            // every option as unchecked and also changes the request itself.
            ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList = ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList ?? new List<string>();
            return ViewModel.GarageApplicablesSettingsPatchRequest.GarageCategoryCodeList?.Contains(user.MetadataValue) ?? false;
        }
    }
}
