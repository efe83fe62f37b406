/*
 * Backs a Blazor view that shows one email log entry selected by the Id parameter. During
 * initialization it fetches the entry through the logs service and stores it in CompanyEmailLog
 * for the markup, with Loader raised around the fetch. Exceptions are logged with Id and the
 * current entry, then shown through the notification component. Close hands dismissal back to the
 * parent.
 */
using System;
using Application.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Net.Http;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Helper;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Editor;
using Telerik.SvgIcons;
using Telerik.FontIcons;
using static Telerik.FontIcons.FontIcon;
using System.Threading.Tasks;
using Infrastructure.Wrapper;
using Fleet.Constants;
using Fleet.Resources.Configuration;

namespace Fleet.Pages.Configuration
{
    public class CompanyEmailViewBase : ComponentBase
    {

        #region Inject
        [Inject]
        public ILogger<CompanyEmailViewBase> Logger { get; set; }

        [Inject]
        private Services.Interface.ILogsService LogsService { get; set; } 

        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        [Parameter]
        public long Id { get; set; }

        [Parameter]
        public EventCallback Close { get; set; }

        #endregion

        #region Properties
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        protected bool Loader = true;
        public EmailLogByIdResponseModel CompanyEmailLog { get; set; } = new EmailLogByIdResponseModel();

        #endregion

        #region Readonly Field
        /// <summary>
        /// Copied into baseModel.PageName on every Load so the service request carries the view's
        /// name.
        /// </summary>
        private readonly string PageName = nameof(CompanyEmailView);

        /// <summary>
        /// One instance reused across calls; Load overwrites PageName and ActionName before each
        /// request.
        /// </summary>
        BaseModel baseModel = new BaseModel();

        #endregion

        #region Page Load
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { Id, CompanyEmailLog }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }
        #endregion
        #region Method

        public async Task Load()
        {
            try
            {
                Loader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = "Load";
                // Id is narrowed from long to int; in the default unchecked context a value
                // outside int range wraps instead of throwing.
                IResult<EmailLogByIdResponseModel> Log = await LogsService.Emaillog<EmailLogByIdResponseModel>(baseModel, (int)Id);
                // On a null result the previous CompanyEmailLog stays, initially an empty model,
                // so the markup still has an object to bind; a result whose Data is null replaces
                // it with null.
                if (Log != null)
                {
                    CompanyEmailLog = Log.Data;
                }
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { Id, CompanyEmailLog }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        public async Task CloseDetails()
        {
            // An unbound EventCallback completes without doing anything, so this is harmless when
            // no parent handler is set.
            await Close.InvokeAsync();
        }

        #endregion

    }
}
