/*
 * Lets a user view and change which service contract settings are selected for a company. On
 * initialization the component reads the user and company ids from session storage, then Load
 * fetches the contract settings and derives SelectedItems from the entries flagged IsSelected.
 * OnChangeServices and OnChangeServicesClose switch change mode on and off. UpdateDays writes the
 * current selection back onto the model, saves it and, on success, leaves change mode and reloads.
 * Each of these steps, except OnChangeServicesClose, catches errors, logs them and shows a
 * notification instead of throwing.
 */
using Application.Models;
using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Pages.Configuration;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Services.Interface;

namespace Fleet.Pages.Account.CarPolicy
{
    /// <summary>
    /// CarPolicyContractSettingsBase
    /// </summary>
    public class CarPolicyContractSettingsBase : ComponentBase
    {
        #region Parameter
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        /// <summary>
        /// Stamped as PageName on both the load and the save request, with ActionName set alongside
        /// it for each call.
        /// </summary>
        private readonly string pageName = "ContractSettings";
        private string AspNetUserId = string.Empty;
        /// <summary>
        /// Starts true so the page reads as busy until the first Load finishes; each method that
        /// sets it clears it again in a finally block, even when an exception occurs.
        /// </summary>
        protected bool PageProcessing = true;
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        [Inject]
        public ILogger<ContractSettingsBase> Logger { get; set; }
        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }
        private DisplayHelper DisplayHelper { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        protected ContractSettingModel contractSettingModel = new ContractSettingModel();
        /// <summary>
        /// Holds the entries the user has picked; UpdateDays matches them to the model only by
        /// ProductGroupId, so no other field of these items affects the save.
        /// </summary>
        public IEnumerable<ServiceContractSettings> SelectedItems { get; set; } = Enumerable.Empty<ServiceContractSettings>();
        protected List<MetaDataModel> MetaDataList { get; set; }
        [Parameter]
        public int CompanyId { get; set; }
        private BaseModel baseModel = new BaseModel();
        #endregion
        #region   Override Method

        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // A CompanyId of zero means the parameter was not supplied, so the company stored
                // in session is used instead.
                if (CompanyId == 0)
                {
                    CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                }
                // Load catches its own errors, so this catch mainly covers failures while reading
                // session storage.
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion
        #region Method
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(Load);
                IResult<ContractSettingModel> data = await CompanySettingService.ContractSettingById<ContractSettingModel>(baseModel, CompanyId);
                // When no data comes back, the previous model and selection are kept unchanged.
                if (data.Data != null)
                {
                    contractSettingModel = data.Data;
                    // Rebuilds the selection from the returned flags, so after a reload the
                    // selected set mirrors what the service sent.
                    SelectedItems = contractSettingModel?.ServiceContractSettings?.Where(x => x.IsSelected == true).ToList();
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompanyId, contractSettingModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        protected async Task UpdateDays()
        {
            try
            {
                PageProcessing = true;
                contractSettingModel.PageName = pageName;
                contractSettingModel.ActionName = "Post";
                contractSettingModel.CompanyId = CompanyId;
                // Copies the current selection onto the model before saving: an entry is marked
                // selected when any selected item has the same ProductGroupId. For example, with
                // groups 1, 2 and 3 and a selection holding only group 2, group 2 becomes true and
                // groups 1 and 3 become false.
                foreach (var service in contractSettingModel?.ServiceContractSettings)
                {
                    var result = SelectedItems?.FirstOrDefault(x => x.ProductGroupId == service.ProductGroupId);
                    if (result != null)
                    {
                        service.IsSelected = true;
                    }
                    else
                    {
                        service.IsSelected = false;
                    }
                }
                IResult<bool> result1 = await CompanySettingService.SaveContractSettingById<bool>(contractSettingModel);

                if (result1.Succeeded)
                {
                    NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate<bool>(result1, Localizer["contractsettings"]));
                    // Leaving change mode reloads the settings, so the page shows the saved state
                    // rather than the edited model.
                    await OnChangeServicesClose();
                }
                else
                {
                    // Only the first message of a failed save is shown; a failure with no messages
                    // shows nothing.
                    if (result1 != null && !result1.Succeeded && result1.Messages.Count > 0)
                    {
                        NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result1.Messages[0]));

                    }
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateDays), JsonHelper.ToJson(new { AspNetUserId, CompanyId, contractSettingModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        #endregion
        #region PropertyChanged
        public bool IsButtonDisabled { get; set; }
        public bool IsChangeServices { get; set; }
        public bool IsChangeEnabled { get; set; }
        public async Task OnChangeServicesClose()
        {
            IsChangeServices = false;
            IsChangeEnabled = false;
            await Load();
        }
        /// <summary>
        /// Only sets the flags that put the page into change mode; nothing here awaits, so the busy
        /// flag is cleared again at once.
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
