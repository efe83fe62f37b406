/*
 * Fetches damage-portal data for the current user when the component first initializes, and keeps
 * it in a field the page can bind to. Initialization reads the user id from session storage, then
 * Load builds a request from that id and fixed page values. It sends the request through the
 * damage service and replaces the model with the returned data. Failures are logged and shown as a
 * notification instead of being thrown.
 */
using Fleet.Constants;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Blazored.SessionStorage;
using System.Linq;
using System.Threading.Tasks;
using Fleet.Helper;
using Application.Models;

namespace Fleet.Pages.Damage
{
    public class DamageServiceBase : ComponentBase
    {
        protected bool Loader;
        /// <summary>
        /// Holds the outgoing request and, after a response with data, the result. It starts
        /// non-null, so it is usable before Load runs.
        /// </summary>
        protected GetDamagePortalModel getDamagePortalModel = new GetDamagePortalModel();
        [Inject] public IDamageServices damageServices { get; set; }
        [Inject] public ILogger<DamageServiceBase> Logger { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }

        private string PageName = "DamageService";
        private string AspNetUserId = string.Empty;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The finally block resets this flag, so it clears even when the storage read
                // throws.
                Loader = true;
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Must run after the id is read, because Load copies AspNetUserId into the
                // request.
                await Load();
            }
            catch (System.Exception ex)
            {
                // Load catches its own exceptions, so errors here come chiefly from reading
                // session storage.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        protected async Task Load()
        {
            try
            {
                this.getDamagePortalModel.User = AspNetUserId;
                this.getDamagePortalModel.Page = "damage";
                this.getDamagePortalModel.PageName = PageName;
                this.getDamagePortalModel.ActionName = "Get";

                var getDamagePortalModelResponse = await this.damageServices.GetDamagePortalLink<GetDamagePortalModel>(this.getDamagePortalModel);

                // Data takes priority even if Succeeded is false. Only a failed response without
                // data shows its first message. A null response, or one with no messages, leaves
                // the model unchanged and shows nothing.
                if (getDamagePortalModelResponse != null && getDamagePortalModelResponse.Data != null)
                {
                    this.getDamagePortalModel = getDamagePortalModelResponse.Data;
                }
                else if (getDamagePortalModelResponse != null && !getDamagePortalModelResponse.Succeeded && getDamagePortalModelResponse.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(getDamagePortalModelResponse.Messages[0]));
                }
            }
            catch (System.Exception ex)
            {
                // Serializes the request model into the log so the failing input can be seen.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { getDamagePortalModel = this.getDamagePortalModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
    }
}
