/*
 * Builds Telerik NotificationModel values for showing messages. There are plain-text overloads for
 * info, warning and validation, and two exception overloads. The create, update and delete
 * variants take an IResult<T> together with a feature name.
 */
using Infrastructure.Wrapper;
using Telerik.Blazor.Components;

namespace Fleet.Helper
{
    public interface IDisplayHelper
    {
        NotificationModel DisplayMessageForExeception();
        NotificationModel DisplayMessageForExeception(Exception exception);
        NotificationModel DisplayMessageForInfo(string message);
        NotificationModel DisplayMessageForWarning(string message);
        NotificationModel DisplayMessageForValidation(string message);
        NotificationModel DisplayMessageForUpdate<T>(IResult<T> result, string featureName);
        NotificationModel DisplayMessageForCreate<T>(IResult<T> result, string featureName);
        NotificationModel DisplayMessageForDelete<T>(IResult<T> result, string featureName);
        /// <summary>
        /// Takes a bare bool instead of an IResult, for outcomes given only as a success flag.
        /// </summary>
        NotificationModel DisplayMessage(bool result, string featureName);
    }
}
