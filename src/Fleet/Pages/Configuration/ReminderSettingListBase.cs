/*
 * Backs a Blazor page that lists a company's service reminder settings and switches between a grid
 * and an edit form. On initialization it takes the company id from the parameter, or from session
 * storage when that is not positive, then loads reminders through the reminder service. The load
 * keeps one entry per service code and fills in month names. UpdateReminder and AddReminder hide
 * the grid and show the form, while GetSettingList does the reverse and reloads. Deletion takes
 * two steps: Delete stores the item and opens a confirm dialog, and the dialog's answer reaches
 * DeletUserResponse, which calls the service and reloads on success.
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
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration
{
    public class ReminderSettingListBase : ComponentBase
    {
        /// <summary>
        /// Sent as PageName on the load model and on the item being deleted, so service calls carry
        /// the page they came from.
        /// </summary>
        private readonly string pageName = nameof(ReminderSettingList);

        #region Parameter
        [Parameter]
        public int CompanyId { get; set; }
        [Parameter]
        public bool IsFromCarPolicy { get; set; }

        [Inject] private ISessionStorageService SessionStorage { get; set; }
        #endregion

        #region Inject
        [Inject] public ILogger<ReminderSettingList> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceMainConfiguration> Localizer { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private ICompanyReminderSettingService CompanyReminderSettingService { get; set; }
        /// <summary>
        /// Set to 1 whenever the form is opened and back to 0 when returning to the grid.
        /// </summary>
        protected int tab;
        #endregion
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        /// <summary>
        /// Reassigned on each Delete call so the confirm dialog's yes/no answer is routed to
        /// DeletUserResponse.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }

        public bool IsDeleteConfirmDialogVisible { get; set; }
        /// <summary>
        /// Holds the row awaiting confirmation between Delete and DeletUserResponse.
        /// </summary>
        ServiceRemindersList DeleteItem = new ServiceRemindersList();
        private DisplayHelper DisplayHelper { get; set; }
        #region List Object
        protected List<ServiceRemindersList> serviceRemindersLists = new List<ServiceRemindersList>();
        #endregion

        #region DropDown Object
        /// <summary>
        /// Load looks up names here with Single, so a stored month outside 1 to 12 throws and ends
        /// up in Load's catch block.
        /// </summary>
        protected Dictionary<int, string> DataSourceMonth = new Dictionary<int, string>()
        {
            { 1, "January" },
            { 2, "February" },
            { 3, "March" },
            { 4, "April" },
            { 5, "May" },
            { 6, "June" },
            { 7, "July" },
            { 8, "August" },
            { 9, "September" },
            { 10, "October" },
            { 11, "November" },
            { 12, "December" }
        };
        #endregion

        #region Public Property
        /// <summary>
        /// GridDisplay and FormDisplay are CSS display values that are always switched together, so
        /// only one of the grid and the form is visible.
        /// </summary>
        protected string GridDisplay = "block";
        protected string FormDisplay = "none";
        /// <summary>
        /// Service code passed to the form; UpdateReminder sets it and AddReminder clears it.
        /// </summary>
        protected string SCode = string.Empty;
        protected bool PageProcessing = true;
        #endregion

        #region Base Models
        /// <summary>
        /// A single instance is reused for every load, with its page and action names overwritten
        /// each time.
        /// </summary>
        BaseModel baseModel = new BaseModel();
        #endregion

        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(this.LocalizerComman);
                // A non-positive parameter counts as unset, so the id stored in the session is
                // used instead.
                if (CompanyId <= 0)
                {
                    CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                }
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                   $"OnInitializedAsync", JsonHelper.ToJson(new { CompanyId }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loading list of service reminders.
        /// </summary>
        /// <returns></returns>
        protected async Task Load()
        {
            try
            {
                // fetchingg all data
                PageProcessing = true;
                baseModel.PageName = this.pageName;
                baseModel.ActionName = "Load";
                PaginatedResult<ServiceRemindersList> data = await CompanyReminderSettingService.GetCompanyServiceReminder<ServiceRemindersList>(baseModel, CompanyId);
                // If the result holds no data, the list stays null and the sorting and month
                // filling below are skipped.
                serviceRemindersLists = data.Data;
                if (serviceRemindersLists != null)
                {
                    // Sorting by ModifiedDate descending before DistinctBy keeps the newest row
                    // per ServiceCode; for example, rows for one code modified on day 1 and day 5
                    // leave only the day 5 row.
                    serviceRemindersLists = (from d in serviceRemindersLists
                                             orderby d.ModifiedDate descending
                                             select d).ToList().DistinctBy(s => s.ServiceCode).ToList();
                    foreach (var item in serviceRemindersLists)
                    {
                        if (item.DataSourceMonth.HasValue)
                        {
                            var monthName = DataSourceMonth.Single(x => x.Key == item?.DataSourceMonth).Value;
                            item.DataSourceMonthName = monthName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                  $"Load", JsonHelper.ToJson(new { CompanyId, serviceRemindersLists }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs even when the fetch throws, so the processing flag never stays set.
                PageProcessing = false;
            }
        }

        public async Task UpdateReminder(string ServiceCode)
        {
            try
            {
                GridDisplay = "none"; FormDisplay = "block";
                SCode = ServiceCode;
                tab = 1;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                   $"UpdateReminder", JsonHelper.ToJson(new { CompanyId, ServiceCode }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public  async Task Delete(ServiceRemindersList model) 
        {
            try
            {
                DeleteItem = model;
                IsDeleteConfirmDialogVisible = true;
                // The callback is created with this component as receiver, so the component
                // re-renders after the response handler runs.
                this.UserResponse = EventCallback.Factory.Create<bool>(this, this.DeletUserResponse);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                 $"Delete", JsonHelper.ToJson(new { CompanyId, model }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        public async Task DeletUserResponse(bool isConfirmed) //dialog yes-no btn
        {
            try
            {
                if (isConfirmed)
                {
                    DeleteItem.PageName = this.pageName;
                    DeleteItem.ActionName = "Delete";
                    var response = await CompanyReminderSettingService.DeleteCompanyServiceReminder<string>(DeleteItem, Convert.ToString(CompanyId), DeleteItem.ServiceCode);
                    // On success the grid is reloaded so the deleted row disappears; on failure
                    // only the first returned message is shown, and a failure with no messages
                    // shows nothing.
                    if (response.Succeeded)
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForDelete(response, "Reminder"));
                        await Load();
                    }
                    else if (response != null && !response.Succeeded && response.Messages.Count > 0)
                    {
                        NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                   $"DeletUserResponse", JsonHelper.ToJson(new { CompanyId, DeleteItem }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                // The dialog closes whether the answer was yes or no and whether the delete
                // succeeded or threw.
                IsDeleteConfirmDialogVisible = false;
            }
        }
        /// <summary>
        /// Returns from the form to the grid and reloads, so changes made in the form appear in the
        /// list.
        /// </summary>
        public async Task GetSettingList()
        {
            GridDisplay = "block";
            FormDisplay = "none";
            await Load();
            SCode = string.Empty;
            tab = 0;
        }
        /// <summary>
        /// Opens the same form as UpdateReminder, but with no service code selected.
        /// </summary>
        public void AddReminder()
        {
            tab = 1;
            SCode = string.Empty;
            GridDisplay = "none"; FormDisplay = "block";
        }
    }
}
