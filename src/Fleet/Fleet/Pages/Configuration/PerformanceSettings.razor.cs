/*
 * Code-behind for a settings page that loads a company's employee settings and saves three of them
 * back as a JSON Patch. On initialization it reads the user and company ids from session storage
 * and calls Load, which fetches the settings for that company into employeeSettingsModel for the
 * page to edit. UpdatePerformance checks the profile depth, builds a patch of replace operations,
 * serializes it and sends it for the same company id. Each method catches its own exceptions, logs
 * them with the current state and shows a notification.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Resources.Configuration;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;


namespace Fleet.Pages.Configuration
{
    public class PerformanceSettingsBase : ComponentBase
    {
        [Inject]
        private ISessionStorageService? SessionStorage { get; set; }
        [Inject]
        public ILogger<ContractSettingsBase>? Logger { get; set; }
        [Inject]
        private ICompanySettingService? CompanySettingService { get; set; }

        /// <summary>
        /// Starts as a fresh instance rather than null, so the Show calls below have a target.
        /// </summary>
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        [Inject]
        private IStringLocalizer<ResourceMainConfiguration>? Localizer { get; set; }
        private DisplayHelper? DisplayHelper { get; set; } 

        // Variables Declarartion
        private readonly string pageName = "PerformanceSettings";
        private string AspNetUserId = string.Empty;
        /// <summary>
        /// Key for both the settings fetch in Load and the patch in UpdatePerformance.
        /// </summary>
        private int CompanyId;


        /// <summary>
        /// Starts true so the page is in its processing state until the finally block in Load
        /// clears it.
        /// </summary>
        protected bool PageProcessing = true;

        
        protected List<MetaDataModel> MetaDataList { get; set; } = default!;
        /// <summary>
        /// A .NET custom numeric format: 12.5 renders as €12.50, and 0.5 as €.50 because # drops a
        /// leading zero.
        /// </summary>
        protected string UnitsFormat { get; set; } = "€#.00";


        //  BaseModel
        private BaseModel baseModel = new BaseModel();
        protected EmployeeSettingsModel employeeSettingsModel = new EmployeeSettingsModel();

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Built before the first await, so the catch block below can format its error
                // message with it.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");

                // Load catches its own exceptions, so this catch mainly covers failures while
                // reading session storage.
                await Load();
            }
            catch (Exception exception)
            {
                if (Logger is not null) Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId, CompanyId }));

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// This method will Load data for PerformanceSettingsBase class
        /// </summary>
        /// <returns></returns>
        protected async Task Load()
        {
            try
            {
                baseModel.PageName = this.pageName;
                baseModel.ActionName = "Load";
                PageProcessing = true;

                // Get Data for Performance combination
                IResult<EmployeeSettingsModel> employeeSettingResult = await CompanySettingService.CompanySettingById<EmployeeSettingsModel>(baseModel, CompanyId);
                // A missing Data value becomes an empty model, so the page always binds to an
                // object.
                this.employeeSettingsModel = employeeSettingResult.Data == null ? new EmployeeSettingsModel() : employeeSettingResult.Data;
            }
            catch (Exception exception)
            {
                if (Logger is not null) Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { AspNetUserId, CompanyId, employeeSettingsModel }));

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure, so the processing state is always cleared once
                // loading ends.
                PageProcessing = false;
            }
        }

        /// <summary>
        /// This method will save data on PerformanceSettingsBase component
        /// </summary>
        /// <returns></returns>
        protected async Task UpdatePerformance()
        {
            // Declared outside the try so the catch block can include it in the log.
            PatchBaseModel patchBaseModel = new PatchBaseModel();

            try
            {
                // Null or any depth below 1.6 is rejected before anything is sent: 1.5 shows the
                // validation message and returns, 1.6 passes.
                if (employeeSettingsModel.DefaultProfileDepth == null || employeeSettingsModel.DefaultProfileDepth < 1.6)
                {
                    NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["MinDefaultProfileDepth"]));
                    return;
                }

                // The patch holds only these three replace operations; no other setting is part of
                // the request.
                JsonPatchDocument<EmployeePatchRequestModel> jsonPatchDocument = new JsonPatchDocument<EmployeePatchRequestModel>();
                jsonPatchDocument.Replace(e => e.CombineUvvWithInspection, employeeSettingsModel.CombineUvvWithInspection);
                jsonPatchDocument.Replace(e => e.UvvPriceWhenCombinedWithInspection, employeeSettingsModel.UvvPriceWhenCombinedWithInspection);
                jsonPatchDocument.Replace(e => e.DefaultProfileDepth, employeeSettingsModel.DefaultProfileDepth);

                // The patch is sent as a serialized string in the request body.
                string jsonPatchDocumentResult = Newtonsoft.Json.JsonConvert.SerializeObject(jsonPatchDocument);

                // Call the method to Patch Update
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = this.pageName;
                patchBaseModel.PatchRequestBody = jsonPatchDocumentResult;
                IResult<int> result = await CompanySettingService.PatchById<int>(patchBaseModel, CompanyId);

                // Success shows the update message with the localized section label; a failure
                // with messages shows only the first; a failure with no messages shows nothing.
                if (result.Succeeded)
                {
                    NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, Localizer["performancecombination"]));
                }
                else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                {
                    NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception exception)
            {
                // Logs the edited model and the patch model, including its body if it was already
                // set.
                if (Logger is not null) Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdatePerformance", JsonHelper.ToJson(new { AspNetUserId, CompanyId, employeeSettingsModel, patchBaseModel }));

                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
    }
}
