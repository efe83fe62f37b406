/*
 * Blazor component base that lets a user view and change the services selected for one company,
 * and switch that company's single-invoice setting. On initialization it builds the services query
 * for CompanyId, loads the service list and derives the current selection from each row's
 * IsSelected flag, then reads the company setting to seed GenerateSingleInvoice. Saving services
 * posts the selected ids and reloads the list. Changing the invoice setting sends a one-operation
 * JSON Patch, caches the value in local storage and asks the company state to refresh. The
 * services section uses Loader and IsChangeServices; the invoice section uses InvoiceLoader and
 * IsChangeEnabled.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq.Expressions;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    public class AddEditServicesBase : ComponentBase
    {
        #region Parameter
        /// <summary>
        /// Sent with every request below; the invoice setting is fetched only when it is greater
        /// than zero, while the services query is sent for any value.
        /// </summary>
        [Parameter] public int CompanyId { get; set; }        
        #endregion

        #region Inject Property
        [Inject] public CompanyStateManagement companyStateManagement { get; set; }
        [Inject] ISessionStorageService SessionStorage { get; set; }
        [Inject] ICompanySettingService CompanySettingService { get; set; }
        [Inject] ILocalStorageService LocalStorage { get; set; }
        [Inject] public IServices ApiServices { get; set; }
        [Inject] IStringLocalizer<ResourceMainAccount> Localizer { get; set; }
        [Inject] ILogger<AddEditServicesBase> Logger { get; set; }
        [Inject] IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] IDisplayHelper DisplayHelper { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        #endregion

        #region Property
        /// <summary>
        /// Holds the request objects, responses and UI flags that all methods share. Of its nested
        /// requests, this class creates only GetAllGlobalServicesQueryRequest and BasePatchRequest;
        /// the others are used as the view model supplies them.
        /// </summary>
        public AddEditServicesView ViewModel = new AddEditServicesView();
        /// <summary>
        /// Replaced with the response data on each successful settings fetch, and included in that
        /// method's error log.
        /// </summary>
        protected CompanySettingResponseModel CompanySettingResponse = new CompanySettingResponseModel();
        #endregion

        #region OnInitializedAsync

        protected override async Task OnInitializedAsync()
        {
            // Created before Load because GetAllGlobalServicesQuery only sets properties on this
            // request and never creates it. The services load finishes before the invoice load
            // starts.
            ViewModel.GetAllGlobalServicesQueryRequest = new GetAllGlobalServicesQueryRequestModel() { CompanyId = CompanyId };
            await Load();
            await LoadInvoiceGenerate();
        }

        #endregion
        #region Method

        /// <summary>
        /// Posts the ids of the selected services. An empty selection shows a validation message
        /// and sends nothing.
        /// </summary>
        public async Task Save()
        {
            try
            {
                // The button and both loaders are reset in the finally block, whether the call
                // succeeds, fails or throws.
                ViewModel.IsButtonDisabled = true;
                ViewModel.Loader = true;
                ValueStateManagement.Loader = true;
                ViewModel.SaveClientServicesCommandRequest.PageName = ViewModel.PageName;
                ViewModel.SaveClientServicesCommandRequest.ActionName = "Create";
                ViewModel.SaveClientServicesCommandRequest.CompanyId = CompanyId;

                // The id list is rebuilt only when a service list has been loaded; otherwise it
                // keeps its previous value.
                if (ViewModel.GetAllServicesByCompanyIdResponse?.Any() == true)
                    ViewModel.SaveClientServicesCommandRequest.ServiceIdList = ViewModel.SelectedItems.Select(x => x.ServiceId).ToList();

           



                if (ViewModel.SelectedItems?.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectService"]));
                }
                else
                {
                    // On success, edit mode is closed and the list reloaded before the update
                    // message is shown, so the grid shows the saved state.
                    var result = await CompanySettingService.SaveClientServices<int>(ViewModel.SaveClientServicesCommandRequest);
                    if (result.Succeeded)
                    {
                        await OnChangeServicesClose();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForUpdate(result, LocalizerComman["service"]));
                    }
                    else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        // Only the first server message is shown; a failure that returns no
                        // messages shows nothing.
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result?.Messages[0]));
                    }
                  
                }

            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { CompanyId = CompanyId, SaveClientServicesCommandRequest = ViewModel.SaveClientServicesCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception(e));
            }
            finally
            {
                ViewModel.IsButtonDisabled = false;
                ViewModel.Loader = false;
                ValueStateManagement.Loader = false;
            }
        }

        /// <summary>
        /// Leaves edit mode and refetches, so SelectedItems is rebuilt from the server's IsSelected
        /// values and unsaved ticks are dropped when the fetch succeeds.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            ViewModel.IsChangeServices = false;
            await Load();
        }

        /// <summary>
        /// Wraps the fetch in the page-level Loader flag, while the fetch itself drives the global
        /// loader.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                ViewModel.Loader = true;
                await GetAllGlobalServicesQuery();
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { CompanyId = CompanyId, SaveClientServicesCommandRequest = ViewModel.SaveClientServicesCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception(e));
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Fills in the shared query request, fetches the company's services and stores them as an
        /// ObservableCollection for the grid.
        /// </summary>
        public async Task GetAllGlobalServicesQuery()
        {
            try
            {
                ValueStateManagement.Loader = true;
                ViewModel.GetAllGlobalServicesQueryRequest.CompanyId = CompanyId;
                ViewModel.GetAllGlobalServicesQueryRequest.PageName = ViewModel.PageName;
                ViewModel.GetAllGlobalServicesQueryRequest.ActionName = "GetAllGlobalServicesQuery";
                var result = await CompanySettingService.GetAllGlobalServicesQuery<GetAllServicesByCompanyIdResponseModel>(ViewModel.GetAllGlobalServicesQueryRequest);
                // When the call fails or returns no data, the previous list, selection and
                // TotalRecord are kept unchanged.
                if (result.Succeeded && result.Data != null)
                {
                    ViewModel.GetAllServicesByCompanyIdResponse = new ObservableCollection<GetAllServicesByCompanyIdResponseModel>(result.Data);
                    // Where plus AsEnumerable is a deferred query. Until SelectedItems is
                    // reassigned, each enumeration, such as Save's Count and Select, rereads the
                    // rows' current IsSelected values.
                    ViewModel.SelectedItems = ViewModel.GetAllServicesByCompanyIdResponse?.Where(x => x.IsSelected.GetValueOrDefault() == true).AsEnumerable();
                    // Counts every returned row, not only the selected ones; for example, 12
                    // services with 3 selected gives 12.
                    ViewModel.TotalRecord = result.Data.Count;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetAllGlobalServicesQuery", JsonHelper.ToJson(new { CompanyId = CompanyId, GetAllServicesByCompanyIdResponse = ViewModel.GetAllServicesByCompanyIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception(e));
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }

        /// <summary>
        /// Switches the services section into edit mode. With no await, the loader is set and
        /// cleared in the same synchronous pass.
        /// </summary>
        protected async Task OnChangeServices()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.IsChangeServices = true;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnChangeServices", JsonHelper.ToJson(new { IsChangeServices = ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception(e));
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }


        #endregion
        #region Invoice


        #region  Load 
        /// <summary>
        /// Reads the company setting and copies GenerateSingleInvoice into the patch model that the
        /// invoice toggle is bound to.
        /// </summary>
        protected async Task LoadInvoiceGenerate()
        {
            try
            {
                ViewModel.InvoiceLoader = true;
                // A CompanyId of zero or less skips the fetch and leaves the patch model's value
                // as it was.
                if (CompanyId > 0)
                {
                    var result = await ApiServices.GetResult<CompanySettingResponseModel>(Constants.ApiConstants.CompanySetting.GetById, ViewModel.PageName, "Load", CompanyId);
                    if (result.Succeeded)
                    {
                        CompanySettingResponse = result.Data;
                        if (CompanySettingResponse != null)
                        {
                            // A null setting from the server leaves the patch model's previous
                            // value in place.
                            if (CompanySettingResponse.GenerateSingleInvoice != null)
                            {
                                ViewModel.CompanyCartValueSettingPatchRequest.GenerateSingleInvoice = CompanySettingResponse.GenerateSingleInvoice;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { CompanyId = CompanyId, CompanySettingResponse = CompanySettingResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception(e));
            }
            finally
            {
                ViewModel.InvoiceLoader = false;

            }
        }

        /// <summary>
        /// Cancels invoice editing and rereads the server value; unsaved toggle changes are
        /// discarded only when the server returns a non-null setting.
        /// </summary>
        public async Task OnChangeInvoiceGenerateClose()
        {
            ViewModel.IsChangeEnabled = false;
            await LoadInvoiceGenerate();

        }
        #endregion


        #region OnChangeInvoiceGenerateServices 
        /// <summary>
        /// Sets IsChangeEnabled to true and toggles InvoiceLoader around it.
        /// </summary>
        protected async Task OnChangeInvoiceGenerateServices()
        {
            try
            {
                ViewModel.InvoiceLoader = true;
                ViewModel.IsChangeEnabled = true;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnChangeServices", JsonHelper.ToJson(new { IsChangeEnabled = ViewModel.IsChangeEnabled }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception(e));
            }
            finally
            {
                ViewModel.InvoiceLoader = false;
            }
        }


        #endregion
        #region OnChange 
        /// <summary>
        /// Builds a JSON Patch that replaces GenerateSingleInvoice with the bound value and sends
        /// it for CompanyId.
        /// </summary>
        public async Task ChangeInvoiceSetting()
        {
            PatchBaseModel request = new PatchBaseModel();
            try
            {
                ViewModel.InvoiceLoader = true;
                // A new document on each call keeps the patch to exactly one replace operation.
                ViewModel.BasePatchRequest = new JsonPatchDocument<CompanyCartValueSettingPatchRequestModel>();
                ViewModel.BasePatchRequest.Replace(e => e.GenerateSingleInvoice, ViewModel.CompanyCartValueSettingPatchRequest.GenerateSingleInvoice);

                // The patch is sent as a Newtonsoft-serialized string inside PatchBaseModel rather
                // than as a typed body.
                string json = JsonConvert.SerializeObject(ViewModel.BasePatchRequest);

                request.ActionName = "Patch";
                request.PageName = ViewModel.PageName;
                request.PatchRequestBody = json;

                // The company id is formatted with the invariant culture so the path segment does
                // not depend on the user's locale.
                var result1 = await ApiServices.Patch<int>(Constants.ApiConstants.CompanySetting.PatchById, request, CompanyId.ToString(CultureInfo.InvariantCulture));
                // The update message is built from the result whether or not the patch succeeded.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForUpdate(result1, Localizer["invoice-setting-update"]));
                // This call sets IsChangeEnabled to true and clears InvoiceLoader in its finally
                // block. The assignment further down then leaves edit mode off.
                await OnChangeInvoiceGenerateServices();
                // A null setting is stored as false.
                await LocalStorage.SetItemAsync<bool>("GenerateSingleInvoice", ViewModel.CompanyCartValueSettingPatchRequest.GenerateSingleInvoice.GetValueOrDefault());
                // Tells the shared company state to refresh so other components see the new
                // setting.
                companyStateManagement.OnChangeRefreshMethod();
                ViewModel.IsChangeEnabled = false;
            }
            catch (Exception e)
            {
                // Logs the request as built so far, which may be partly filled if serialization or
                // the call threw.
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateCompanyCartValueSetting", JsonHelper.ToJson(new { CompanyId = CompanyId, request = request }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception(e));
            }
            finally
            {
                ViewModel.InvoiceLoader = false;
            }
        }


        #endregion
        #endregion
    }
}
