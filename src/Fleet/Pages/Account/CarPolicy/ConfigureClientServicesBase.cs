/*
 * Code-behind for a page where the services of a company's clients are viewed and changed. On
 * initialization it fetches the clients of the CompanyId parameter and selects the first one. It
 * then loads that client's services through GetAllGlobalServicesQuery, the same reload that a
 * client change, a closed edit mode and a successful Save go through. All methods share the
 * ViewModel. Flags such as ServiceLoader, IsChangeServices and IsButtonDisabled drive what the
 * page shows. The client list must be loaded before OnClientsByCompanyChange can resolve a client
 * by id.
 */
#region Directives  

using Application.Models;
using Blazored.LocalStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Linq;
#endregion Directives

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// Provides functionality for config services
    /// </summary>
    public class ConfigureClientServicesBase : ComponentBase
    {
        #region Injection Region
        #region ICompanyService injection
        /// <summary>
        /// Provides Injection for ICompanyService
        /// </summary>
        [Inject]
        private ICompanyService? CompanyService { get; set; }
        #endregion ICompanyService injection

        #region NavigationManager Injection
        /// <summary>
        /// Provides Injection for NavigationManager
        /// </summary>
        [Inject]
        private NavigationManager? NavigationManager { get; set; }
        #endregion NavigationManager Injection

        #region LocalStorage Injection
        /// <summary>
        /// Provides Injection for LocalStorage
        /// </summary>
        [Inject]
        private ILocalStorageService? LocalStorage { get; set; }
        #endregion LocalStorage Injection

        #region ValueStateManagement Injection
        /// <summary>
        /// Provides Injection for ValueStateManagement
        /// </summary>
        [Inject]
        public GlobalValueState? ValueStateManagement { get; set; }
        #endregion ValueStateManagement Injection

        #region ICompanySettingService Injection
        /// <summary>
        /// Provides Injection for ICompanySettingService
        /// </summary>
        [Inject]
        private ICompanySettingService? CompanySettingService { get; set; }
        #endregion ICompanySettingService Injection

        #region ILogger Injections
        /// <summary>
        /// Provides Injection for ILogger
        /// </summary>
        [Inject]
        public ILogger<ConfigureClientServicesBase>? Logger { get; set; }
        #endregion ILogger Injections

        #region IStringLocalizer Injection
        /// <summary>
        /// Provides Injection for IStringLocalizer
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon>? LocalizerComman { get; set; }
        #endregion IStringLocalizer Injection

        #region IDisplayHelper Injection
        /// <summary>
        /// Provides Injection for IDisplayHelper
        /// </summary>
        [Inject]
        private IDisplayHelper? DisplayHelper { get; set; }
        #endregion IDisplayHelper Injection
        #endregion Injection Region

        #region Declaration Region
        /// <summary>
        /// Base Model for Generic Property
        /// </summary>
        private readonly BaseModel baseModel = new();

        /// <summary>
        /// Provides function for View Model of Car Policy
        /// </summary>
        public ConfigureClientServicesView ViewModel = new();

        /// <summary>
        /// Gets or sets the company id.
        /// </summary>
        /// <value>The company id.</value>
        [Parameter]
        public int CompanyId { get; set; }
        #endregion Declaration Region

        #region Page Events 
        /// <summary>
        /// Handles the Initialized event. Here call a method for Company dropdown
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // Only the client fetch is started here; services for the default client are requested
            // from inside it, and only after the client list comes back successfully.
            await GetClientsByCompanyForDropDown();
        }
        #endregion Page Events

        #region Method Region
        /// <summary>
        /// Gets all Client By Company for DropDown
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                // The global Loader flag lives in the shared GlobalValueState, so the finally
                // block resets it whether the fetch succeeds, fails or throws.
                ValueStateManagement!.Loader = true;

                // baseModel is one instance reused by this call, so PageName and ActionName are
                // written again on every fetch.
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";

                // CompanyId is the parent company from the component parameter; the response lists
                // its clients.
                var result = await CompanyService!.GetClientsByCompanyForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, CompanyId);

                // When the call fails or returns no data, the previous list and selection stay as
                // they were, no services are loaded and no message is shown.
                if (result.Succeeded && result.Data != null)
                {
                    ViewModel.GetAllCompanyForDropDownResponse = result.Data;
                    // The first client is the default; with an empty list, SelectedClient and
                    // SelectedClientId become null, and the service query then sends CompanyId 0.
                    ViewModel.SelectedClient = ViewModel.GetAllCompanyForDropDownResponse.FirstOrDefault();
                    ViewModel.SelectedClientId = ViewModel.SelectedClient?.Id;

                    // Awaited inside the try, so the global loader stays on until the service list
                    // has loaded as well.
                    await GetAllGlobalServicesQuery();
                }
            }
            catch (Exception ex)
            {
                // Logs the parent company id and the client list held at the time of failure, then
                // shows the generic exception message.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetClientsByCompanyForDropDown", JsonHelper.ToJson(new { CompanyId, ViewModel.GetAllCompanyForDropDownResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement!.Loader = false;
            }
        }

        /// <summary>
        /// Gets the navigate.
        /// </summary>
        /// <param name="PageURL">The page URL.</param>
        public void Navigate(string PageURL)
        {
            // Passing false for forceLoad and replace navigates inside the app without a full page
            // reload and adds a new history entry.
            NavigationManager!.NavigateTo(PageURL, false, false);
        }

        /// <summary>
        /// Clients the company change.
        /// </summary>
        protected async Task OnClientsByCompanyChange(int? CompanyClientId)
        {
            try
            {
                // The services panel is hidden and edit mode is left before the new client is
                // loaded, so the previous client's list is not shown or edited under the new
                // client.
                ViewModel.ServiceLoader = true;
                ViewModel.ShowClientServices = false;
                ViewModel.IsChangeServices = false;
                ViewModel.SelectedClientId = CompanyClientId;
                // The client is looked up by id in the loaded list; an unmatched or null id leaves
                // SelectedClient null, and Save then rejects it with the "selectClient" message.
                ViewModel.SelectedClient = ViewModel.GetAllCompanyForDropDownResponse.FirstOrDefault(x => x.Id == ViewModel.SelectedClientId);

                // This method has no finally block; the ServiceLoader set above is cleared by the
                // finally in GetAllGlobalServicesQuery.
                await GetAllGlobalServicesQuery();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnClientsByCompanyChange", JsonHelper.ToJson(new { CompanyClientId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Save GlobalServices 
        /// </summary>
        public async Task Save()
        {
            try
            {
                // The button and loader are reset in the finally block, which also runs on the
                // early validation returns below.
                ViewModel.IsButtonDisabled = true;
                ViewModel.ServiceLoader = true;
                IResult<int> result = null;
                if (ViewModel.SelectedClient == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectClient"]));
                    return;
                }

                ViewModel.SaveClientServicesCommandRequest.PageName = ViewModel.PageName;
                ViewModel.SaveClientServicesCommandRequest.ActionName = "Create";
                // The request's CompanyId carries the selected client's id, not the parent
                // CompanyId parameter; a null selection maps to 0.
                ViewModel.SaveClientServicesCommandRequest.CompanyId = ViewModel.SelectedClientId != null ? ViewModel.SelectedClientId.Value : 0;

                // ServiceIdList is rebuilt only when a service list is loaded; otherwise the
                // request keeps the list it already held.
                if (ViewModel.GetAllServicesByCompanyIdResponse?.Any() == true)
                {
                    ViewModel.SaveClientServicesCommandRequest.ServiceIdList = ViewModel.SelectedItems.Select(x => x.ServiceId).ToList();
                }

                // The check runs after the list is built; an empty selection stops the save with
                // the "selectService" message and nothing is sent.
                if (ViewModel.SelectedItems?.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectService"]));
                    return;
                }

                result = await CompanySettingService.SaveClientServices<int>(ViewModel.SaveClientServicesCommandRequest);

                if (result.Succeeded)
                {
                    // After a successful save, edit mode is left and the services are reloaded, so
                    // the IsSelected flags and SelectedItems reflect the stored state before the
                    // update message appears.
                    await OnChangeServicesClose();
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForUpdate<int>(result, LocalizerComman["service"]));
                }
                else
                {
                    // A failure shows only the first server message; a failed result with no
                    // messages shows nothing.
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result?.Messages[0]));
                }

                result = null;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { CompanyId, ViewModel.SaveClientServicesCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.IsButtonDisabled = false;
                ViewModel.ServiceLoader = false;
            }
        }

        /// <summary>
        /// Called on Change of services click event on change services popup
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            // Leaving edit mode reloads from the server, which discards unsaved choices because
            // SelectedItems is rebuilt from the returned IsSelected flags.
            ViewModel.IsChangeServices = false;
            await GetAllGlobalServicesQuery();
        }

        /// <summary>
        /// Gets all service with id
        /// </summary>
        public async Task GetAllGlobalServicesQuery()
        {
            try
            {
                ViewModel.ServiceLoader = true;
                // The query pairs the selected client, or 0 when none is selected, with the parent
                // company from the parameter.
                ViewModel.GetAllServicesByCompanyIdQueryRequest.CompanyId = ViewModel.SelectedClientId ?? 0;
                ViewModel.GetAllServicesByCompanyIdQueryRequest.ParentCompanyId = CompanyId;
                ViewModel.GetAllServicesByCompanyIdQueryRequest.PageName = ViewModel.PageName;
                ViewModel.GetAllServicesByCompanyIdQueryRequest.ActionName = "GetAllGlobalServicesQuery";
                var result = await CompanySettingService.GetAllServicesByCompanyId<GetAllServicesByCompanyIdResponseModel>(ViewModel.GetAllServicesByCompanyIdQueryRequest);
                if (result.Succeeded && result.Data != null)
                {
                    // The response is copied into a new collection built from the returned data.
                    ViewModel.GetAllServicesByCompanyIdResponse = new(result.Data);
                    // Where is deferred, so SelectedItems is re-evaluated against the response
                    // collection each time it is enumerated. For example, 5 returned services with
                    // 2 flagged IsSelected give 2 selected items.
                    ViewModel.SelectedItems = ViewModel.GetAllServicesByCompanyIdResponse?.Where(x => x.IsSelected == true).AsEnumerable();
                    // TotalRecord counts every returned service, not only the selected ones; in
                    // the example above it is 5.
                    ViewModel.TotalRecord = result.Data.Count;
                }
            }
            catch (Exception ex)
            {
                // On an exception the earlier service list stays in place, and the log includes it
                // along with the parent company id.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetAllGlobalServicesQuery", JsonHelper.ToJson(new { CompanyId, ViewModel.GetAllServicesByCompanyIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.ServiceLoader = false;
            }
        }

        /// <summary>
        /// change services click event 
        /// </summary>
        protected async Task OnChangeServices()
        {
            try
            {
                ViewModel.ServiceLoader = true;
                // Only the flags change here; edit mode is left through OnChangeServicesClose or
                // after a successful Save, and the loader set above is cleared again in the
                // finally block.
                ViewModel.IsChangeServices = true;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnChangeServices", JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.ServiceLoader = false;
            }
        }
        #endregion Method Region
    }
}
