/*
 * Loads and saves a company's approval settings for a Blazor page. On initialization the user id
 * and company id are read from session storage, then Load fetches the metadata options for
 * SetPreApprovedPricesBy and calls ApproveSettings to get the company's current values.
 * UpdateApproveSettings checks that an option is selected, trims the model's whitespace and posts
 * it. Each method catches its own exceptions, logs them with the user and company ids, and shows a
 * generic error notification.
 */
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using JsonHelper = Fleet.Helper.JsonHelper;

namespace Fleet.Pages.Configuration
{
    public class ApprovalSettingsBase : ComponentBase
    {
        #region Bind Attributes

        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        [Inject] public ILogger<ApprovalSettingsBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }
        /// <summary>
        /// Not injected: it is built from LocalizerComman at the start of OnInitializedAsync, and
        /// every handler uses it to format notification text.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        protected List<MetaDataModel> MetaDataList { get; set; }

        #endregion

        #region Variable

        /// <summary>
        /// Read from session storage on initialization; ApproveSettings only queries the service
        /// when this is above zero.
        /// </summary>
        private int CompanyId;
        private readonly string pageName = nameof(ApprovalSettings);
        private string AspNetUserId = String.Empty;
        /// <summary>
        /// Starts true so the page shows as busy until the finally block in Load clears it.
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// Starts as an empty model so the page has something to bind to. It is replaced only by a
        /// successful fetch with data, and otherwise keeps its previous values.
        /// </summary>
        protected ApproveSettingsModel approveSettingsModel = new ApproveSettingsModel();
        /// <summary>
        /// Reused for every fetch; only PageName and ActionName are set on it.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        #endregion

        #region Protected Methods

        #region Initialized Method

        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Both session values are read before Load because ApproveSettings needs
                // CompanyId.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        #endregion

        #region Clicking Methods

        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                MetaDataBaseModel metaDataModel = new MetaDataBaseModel();
                metaDataModel.PageName = pageName;
                metaDataModel.ActionName = nameof(Load);
                // nameof gives the plain text "SetPreApprovedPricesBy", which is the metadata name
                // the service looks up.
                metaDataModel.MetaDataName = nameof(CompanyConstants.SetPreApprovedPricesBy);
                var record = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataModel);
                MetaDataList = record.Data;
                // Runs after the metadata list is set. Its own try/catch handles its errors, so
                // this block's finally still clears PageProcessing.
                await ApproveSettings();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompanyId, MetaDataList }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // In finally so that the busy flag is cleared whether loading succeeds or throws.
                PageProcessing = false;
            }
        }

        protected async Task ApproveSettings()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(ApproveSettings);
                // With no company id the service is not called and the model keeps its defaults.
                if (CompanyId > 0)
                {
                    var result = await CompanySettingService.ApproveSettingById<ApproveSettingsModel>(baseModel, CompanyId);
                    // A failed call or a call with null data leaves the current model unchanged.
                    if (result.Succeeded && result.Data != null)
                    {
                        approveSettingsModel = result.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveSettings), JsonHelper.ToJson(new { AspNetUserId, CompanyId, approveSettingsModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task UpdateApproveSettings()
        {
            try
            {
                // A null or empty selection shows a localized validation message and returns
                // without saving.
                if (string.IsNullOrEmpty(approveSettingsModel.SetPreApprovedPricesBy))
                {
                    NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["selectOption"]));
                    return;
                }

                approveSettingsModel.PageName = pageName;
                // nameof gives the text "Post", which is sent as the action name.
                approveSettingsModel.ActionName = nameof(CoreLibrary.Constants.ActionConstant.Post);
                // The trimmed result is assigned back, so the page then binds to the returned
                // model.
                approveSettingsModel = WhiteSpaceHelper.RtrimLtrim(approveSettingsModel);
                var result = await CompanySettingService.SaveApproveSettingById<bool>(approveSettingsModel);
                if (result.Succeeded)
                {
                    NotificationComponent.Show(DisplayHelper.DisplayMessageForUpdate(result, Localizer["approvalsettings"]));
                }
                else
                {
                    // On failure only the first server message is shown; if there are no messages,
                    // no notification appears.
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateApproveSettings), JsonHelper.ToJson(new { AspNetUserId, CompanyId, approveSettingsModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        #endregion

        #endregion

    }
}
