/*
 * Shows the details of one archive entry. On initialization it fetches the record for ArchiveId
 * through the reminder-and-alert log service and exposes it as archiveModel, with Loader set to
 * true while the fetch runs. Failures are logged with the id and the current model, then reported
 * through NotificationComponent instead of being thrown. CloseDetails hands control back to the
 * parent through the Close callback.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using Telerik.Blazor.Components;

namespace Fleet.Pages.Configuration
{
    public class ArchiveDetailsBase : ComponentBase
    {
        [Parameter]
        public int ArchiveId { get; set; }

        [Parameter]
        public EventCallback Close { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IReminderAndAlertLogService ReminderAndAlertLogService { get; set; }

        [Inject]
        public ILogger<ArchiveDetails> Logger { get; set; }

        private DisplayHelper DisplayHelper { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();

        private readonly string pageName = "ArchiveDetails";

        protected ArchiveModel archiveModel { get; set; } = new ArchiveModel();

        private BaseModel baseModel = new BaseModel();

        protected bool Loader = true;

        /// <summary>
        /// Resets the model before loading, so markup bound to archiveModel sees an empty object
        /// rather than null until the fetch returns.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            archiveModel = new ArchiveModel();
            await Load();
        }

        protected async Task Load()
        {
            try
            {
                Loader = true;
                // Built from the injected localizer. The catch blocks of both Load and
                // CloseDetails format their messages with this instance, so CloseDetails relies on
                // Load having run first.
                DisplayHelper = new DisplayHelper(LocalizerComman);

                baseModel.PageName = this.pageName ;
                baseModel.ActionName = "Load";
                IResult<ArchiveModel> ArchiveModel = await ReminderAndAlertLogService.GetByDetailId<ArchiveModel>(baseModel, ArchiveId);
                archiveModel = ArchiveModel.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { ArchiveId = ArchiveId, archiveModel = archiveModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure alike, so the loading indicator never stays on
                // after an exception.
                Loader = false;
            }
        }

        /// <summary>
        /// Any exception thrown by the parent's Close handler is logged and shown here rather than
        /// surfacing from the component.
        /// </summary>
        protected async Task CloseDetails()
        {
            try
            {
                await Close.InvokeAsync();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CloseDetails", JsonHelper.ToJson(new { ArchiveId = ArchiveId, archiveModel = archiveModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
    }
}
