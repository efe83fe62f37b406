/*
 * Backs a profile page. On first load it reads the signed-in user's id from browser session
 * storage, then fetches that user's fleet manager record through the manager service and exposes
 * it, with a processing flag, to the page markup. Errors in either step are logged with the id and
 * shown through the notification component instead of being thrown.
 */
using Application.Models;

using Blazored.SessionStorage;

using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;

using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;

using Telerik.Blazor.Components;

namespace Fleet.Pages.Account
{
    public class ProfileBase : ComponentBase
    {
        [Inject]
        public ILogger<PersonalProfile> Logger { get; set; }
        [Inject]
        private IManagerService ManagerService { get; set; }
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        [Inject]
        IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        /// <summary>
        /// Created at the start of OnInitializedAsync; both catch blocks use it to build the error
        /// text.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }

        #region Variables

        public FleetManagerModel FleetManager { get; set; } = new FleetManagerModel();
        public TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        private readonly string pageName = nameof(PersonalProfile);
        public string AspNetUserId = string.Empty;
        /// <summary>
        /// Starts true so the page shows as busy before Load runs. Load sets it true again and
        /// clears it in finally, whether or not the fetch succeeds.
        /// </summary>
        protected bool PageProcessing = true;
        #endregion

        #region Methods

        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), new
                {
                    AspNetUserId
                }.ToJson());
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task Load()
        {
            try
            {
                this.PageProcessing = true;
                // Set on the request model, which is passed to the service call below, so that
                // call carries the page and action names.
                this.FleetManager.PageName = this.pageName;
                this.FleetManager.ActionName = nameof(this.Load);
                // Skips the fetch when no id is stored (null or empty) or the id is "0".
                // FleetManager then stays the blank model created with the property.
                if (!string.IsNullOrEmpty(AspNetUserId) && AspNetUserId != "0")
                {
                    var response = await this.ManagerService.ById<FleetManagerModel>(this.FleetManager, AspNetUserId);
                    // Replaces the whole model with the returned data, so the page and action
                    // names set above remain only if the service returns them.
                    this.FleetManager = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(this.Load), new
                {
                    AspNetUserId,
                    this.FleetManager
                }.ToJson());
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                this.PageProcessing = false;
            }
        }

        #endregion
    }
}
