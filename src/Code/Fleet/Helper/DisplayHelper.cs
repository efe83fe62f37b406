/*
 * Builds Telerik NotificationModel values, each with a text, a theme colour name and the same
 * close delay. Result-based methods show "<featureName> <localized success text>" in success
 * colour when the call succeeded; otherwise they show the result's first message, or the localized
 * generic failure text, as an error. Bool-based methods fall back to the generic failure text
 * alone.
 */
using Fleet.Resources.Common;
using Infrastructure.Wrapper;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;

namespace Fleet.Helper
{
    public class DisplayHelper : IDisplayHelper
    {
        /// <summary>
        /// Close delay given to every notification; it has the same value as
        /// ApplicationConstants.TwoThousandFiveHundred but is set separately.
        /// </summary>
        private const int CloseAfter = 2500;
        private readonly IStringLocalizer<ResourceCommon> _localizer;

        public DisplayHelper(IStringLocalizer<ResourceCommon> localizer)
        {
            _localizer = localizer;
        }

        public NotificationModel DisplayMessageForExeception() => Notify(_localizer["somethingwentwrong"], "error");
        /// <summary>
        /// The exception is not used; the same generic text is shown whatever it holds.
        /// </summary>
        public NotificationModel DisplayMessageForExeception(Exception exception) => DisplayMessageForExeception();
        public NotificationModel DisplayMessageForInfo(string message) => Notify(message, "info");
        public NotificationModel DisplayMessageForWarning(string message) => Notify(message, "warning");
        /// <summary>
        /// Validation messages use the error colour, so they look the same as failures.
        /// </summary>
        public NotificationModel DisplayMessageForValidation(string message) => Notify(message, "error");
        public NotificationModel DisplayMessageForUpdate<T>(IResult<T> result, string featureName) => ForResult(result, featureName, "updatedsuccessfully");
        public NotificationModel DisplayMessageForCreate<T>(IResult<T> result, string featureName) => ForResult(result, featureName, "createdsuccessfully");
        public NotificationModel DisplayMessageForDelete<T>(IResult<T> result, string featureName) => ForResult(result, featureName, "deletedsuccessfully");

        public NotificationModel DisplayMessageForUpdate(bool result, string featureName) => ForOutcome(result, featureName, "updatedsuccessfully");
        public NotificationModel DisplayMessage(bool result, string featureName) => ForOutcome(result, featureName, "savedsuccessfully");

        /// <summary>
        /// Always warning colour, even on success: shows the result's first message, else the
        /// notFound text the caller passes.
        /// </summary>
        public NotificationModel DisplayMessageForBookingSearch<T>(IResult<T> result, string notFound)
            => Notify(result.Messages.FirstOrDefault() ?? notFound, "warning");

        /// <summary>
        /// E.g. featureName "Vehicle" with a succeeded result gives "Vehicle " followed by the
        /// localized successKey text.
        /// </summary>
        private NotificationModel ForResult<T>(IResult<T> result, string featureName, string successKey)
            => result.Succeeded
                ? Notify($"{featureName} {_localizer[successKey]}", "success")
                : Notify(result.Messages.FirstOrDefault() ?? _localizer["somethingwentwrong"], "error");

        private NotificationModel ForOutcome(bool result, string featureName, string successKey)
            => result ? Notify($"{featureName} {_localizer[successKey]}", "success") : DisplayMessageForExeception();

        private static NotificationModel Notify(string text, string themeColor)
            => new NotificationModel { Text = text, ThemeColor = themeColor, CloseAfter = CloseAfter };
    }
}
