/*
 * Backs a Blazor page that shows and saves a company's contract settings. It loads a
 * ContractSettingModel from the company setting service and exposes the services marked selected
 * as SelectedItems. On start it reads the user id, and the company id when no CompanyId parameter
 * was passed, from session storage, then calls Load. UpdateDays copies the selection back onto
 * every service, posts the whole model, and on success leaves change mode and reloads.
 * PageProcessing is the loader flag, and failures are logged with context and shown through the
 * notification component.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.FontIcons;
using Telerik.SvgIcons;
using static Telerik.FontIcons.FontIcon;

namespace Fleet.Pages.Configuration
{
    public class ContractSettingsBase : ComponentBase
    {
        #region Inject
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        public ILogger<ContractSettingsBase> Logger { get; set; }

        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }

        [Inject]
        IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }

        /// <summary>
        /// Not injected; it is built in OnInitializedAsync from LocalizerComman, so it stays null
        /// until that runs.
        /// </summary>
        DisplayHelper DisplayHelper { get; set; }

        [Inject]
        IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        #endregion

        #region ParameterProperties
        [Parameter]
        public int CompanyId { get; set; }

        #endregion

        #region Properties
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        protected List<MetaDataModel> MetaDataList { get; set; }

        #endregion

        #region ReadOnly Field
        /// <summary>
        /// Stamped as PageName on both the load request and the saved model.
        /// </summary>
        private readonly string pageName = nameof(ContractSettings);

        /// <summary>
        /// Reused for every Load call; it carries only the page and action names sent with the
        /// request.
        /// </summary>
        BaseModel baseModel = new BaseModel();

        #endregion


        #region Pages Load

        // Declare a member variable to store the AspNetUserId value at the class level
        private string AspNetUserId = string.Empty;
        // Define a variable to signify the Loader
        protected bool PageProcessing = true;

        protected ContractSettingModel contractSettingModel = new ContractSettingModel();
        /// <summary>
        /// Starts empty so the selection is never null before Load fills it; UpdateDays matches
        /// these items to services by ProductGroupId, not by reference.
        /// </summary>
        public IEnumerable<ServiceContractSettings> SelectedItems { get; set; } = Enumerable.Empty<ServiceContractSettings>();
        public bool IsButtonDisabled { get; set; }
        public bool IsChangeServices { get; set; }

        public bool IsChangeEnabled { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created first because every catch block below uses it to build the error
                // message.
                DisplayHelper = new DisplayHelper(LocalizerComman);

                // Call GetItemAsync to fetch the value from Session Storage
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");

                // Fetch the CompanyId from Session Storage if it's not already set
                if (this.CompanyId == 0)
                {
                    // A CompanyId of 0 counts as not supplied, so the page falls back to the
                    // company stored in the session.
                    CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                }
                await Load();
            }
            catch (Exception ex)
            {
                // The ids are serialized into the log entry so a failed start can be traced to a
                // user and company.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task Load()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                PageProcessing = true;
                // The request is keyed only by CompanyId, and baseModel adds the page and action
                // names.
                IResult<ContractSettingModel> contractsetting = await CompanySettingService.ContractSettingById<ContractSettingModel>(baseModel, CompanyId);
                // When no data comes back, the previous model and selection are kept rather than
                // cleared.
                if (contractsetting.Data != null)
                {
                    contractSettingModel = contractsetting.Data;

                    // IsSelected is nullable, and GetValueOrDefault counts null as unselected;
                    // ToList takes a copy, so selection changes do not touch the model's flags
                    // until UpdateDays writes them.
                    SelectedItems = contractSettingModel?.ServiceContractSettings?.Where(x => x.IsSelected.GetValueOrDefault()).ToList();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompanyId, contractSettingModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure, so the loader is never left showing.
                PageProcessing = false;
            }

        }
        #endregion

        #region Method
        protected async Task UpdateDays()
        {
            try
            {
                // Set the Loader to true
                PageProcessing = true;

                // These names travel on the model itself, because the model is the request body
                // for the save.
                contractSettingModel.PageName = pageName;
                contractSettingModel.ActionName = "Post";

                // Assuming contractSettingModel.ServiceContractSettings is a collection of ServiceContractSettings objects
                foreach (var service in contractSettingModel?.ServiceContractSettings)
                {
                    // Find the corresponding service in SelectedItems based on some criteria (e.g., ProductGroupId)
                    var matchingService = SelectedItems?.FirstOrDefault(x => x.ProductGroupId == service.ProductGroupId);

                    // If a matching service is found, set IsSelected to true, otherwise set it to false
                    service.IsSelected = matchingService != null;
                }

                // Each service's IsSelected now mirrors SelectedItems. For example, services with
                // ProductGroupId 1, 2 and 3, with only 2 selected, are sent as false, true, false.
                IResult<bool> response = await CompanySettingService.SaveContractSettingById<bool>(contractSettingModel);

                // Check if response is successful
                if (response.Succeeded)
                {
                    // Show the notification with the success message
                    NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(response, Localizer["contractsettings"]));
                    // Reloading after a successful save refreshes the grid from the stored
                    // settings.
                    await OnChangeServicesClose();
                }
                else
                {
                    // Show the notification with the validation error message
                    if (response != null && !response.Succeeded && response.Messages.Count > 0)
                    {
                        // Only the first validation message is shown, even when the response
                        // carries several.
                        NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                // Handle the exception and log it using the Logger
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateDays), JsonHelper.ToJson(new { AspNetUserId, CompanyId, contractSettingModel }));

                // Show a notification with the exception message
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Finally block to ensure that the Loader is set to false, indicating the completion of the operation
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Lowers both change flags and reloads. Any unsaved selection is then replaced by the
        /// stored one whenever Load gets data back.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            IsChangeServices = false;
            IsChangeEnabled = false;
            await Load();
        }

        /// <summary>
        /// Enters change mode by raising both flags; OnChangeServicesClose lowers them again.
        /// </summary>
        protected async Task OnChangeServices()
        {
            try
            {
                PageProcessing = true;
                IsChangeServices = true;
                IsChangeEnabled = true;
              
            }
            catch (Exception ex)
            {
                // Only the change flag is logged here, because no request is made in this step.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), JsonHelper.ToJson(new { IsChangeServices }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        #endregion


    }
}
