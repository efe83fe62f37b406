/*
 * Edits a company's three-stage reminder settings for one service code inside a Blazor page. On
 * initialization the company id comes from the parameter or, if that is not positive, from session
 * storage, and then Load fetches the service-code catalogue. When SCode is set, Load switches to
 * edit mode and fills the form from the stored reminders. Otherwise it trims the catalogue to
 * codes the company has not configured yet. SelectServiceCode updates the shared form fields when
 * a code is picked, and UpdateReminderSettings turns those fields into three reminder entries,
 * posts them and then raises the parent's GetSettingList callback. Every step logs its exceptions
 * and shows an error through the global notification component instead of rethrowing.
 */
using Application.Models;

using Blazored.SessionStorage;

using Fleet.Constants;
using Fleet.Helper;
using CommonProperty = Fleet.Constants.CommonProperty;
using Fleet.Resources.Configuration;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;

using Infrastructure.Wrapper;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

using Telerik.Blazor.Components;

using System.Text.Json;

namespace Fleet.Pages.Configuration
{
    /// <summary>
    /// Code-behind base for the ReminderSettings page. The markup binds to its protected fields and
    /// calls its protected methods.
    /// </summary>
    public class ReminderSettingsBase : ComponentBase
    {
        /// <summary>
        /// Read only in OnInitializedAsync, as the fallback source of the company id when the
        /// CompanyId parameter is zero or negative.
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        /// <summary>
        /// The service code the form currently edits. It is set from SCode in edit mode or by
        /// SelectServiceCode, and UpdateReminderSettings refuses to save while it is null or empty.
        /// </summary>
        protected string serviceCode;

        [Inject]
        public ILogger<ReminderSettings> Logger { get; set; }
        [Inject]
        private Fleet.Services.Interface.ICompanyReminderSettingService CompanyReminderSettingService { get; set; }

        protected List<ReminderModel> reminderModel { get; set; }

        /// <summary>
        /// Kept as a field rather than a local so the catch block of UpdateReminderSettings can
        /// include the last built payload in its log entry.
        /// </summary>
        protected SendReminderModel sendReminderModel { get; set; }

        /// <summary>
        /// A value of zero or less is replaced in OnInitializedAsync with the id stored in session
        /// storage.
        /// </summary>
        [Parameter]
        public int CompanyId { get; set; }

        #region -- GetSettingList --

        /// <summary>
        /// Raised by CancleReminder after a successful save. An unset EventCallback completes
        /// without doing anything.
        /// </summary>
        [Parameter]
        public EventCallback GetSettingList { get; set; }

        #endregion

        [Parameter]
        public bool IsFromCarPolicy { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }
        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        #region  -- Controller -- 

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        /// <summary>
        /// Not injected. It is built in OnInitializedAsync from the common localizer, so it stays
        /// null until that method runs.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Sent as PageName on every service request and passed to the success messages. nameof
        /// gives the identifier text of the page type.
        /// </summary>
        private readonly string pageName = nameof(Fleet.Pages.Configuration.ReminderSettings);
        /// <summary>
        /// A non-empty value puts the component in edit mode: Load reads the existing reminders for
        /// this code, EditService becomes false, and saving shows an update message instead of a
        /// create message.
        /// </summary>
        [Parameter]
        public string SCode { get; set; }
        /// <summary>
        /// Catalogue of selectable service codes. In create mode Load removes the codes the company
        /// already has, and both Load and SelectServiceCode take DataSource and Description from
        /// it.
        /// </summary>
        protected List<ServiceReminderCode> serviceReminderCodes = new List<ServiceReminderCode>();
        protected List<ServiceRemindersList> serviceRemindersLists = new List<ServiceRemindersList>();
        /// <summary>
        /// Stored reminder rows for SCode, filled only in edit mode. The form fields are copied
        /// from it by ReminderType.
        /// </summary>
        protected List<GetServiceReminderByCode> getServiceReminderByCodes = new List<GetServiceReminderByCode>();

        #endregion

        #region  -- Variables -- 

        protected string GridDisplay = "block";

        protected string FormDisplay = "none";

        protected string typeOfDataSource = string.Empty;

        protected string description = string.Empty;

        /// <summary>
        /// CSS display value for the custom day and month pickers. It becomes "block" only for the
        /// SummerTyre and WinterTyre codes.
        /// </summary>
        protected string displayCustomDate = "none";

        /// <summary>
        /// Maps each day number from 1 to 31 to itself for the day dropdown. It does not depend on
        /// the chosen month, so a day such as 31 can be combined with any month here.
        /// </summary>
        protected Dictionary<int, int> DataSourceDate =
             new Dictionary<int, int>
             {
                 { 1, 1 },
                 { 2, 2 },
                 { 3, 3 },
                 { 4, 4 },
                 { 5, 5 },
                 { 6, 6 },
                 { 7, 7 },
                 { 8, 8 },
                 { 9, 9 },
                 { 10, 10 },
                 { 11, 11 },
                 { 12, 12 },
                 { 13, 13 },
                 { 14, 14 },
                 { 15, 15 },
                 { 16, 16 },
                 { 17, 17 },
                 { 18, 18 },
                 { 19, 19 },
                 { 20, 20 },
                 { 21, 21 },
                 { 22, 22 },
                 { 23, 23 },
                 { 24, 24 },
                 { 25, 25 },
                 { 26, 26 },
                 { 27, 27 },
                 { 28, 28 },
                 { 29, 29 },
                 { 30, 30 },
                 { 31, 31 }
             };

        /// <summary>
        /// Maps month numbers to the identifier text of the TextConstants members, for example 2
        /// maps to "February", because nameof yields the name and not the value.
        /// </summary>
        protected Dictionary<int, string> DataSourceMonth =
            new Dictionary<int, string>
            {
                { 1, nameof(TextConstants.January) },
                { 2, nameof(TextConstants.February) },
                { 3, nameof(TextConstants.March) },
                { 4, nameof(TextConstants.April) },
                { 5, nameof(TextConstants.May) },
                { 6, nameof(TextConstants.June) },
                { 7, nameof(TextConstants.July) },
                { 8, nameof(TextConstants.August) },
                { 9, nameof(TextConstants.September) },
                { 10, nameof(TextConstants.October) },
                { 11, nameof(TextConstants.November) },
                { 12, nameof(TextConstants.December) }
            };
        /// <summary>
        /// Both stay null until chosen or loaded. UpdateReminderSettings requires them only for the
        /// tyre codes but copies them into all three posted entries whatever the code.
        /// </summary>
        protected int? SelectedDate;
        protected int? SelectedMonth;
        /// <summary>
        /// Create mode starts each stage at frequency 1. Load overwrites these from the stored rows
        /// in edit mode.
        /// </summary>
        protected int? FirstFrequency = 1;
        protected int? SecondFrequency = 1;
        protected int? ThirdFrequency = 1;
        /// <summary>
        /// Per-stage flags that become SendToManager in the posted entries. They default to true
        /// for a new setting.
        /// </summary>
        protected bool? FirstReminderManager = true;
        protected bool? SecondReminderManager = true;
        protected bool? ThirdReminderManager = true;
        /// <summary>
        /// Set to false for the code "dfleet", compared case-insensitively, and to true for any
        /// other code. UpdateReminderSettings does not put them into the posted entries.
        /// </summary>
        protected bool FirstReminderEmployee = true;
        protected bool SecondReminderEmployee = true;
        protected bool ThirdReminderEmployee = true;
        /// <summary>
        /// Starts true and becomes false in edit mode, when the service code comes from SCode.
        /// </summary>
        protected bool EditService = true;
        /// <summary>
        /// Starts true so the page counts as processing before the first Load completes. Load's
        /// finally block clears it.
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// Shared request model for the calls in Load. Load sets its PageName and ActionName before
        /// the first call.
        /// </summary>
        private BaseModel baseModel = new();

        #endregion

        #region -- OnInitializedAsync --
        protected override async Task OnInitializedAsync()
        {
            try
            {
                #region -- Variable initialization -- 

                // Must run before anything that can throw, because every catch block in this class
                // calls DisplayHelper.
                this.DisplayHelper = new DisplayHelper(LocalizerComman);

                #endregion

                if (this.CompanyId <= 0)
                {
                    this.CompanyId = await this.SessionStorage.GetItemAsync<int>(nameof(TextConstants.CompanyId));
                }
                // Load handles and reports its own exceptions, so this catch mainly covers the
                // session storage read and the helper setup.
                await Load();
            }
            catch (Exception exception)
            {
                #region -- Exception log --

                if (this.Logger is not null)
                {
                    this.Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(this.OnInitializedAsync), JsonHelper.ToJson(value: new { CompanyId = CompanyId }));
                }

                #endregion

                #region -- Notification Events --

                // Null-conditional calls let the error path run without a notification component.
                // DisplayHelper itself is dereferenced directly here.
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());

                #endregion
            }
        }

        #endregion

        #region -- Load --

        /// <summary>
        /// Fills the catalogue, then takes one of two branches. With SCode set it loads the stored
        /// reminders for editing. Otherwise it loads the company's configured codes and removes
        /// them from the catalogue.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                this.PageProcessing = true;
                #region -- Get serviceReminderCodes --

                this.baseModel.PageName = this.pageName;
                this.baseModel.ActionName = "Load";
                #endregion
                // Response.Data replaces the field's initial empty list, so later LINQ calls work
                // on whatever the service returned.
                PaginatedResult<ServiceReminderCode> response = await this.CompanyReminderSettingService.GetServiceCode<ServiceReminderCode>(this.baseModel);
                this.serviceReminderCodes = response.Data;

                if (!string.IsNullOrEmpty(this.SCode))
                {
                    this.EditService = false;
                    // This call takes the company id as a string, so CompanyId is converted first.
                    PaginatedResult<GetServiceReminderByCode> result = await this.CompanyReminderSettingService.GetByServiceCodeReminder<GetServiceReminderByCode>(this.baseModel, Convert.ToString(this.CompanyId), this.SCode);
                    this.getServiceReminderByCodes = result.Data;

                    // Each stage is looked up by its ReminderType. If a stage has no row,
                    // FirstOrDefault returns null, the property access throws, and control moves
                    // to the catch block, leaving the remaining fields unchanged.
                    this.FirstFrequency = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder1).FirstOrDefault().Frequency;
                    this.SecondFrequency = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder2).FirstOrDefault().Frequency;
                    this.ThirdFrequency = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder3).FirstOrDefault().Frequency;

                    this.FirstReminderManager = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder1).FirstOrDefault().SendToManager;
                    this.SecondReminderManager = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder2).FirstOrDefault().SendToManager;
                    this.ThirdReminderManager = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder3).FirstOrDefault().SendToManager;

                    this.serviceCode = this.SCode;
                    // DataSource and Description come from the catalogue entry matching SCode, the
                    // same way SelectServiceCode fills them.
                    this.typeOfDataSource = this.serviceReminderCodes.Where(s => s.ServiceCode == this.SCode).FirstOrDefault().DataSource;
                    this.description = this.serviceReminderCodes.Where(s => s.ServiceCode == this.SCode).FirstOrDefault().Description;
                    // Day and month are read only from the first stage, because
                    // UpdateReminderSettings posts the same day and month on all three stages.
                    if (this.SCode == "SummerTyre" || this.SCode == "WinterTyre")
                    {
                        this.SelectedDate = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder1).FirstOrDefault().DataSourceDate;
                        this.SelectedMonth = this.getServiceReminderByCodes.Where(s => s.ReminderType == CommonProperty.ServiceReminderType.ServiceReminder1).FirstOrDefault().DataSourceMonth;
                        this.displayCustomDate = "block";
                    }
                    else
                    {
                        this.displayCustomDate = "none";
                    }

                    // Lower-casing makes "DFleet" and "dfleet" take the same branch. This mirrors
                    // the check in SelectServiceCode.
                    if (this.SCode.ToLowerInvariant() == "dfleet")
                    {
                        this.FirstReminderEmployee = false;
                        this.SecondReminderEmployee = false;
                        this.ThirdReminderEmployee = false;
                    }
                    else
                    {
                        this.FirstReminderEmployee = true;
                        this.SecondReminderEmployee = true;
                        this.ThirdReminderEmployee = true;
                    }
                }
                else
                {
                    #region -- serviceRemindersLists --
                    // Create mode: these are the reminders the company already has, used only to
                    // hide their codes from the catalogue.
                    PaginatedResult<ServiceRemindersList> result1 = await CompanyReminderSettingService.GetCompanyServiceReminder<ServiceRemindersList>(this.baseModel, this.CompanyId);
                    this.serviceRemindersLists = result1.Data;

                    #endregion

                    #region -- Remvoe exiting service

                    if (this.serviceRemindersLists is not null)
                    {
                        // The list can hold several rows per service code, so one row is kept per
                        // code before the removal loop. For example, rows A, A, A, B become A, B,
                        // and a catalogue of A, B, C is reduced to C.
                        this.serviceRemindersLists = this.serviceRemindersLists.DistinctBy(s => s.ServiceCode).ToList();
                        foreach (var item in this.serviceRemindersLists)
                        {
                            this.serviceReminderCodes.RemoveAll(s => s.ServiceCode == item.ServiceCode);
                        }
                    }
                    #endregion 
                }
            }
            catch (Exception exception)
            {
                #region -- Exception log --

                if (this.Logger is not null)
                {
                    // The log entry includes all three lists, so it shows how far loading got
                    // before the failure.
                    this.Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(value: new { CompanyId = CompanyId, serviceReminderCodes = this.serviceReminderCodes, getServiceReminderByCodes = this.getServiceReminderByCodes, serviceRemindersLists = this.serviceRemindersLists }));
                }

                #endregion

                #region -- Notification Events --

                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());

                #endregion
            }
            finally
            {
                // Runs on success and on error, so the loading state cannot stay on after an
                // exception.
                this.PageProcessing = false;
            }
        }

        #endregion

        #region -- SelectServiceCode --

        /// <summary>
        /// Contains no await, so it completes synchronously. A null code leaves the form unchanged,
        /// and a code missing from the catalogue throws on FirstOrDefault and ends in the catch
        /// block.
        /// </summary>
        protected async Task SelectServiceCode(string ServiceCode)
        {
            try
            {
                if (ServiceCode is not null)
                {
                    this.serviceCode = ServiceCode;
                    this.typeOfDataSource = this.serviceReminderCodes.Where(s => s.ServiceCode == ServiceCode).FirstOrDefault().DataSource;
                    this.description = this.serviceReminderCodes.Where(s => s.ServiceCode == ServiceCode).FirstOrDefault().Description;

                    // Only toggles the picker's visibility. SelectedDate and SelectedMonth keep
                    // whatever values they already had.
                    if (ServiceCode == "SummerTyre" || ServiceCode == "WinterTyre")
                    {
                        this.displayCustomDate = "block";
                    }
                    else
                    {
                        this.displayCustomDate = "none";
                    }

                    if (ServiceCode.ToLowerInvariant() == "dfleet")
                    {
                        this.FirstReminderEmployee = false;
                        this.SecondReminderEmployee = false;
                        this.ThirdReminderEmployee = false;
                    }
                    else
                    {
                        this.FirstReminderEmployee = true;
                        this.SecondReminderEmployee = true;
                        this.ThirdReminderEmployee = true;
                    }
                }
            }
            catch (Exception exception)
            {
                #region -- Exception log --

                if (this.Logger is not null)
                {
                    this.Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(this.SelectServiceCode), JsonHelper.ToJson(value: new { ServiceCode = ServiceCode, CompanyId = CompanyId, serviceReminderCodes = this.serviceReminderCodes }));
                }

                #endregion

                #region -- Notification Events --

                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());

                #endregion
            }
        }

        #endregion

        #region -- UpdateReminderSettings --

        /// <summary>
        /// Checks the inputs, builds one entry per reminder stage from the shared form fields, and
        /// posts them in a single request. The reply decides which message is shown and whether the
        /// parent callback runs.
        /// </summary>
        protected async Task UpdateReminderSettings()
        {
            try
            {
                // Without a selected code nothing is posted, and a localized warning asks the user
                // to choose a reminder.
                if (string.IsNullOrEmpty(this.serviceCode))
                {
                    this.ValueStateManagement?.NotificationComponent.Show(this.DisplayHelper.DisplayMessageForWarning(this.Localizer[nameof(ResourceMainConfiguration.selectReminder)]));
                    return;
                }

                // The tyre codes need both a day and a month. Either one still null stops the save
                // with a warning.
                if (this.serviceCode == "SummerTyre" || this.serviceCode == "WinterTyre")
                {
                    if (this.SelectedDate is null || this.SelectedMonth is null)
                    {
                        this.ValueStateManagement?.NotificationComponent.Show(this.DisplayHelper.DisplayMessageForWarning(this.Localizer[nameof(ResourceMainConfiguration.selectDayAndMonth)]));
                        return;
                    }
                }
                // The three entries share company, code, day and month. They differ only in
                // ReminderType, the manager flag and the frequency of their stage.
                var reminders = new List<ReminderModel>
                {
                    new ReminderModel
                    {
                        CompanyId = this.CompanyId,
                        ServiceCode = this.serviceCode,
                        ReminderType = CommonProperty.ServiceReminderType.ServiceReminder1,
                        SendToManager = this.FirstReminderManager,
                        Frequency = this.FirstFrequency,
                        DataSourceDate = this.SelectedDate,
                        DataSourceMonth = this.SelectedMonth
                    },
                    new ReminderModel
                    {
                        CompanyId = this.CompanyId,
                        ServiceCode = this.serviceCode,
                        ReminderType = CommonProperty.ServiceReminderType.ServiceReminder2,
                        SendToManager = this.SecondReminderManager,
                        Frequency = this.SecondFrequency,
                        DataSourceDate = this.SelectedDate,
                        DataSourceMonth = this.SelectedMonth
                    },
                    new ReminderModel
                    {
                        CompanyId = this.CompanyId,
                        ServiceCode = this.serviceCode,
                        ReminderType = CommonProperty.ServiceReminderType.ServiceReminder3,
                        SendToManager = this.ThirdReminderManager,
                        Frequency = this.ThirdFrequency,
                        DataSourceDate = this.SelectedDate,
                        DataSourceMonth = this.SelectedMonth
                    }
                };

                this.sendReminderModel = new SendReminderModel
                {
                    ReminderSettings = reminders
                };

                // PageName and ActionName are set after construction, like on baseModel in Load.
                this.sendReminderModel.PageName = this.pageName;
                this.sendReminderModel.ActionName = "Post";

                var result = await this.CompanyReminderSettingService.PostReminderSettingsId<bool>(this.sendReminderModel);

                // The create and update branches differ only in the success message. In both, a
                // failure reply shows just its first message, and a failure with no messages shows
                // nothing.
                if (!string.IsNullOrEmpty(this.SCode))
                {
                    if (result.Succeeded)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForUpdate(result, this.pageName));
                        #region -- GetSettingList --
                        // A successful save hands control back to the parent through
                        // GetSettingList. On failure the form stays open.
                        await this.CancleReminder();
                        #endregion
                    }
                    else if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
                else
                {
                    if (result.Succeeded)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForCreate(result, this.pageName));

                        #region -- GetSettingList --
                        await this.CancleReminder();
                        #endregion
                    }
                    else if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                #region -- Exception log --

                if (this.Logger is not null)
                {
                    this.Logger.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(this.UpdateReminderSettings), JsonHelper.ToJson(value: new { serviceCode = this.serviceCode, CompanyId = CompanyId, sendReminderModel = this.sendReminderModel }));
                }

                #endregion

                #region -- Notification Events --

                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());

                #endregion
            }
        }

        #endregion

        #region -- CancleReminder --

        /// <summary>
        /// Only raises the parent's GetSettingList callback. It is called after a successful save
        /// and can also be bound to a cancel action.
        /// </summary>
        protected async Task CancleReminder()
        {
            await this.GetSettingList.InvokeAsync();
        }

        #endregion
    }
}
