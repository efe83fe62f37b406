/*
 * Sends each log call as a CreateLogModel through IServices. The formatted text is scanned for an
 * "ActionName:" field, which ends at the next comma, and a "ViewModel:" field, which takes the
 * rest of the text. The page name given at construction tags every entry. Scopes are not supported
 * and every level counts as enabled.
 */
using Application.Models;
using Infrastructure.Managers;
using GlobalValues;
using Fleet.Constants;
using Microsoft.Extensions.Logging;
using Infrastructure.Wrapper;
using System;

namespace Fleet.Logging
{
    public class ApplicationLogger : ILogger
    {
        #region Properties
        private readonly IServices ApiServices;
        private readonly string LoggerPageName;
        #endregion

        #region Constructors
        public ApplicationLogger(IServices apiServices, string name)
        {
            ApiServices = apiServices;
            LoggerPageName = name;
        }

        #endregion

        #region Methods

        public System.IDisposable BeginScope<TState>(TState state)
        {
            return null;
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            return true;
        }

        /// <summary>
        /// Because this is async void, callers cannot await the post or observe its result.
        /// </summary>
        public async void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            var logsText = formatter(state, exception);
            var actionName = string.Empty;
            string viewModel = string.Empty;
            // For example, "ActionName: Save, ViewModel: {Id=3}" gives actionName "Save" and
            // viewModel "{Id=3}".
            if (logsText.Contains("ActionName:"))
                actionName = logsText.Split("ActionName:")[1].Split(",")[0].Trim();
            if (logsText.Contains("ViewModel:"))
                viewModel = logsText.Split("ViewModel:")[1].Trim();
            var model = new CreateLogModel();
            // If there is no "ViewModel:" marker, the message is just "Message:".
            model.Message = "Message:" + viewModel;
            model.LogLevel = logLevel;
            model.ApplicationName = "Fleet";
            model.StackTrace = exception?.ToString();
            model.PageName = this.LoggerPageName;
            model.ActionName = actionName;
            IResult result = await ApiServices.Post<bool>(ApiConstants.Logs.Get, model);

        }

        #endregion
    }
}
