/*
 * A Blazor component base that lets the user pick one of the company's clients, then one of that
 * client's designations, and then view and save which services that designation has. Loading runs
 * as a chain: clients are fetched and the first is selected, then its designations are fetched and
 * the first is selected, then that designation's services are fetched. Changing the client or the
 * designation reruns the lower part of the chain. The shared ViewModel holds the lists,
 * selections, request objects and loader flags that the markup binds to. Each try block logs
 * failures with context, shows a generic notification and clears its loader flags in finally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Application.Models;
using Blazored.LocalStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Account.CarPolicy
{
    public class ConfigureDesignationServiceBase : ComponentBase
    {
        /// <summary>
        /// Used to scope the client list and added to error log payloads.
        /// </summary>
        [Parameter]
        public int CompanyId { get; set; }
        [Inject] private ICompanySettingService CompanySettingService { get; set; } = default!;
        [Inject] private ICompanyService CompanyService { get; set; } = default!;
        [Inject] private ICompanyDesignationService CompanyDesignationService { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] private ILocalStorageService LocalStorage { get; set; } = default!;
        [Inject] public StateManagement.GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<ConfigureDesignationServiceBase> Logger { get; set; } = default!;
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        [Inject] private IDisplayHelper DisplayHelper { get; set; } = default!;
        /// <summary>
        /// One instance is reused by both dropdown loads, which overwrite PageName and ActionName
        /// before each call, so the last assignment wins.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        public ConfigureDesignationServiceView ViewModel = new ConfigureDesignationServiceView();
        /// <summary>
        /// Starts the client, designation and service chain; each step awaits the next.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await GetClientsByCompanyForDropDown();
        }
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                // A global loader flag, not a ViewModel one; finally resets it even when the call
                // throws.
                ValueStateManagement.Loader = true;
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";
                var itemsdata = await CompanyService.GetClientsByCompanyForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, CompanyId);
                if (itemsdata.Succeeded && itemsdata.Data != null)
                {
                    ViewModel.GetAllCompanyForDropDownResponse = itemsdata.Data;
                    // The first client is auto-selected; an empty list gives null, so no
                    // designation load runs and the earlier designation list stays.
                    ViewModel.SelectedClient = ViewModel.GetAllCompanyForDropDownResponse.FirstOrDefault();
                    ViewModel.SelectedClientId = ViewModel.SelectedClient?.Id;
                    if (ViewModel.SelectedClientId != null)
                    {
                        // GetValueOrDefault is safe here because the id was just checked for null.
                        await GetCompanyDesignationByCompanyIdForDropDown(ViewModel.SelectedClientId.GetValueOrDefault());
                    }
                }
            }
            catch (Exception exp)
            {
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetClientsByCompanyForDropDown", JsonHelper.ToJson(new { CompanyId, ViewModel.GetAllCompanyForDropDownResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        /// <summary>
        /// Loads designations for a client id, selects the first, then loads its services. It is
        /// called from initial load and from a client change.
        /// </summary>
        protected async Task GetCompanyDesignationByCompanyIdForDropDown(int CompanyClientId)
        {
            try
            {
                ViewModel.DesignationLoader = true;
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "GetCompanyDesignationByCompanyIdForDropDown";
                var itemsdata = await CompanyDesignationService.GetByCompanyIdForDropDown<CompanyDesignationResponseModel>(baseModel, CompanyClientId);
                if (itemsdata.Succeeded && itemsdata.Data != null)
                {
                    ViewModel.CompanyDesignationResponse = itemsdata.Data;
                    // When the list is empty, SelectedDesignation and its id become null.
                    ViewModel.SelectedDesignation = ViewModel.CompanyDesignationResponse.FirstOrDefault();
                    ViewModel.SelectedDesignationId = ViewModel.SelectedDesignation?.Id;
                    // Runs even when there are no designations; a null SelectedDesignationId then
                    // goes out as designation 0.
                    await GetAllServicesByDesignationId();
                }
            }
            catch (Exception exp)
            {
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCompanyDesignationByCompanyIdForDropDown", JsonHelper.ToJson(new
                {
                    CompanyClientId,
                    ViewModel.CompanyDesignationResponse
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.DesignationLoader = false;
            }
        }
        /// <summary>
        /// NavigateTo with forceLoad false and replace false navigates within the app and adds a
        /// history entry instead of replacing the current one.
        /// </summary>
        public void Navigate(string PageURL)
        {
            NavigationManager.NavigateTo(PageURL, false, false);
        }
        /// <summary>
        /// Saves the designation's service selection. It checks first that a designation is chosen,
        /// then that services are selected, posts the request, and on success leaves edit mode and
        /// reloads. The button and service loader stay disabled or on until finally.
        /// </summary>
        public async Task Save()
        {
            try
            {
                ViewModel.IsButtonDisabled = true;
                ViewModel.ServiceLoader = true;

                if (ViewModel.SelectedDesignation == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDesignation"]));
                }
                else
                {
                    // The request object lives on the ViewModel, so its fields persist between
                    // saves.
                    ViewModel.SaveClientDesignationServiceCommandRequest.PageName = ViewModel.PageName;
                    ViewModel.SaveClientDesignationServiceCommandRequest.ActionName = "Create";
                    ViewModel.SaveClientDesignationServiceCommandRequest.DesignationId = ViewModel.SelectedDesignationId.GetValueOrDefault();

                    // ServiceIdList is reassigned only when the service list has items; otherwise
                    // it keeps the value from an earlier save.
                    if (ViewModel.GetAllServicesByCompanyIdResponse?.Any() == true)
                    {
                        ViewModel.SaveClientDesignationServiceCommandRequest.ServiceIdList = ViewModel.SelectedItems.Select(x => x.ServiceId).ToList();
                    }

                    // Only a selection with zero items stops the save here, with the selectService
                    // message.
                    if (ViewModel.SelectedItems?.Count() == 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectService"]));
                    }
                    else
                    {
                        var itemsdata = await CompanySettingService.SaveClientDesignationService<int>(ViewModel.SaveClientDesignationServiceCommandRequest);
                        if (itemsdata.Succeeded)
                        {
                            // The reload runs before the success message, so the grid shows the
                            // server state.
                            await OnChangeServicesClose();
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForUpdate(itemsdata, LocalizerComman["service"]));
                        }
                        else if (itemsdata != null && !itemsdata.Succeeded && itemsdata.Messages.Count > 0)
                        {
                            // Only the first server message is shown, even when there are several.
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(itemsdata?.Messages[0]));
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new
                {
                    CompanyId,
                    ViewModel.SaveClientDesignationServiceCommandRequest
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.IsButtonDisabled = false;
                ViewModel.ServiceLoader = false;
            }
        }
        /// <summary>
        /// Leaves edit mode and reloads from the server. Because SelectedItems is rebuilt from
        /// IsSelected flags, unsaved checkbox changes are discarded.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            ViewModel.IsChangeServices = false;
            await GetAllServicesByDesignationId();
        }
        public async Task GetAllServicesByDesignationId()
        {
            try
            {
                ViewModel.ServiceLoader = true;
                // A null designation or client id becomes 0 in the request, for example when no
                // designation exists for the client.
                ViewModel.GetAllServicesByDesignationIdQueryRequest.DesignationId = ViewModel.SelectedDesignationId.GetValueOrDefault();
                ViewModel.GetAllServicesByDesignationIdQueryRequest.ClientId = ViewModel.SelectedClientId.GetValueOrDefault();

                ViewModel.GetAllServicesByDesignationIdQueryRequest.PageName = ViewModel.PageName;
                ViewModel.GetAllServicesByDesignationIdQueryRequest.ActionName = "GetAllServicesByDesignationId";


                var items = await CompanySettingService.GetAllServicesByDesignationId<GetAllServicesByCompanyIdResponseModel>(ViewModel.GetAllServicesByDesignationIdQueryRequest);
                if (items.Succeeded && items.Data != null)
                {
                    // The results are wrapped in a new ObservableCollection, which replaces the
                    // previous list.
                    ViewModel.GetAllServicesByCompanyIdResponse = new System.Collections.ObjectModel.ObservableCollection<GetAllServicesByCompanyIdResponseModel>(items.Data);
                    // SelectedItems is a deferred query over the new collection. It reads
                    // IsSelected each time it is enumerated until something assigns a different
                    // sequence.
                    ViewModel.SelectedItems = ViewModel.GetAllServicesByCompanyIdResponse?.Where(x => x.IsSelected == true).AsEnumerable()!;
                    // Counts all returned services, not just the selected ones.
                    ViewModel.TotalRecord = items.Data.Count;
                }
            }
            catch (Exception exp)
            {
                // Logs CompanyId, not the designation or client id used in the request.
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetAllServicesByDesignationId", JsonHelper.ToJson(new
                {
                    CompanyId,
                    ViewModel.GetAllServicesByCompanyIdResponse
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.ServiceLoader = false;
            }
        }

        /// <summary>
        /// Switches the view into service-edit mode. There is no await, so ServiceLoader is set and
        /// then cleared in finally within the same call.
        /// </summary>
        protected async Task OnChangeServices()
        {
            try
            {
                ViewModel.ServiceLoader = true;
                ViewModel.IsChangeServices = true;
            }
            catch (Exception exp)
            {
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnChangeServices", JsonHelper.ToJson(new
                {
                    ViewModel.IsChangeServices
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.ServiceLoader = false;
            }
        }
        /// <summary>
        /// Handles a client dropdown change. It leaves edit mode, resolves the client object from
        /// the chosen id and reloads designations, which in turn reload services.
        /// </summary>
        protected async Task OnClientsByCompanyChange(int? CompanyClientId)
        {
            try
            {
                ViewModel.DesignationLoader = true;
                ViewModel.ServiceLoader = true;
                ViewModel.IsChangeServices = false;
                ViewModel.SelectedClientId = CompanyClientId;
                // FirstOrDefault gives null when the id is not in the loaded list, such as a null
                // id from a cleared dropdown.
                ViewModel.SelectedClient = ViewModel.GetAllCompanyForDropDownResponse.FirstOrDefault(x => x.Id == ViewModel.SelectedClientId);
                // A null id is sent as 0, so designations are requested for client 0.
                await GetCompanyDesignationByCompanyIdForDropDown(ViewModel.SelectedClientId.GetValueOrDefault());
            }
            catch (Exception exp)
            {
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnClientsByCompanyChange", JsonHelper.ToJson(new
                {
                    CompanyClientId
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Resets both flags after the nested loads, which also reset their own flags in
                // their finally blocks.
                ViewModel.DesignationLoader = false;
                ViewModel.ServiceLoader = false;
            }
        }
        /// <summary>
        /// Handles a designation dropdown change by resolving the designation object, leaving edit
        /// mode and reloading services for the new id.
        /// </summary>
        protected async Task OnDesignationChange(int? DesignationId)
        {
            try
            {
                ViewModel.SelectedDesignationId = DesignationId;
                // Resolves against the designation list loaded for the current client; an unknown
                // id gives null, which makes a later Save show the selectDesignation message.
                ViewModel.SelectedDesignation = ViewModel.CompanyDesignationResponse.FirstOrDefault(x => x.Id == ViewModel.SelectedDesignationId);
                ViewModel.IsChangeServices = false;
                // A null DesignationId reaches the service request as 0.
                await GetAllServicesByDesignationId();
            }
            catch (Exception exp)
            {
                Logger?.LogError(exp, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnDesignationChange", JsonHelper.ToJson(new
                {
                    DesignationId
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // DesignationLoader is cleared here although this method never sets it.
                ViewModel.DesignationLoader = false;
                ViewModel.ServiceLoader = false;
            }
        }
    }
}
