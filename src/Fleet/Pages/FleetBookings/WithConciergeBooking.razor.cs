/*
 * Loads the full record for a chosen booking authorized user and makes it the page's current
 * bookingAuthorizedUserModel. The record comes from the employee, manager or
 * booking-authorized-user service, depending on the chosen user type. It shares page state such as
 * baseModel, GetBookingByIdResponse, LoaderFifth and DisplayAllUser with the rest of the partial
 * class. Any failure is logged and shown as a notification instead of being thrown.
 */
using System;
using System.Threading.Tasks;
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {

        protected async Task UpdateAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                // Turns the loader on; the finally block always turns it off again, even after an
                // exception.
                LoaderFifth = true;
                baseModel.PageName = pageName;
                // Tags the service calls and logs with this action name.
                baseModel.ActionName = "UpdateAuthorizedUser";


                // A null argument fails both type checks and reaches the else branch, where
                // reading its Id throws; the catch block then logs and notifies.
                if (_bookingAuthorizedUserModel?.UserType == "EMPLOYEE")
                {
                    // Employees are looked up by the loaded booking's AspnetUserId, not by any id
                    // on the argument.
                    var response = await EmployeeService.ById<BookingAuthorizedUserModel>(baseModel, GetBookingByIdResponse.AspnetUserId);
                    if (response.Data != null && response.Succeeded)
                    {
                        bookingAuthorizedUserModel = response.Data;
                        // The fetched record replaces the current model, but the identity and the
                        // PickUp/Delivery choices from the argument are copied back over it. If
                        // the call fails, the previous model stays in place.
                        bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                        bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                        bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                        bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                        bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                    }
                }
                else if (_bookingAuthorizedUserModel?.UserType == "MANAGER")
                {
                    // Managers are looked up by the booking's ManagerAspnetUserId.
                    var response = await ManagerService.GetById<BookingAuthorizedUserModel>(baseModel, GetBookingByIdResponse.ManagerAspnetUserId);

                    if (response.Data != null && response.Succeeded)
                    {
                        bookingAuthorizedUserModel = response.Data;
                        bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                        bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                        bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                        bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                        bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                    }

                }
                else
                {
                    // Any other user type is fetched by the argument's own Id.
                    var response = await BookingAuthorizedUserService.GetById<BookingAuthorizedUserModel>(baseModel, _bookingAuthorizedUserModel.Id);
                    if (response.Data != null && response.Succeeded)
                    {
                        bookingAuthorizedUserModel = response.Data;
                        bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                        bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                        bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                        bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                        bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                    }
                }
                // Trims the mobile number and drops its first two characters, e.g. " ab1234 "
                // becomes "ab1234" and then "1234". A trimmed value shorter than two characters
                // throws, and the catch block handles it.
                bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel?.Mobile?.Trim()?.Substring(2);
                // Hides the full user list, but only when no exception occurred.
                DisplayAllUser = false;
            }
            catch (Exception ex)
            {
                // Logs the incoming model as JSON so the failing input can be seen.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateAuthorizedUser", JsonHelper.ToJson(new { _bookingAuthorizedUserModel = _bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderFifth = false;
            }
        }
    }
}
