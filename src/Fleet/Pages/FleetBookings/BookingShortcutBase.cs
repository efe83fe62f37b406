/*
 * Backs a booking shortcut page: the user enters a booking number, the booking is looked up, its
 * tracker timeline is loaded, and the collection and delivery force-complete actions are switched
 * on or off from the booking status. SearchBooking remembers the trimmed number only after a
 * successful lookup. DriverCollection and DriverDelivery post a completion for that remembered
 * number, search again on success, and then recompute the step flags through
 * ManageForceCompleteSteps. Loader is raised around each service call and cleared in finally
 * blocks. Failures are logged with a JSON payload and reported through the shared notification
 * component, using the DisplayHelper built in OnInitializedAsync.
 */
using Application.Models;
using AntDesign;
using Azure;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.Shared;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Protected members are exposed for a deriving component to bind to; the private injected
    /// services are used only inside this class.
    /// </summary>
    public class BookingShortcutBase : ComponentBase
    {
        [Inject] IBookingService BookingService { get; set; } = default!;
        [Inject] public ILogger<ResourceMainBookings> Logger { get; set; } = default!;
        [Inject] IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        [Inject] ISessionStorageService SessionStorage { get; set; } = default!;
        [Inject] GlobalValueState ValueStateManagement { get; set; } = default!;
        [Inject] IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; } = default!;


        /// <summary>
        /// The two Enable flags say which force-complete action may run now, and the two Completed
        /// flags say which steps are already done; all four are written only by
        /// ManageForceCompleteSteps.
        /// </summary>
        protected bool IsCollectionEnable { get; set; }
        protected bool IsDeliveryEnable { get; set; }
        protected bool IsCollectionCompleted { get; set; }
        protected bool IsDeliveryCompleted { get; set; }

        protected List<BookingStatusModel> BookingStatusModels { get; set; } = new List<BookingStatusModel>();
        protected ForceCompleteModel ForceComplete { get; set; } = new ForceCompleteModel();
        protected BookingByNumberResponseModel BookingSearchResponse { get; set; } = new BookingByNumberResponseModel();
        protected string BookingNumber { get; set; } = string.Empty;
        /// <summary>
        /// Holds the last number that returned a booking, so the completion actions target that
        /// booking even if the input box was edited after the search.
        /// </summary>
        private string searchedBookingNumber = string.Empty;
        protected bool Loader;
        private DisplayHelper DisplayHelper { get; set; }
        protected string PageName = "BookingShortcut";
        protected string AspNetUserId = string.Empty;
        /// <summary>
        /// Shared request metadata for tracker and search calls; each call overwrites PageName and
        /// ActionName before using it.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // The user id read here is used only in log payloads in this class, including the
                // one GetBookingTracker receives as a parameter.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
            }
            #region Catch
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new
                {
                    AspNetUser = this.AspNetUserId
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #endregion
        }
        #region Methods
        /// <summary>
        ///  Method to fetch a Booking Tracker 
        /// </summary>
        /// <param name="BookingId"></param>
        /// <param name="AspNetUserId"></param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task GetBookingTracker(string BookingId, string AspNetUserId)
        {
            try
            {
                Loader = true;
                baseModel.ActionName = "ActionName";
                baseModel.PageName = PageName;
                // The id string is parsed to int, so "1234" becomes 1234; a non-numeric value
                // throws FormatException, which the catch below logs and reports.
                var result = await BookingCallFlowTimelineMasterService.GetBookingTracker<BookingStatusModel>(baseModel, Convert.ToInt32(BookingId));
                // Data replaces the list without checking Succeeded, so a failed call can leave
                // whatever Data the service returned.
                BookingStatusModels = result.Data;
            }
            #region Catch
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetBookingTracker",
                JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    BookingId,
                    BookingStatusModels
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #endregion
            #region Final
            finally
            {
                Loader = false;
            }
            #endregion
        }
        /// <summary>
        /// Asynchronously searches for a booking based on the provided booking number.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task SearchBooking()
        {
            try
            {
                // Trimming first means whitespace-only input such as "   " gets the warning and
                // never reaches the service.
                if (string.IsNullOrEmpty(BookingNumber.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enterBookingNumbertocontinue"]));
                    return;
                }
                Loader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = nameof(SearchBooking);
                var result = await BookingService.GetByBookingNumber<BookingByNumberResponseModel>(baseModel, BookingNumber.Trim());
                // A booking counts as found only when the call succeeded and Data is not null; any
                // other outcome takes the not-found path.
                if (result.Succeeded && result.Data != null)
                {
                    BookingSearchResponse = result.Data;
                    // Stores the trimmed form, so " B123 " is remembered as "B123" for later
                    // completion calls.
                    searchedBookingNumber = BookingNumber.Trim();
                    // The tracker is loaded before the step flags are computed, and both read the
                    // same BookingSearchResponse.
                    await GetBookingTracker(BookingSearchResponse.Id.ToString(), this.AspNetUserId);

                    ManageForceCompleteSteps(BookingSearchResponse);
                }
                else
                {
                    // Forces the result to a failed state so the message helper also treats a
                    // successful call with null Data as a failure.
                    result.Succeeded = false;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForBookingSearch<BookingByNumberResponseModel>(result, LocalizerComman["bookingNotFound"]));
                }
            }
            #region Catch
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                       "SearchBooking",
                       JsonHelper.ToJson(new
                       {
                           AspNetUserId = this.AspNetUserId,
                           BookingNumber,
                           BookingSearchResponse
                       }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #endregion
            #region Final
            finally
            {
                Loader = false;
            }
            #endregion
        }


        /// <summary>
        /// Handles the collection process for booking shortcuts based on the provided boolean value.
        /// </summary>
        /// <param name="value">If <c>true</c>, the collection process will be completed; otherwise, it will be skipped.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task DriverCollection(bool value)
        {
            // A false value returns at once, without raising Loader or calling the service.
            if (value)
            {
                try
                {
                    Loader = true;
                    // Resets the input to the last successfully searched number, discarding any
                    // later edit, so the follow-up SearchBooking looks up the same booking.
                    BookingNumber = searchedBookingNumber;
                    ForceComplete.BookingNo = BookingNumber;
                    ForceComplete.PageName = PageName;
                    ForceComplete.ActionName = "Post";
                    // ForceComplete is reused across calls; only BookingNo, PageName and
                    // ActionName are set here before posting.
                    var result = await BookingService.CompleteCollection<bool>(ForceComplete);
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["Collectiondriver"]));
                    // On success the booking is searched again, which refreshes
                    // BookingSearchResponse, the tracker and the flags with the new status.
                    if (result.Succeeded)
                        await SearchBooking();
                    // Runs on failure as well, so the flags are rebuilt from the booking already
                    // held; on success this repeats the call SearchBooking made.
                    ManageForceCompleteSteps(BookingSearchResponse);
                }
                #region Catch
                catch (Exception ex)
                {
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                           "DriverCollection",
                           JsonHelper.ToJson(new
                           {
                               AspNetUserId = this.AspNetUserId,
                               BookingNumber,
                               ForceComplete,
                               BookingSearchResponse
                           }));
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                }
                #endregion
                #region Final
                finally
                {
                    Loader = false;
                }
                #endregion
            }
        }
        /// <summary>
        /// Handles the drop-off process for booking shortcuts based on the provided boolean value.
        /// </summary>
        /// <param name="value">If <c>true</c>, the drop-off process will be completed; otherwise, it will be skipped.</param>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task DriverDelivery(bool value)
        {
            try
            {
                // Unlike DriverCollection, the value check sits inside the try, so a false value
                // still passes through the finally block and clears Loader.
                if (value)
                {
                    Loader = true;
                    BookingNumber = searchedBookingNumber;
                    ForceComplete.BookingNo = BookingNumber;
                    ForceComplete.PageName = PageName;
                    ForceComplete.ActionName = "Post";
                    var result = await BookingService.CompleteDelivery<bool>(ForceComplete);
                    // The message text depends on the posted result, whether or not it succeeded.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["deliveryDriver"]));
                    if (result.Succeeded)
                        await SearchBooking();
                    // Flags are recomputed from the current response whether or not the delivery
                    // post succeeded.
                    ManageForceCompleteSteps(BookingSearchResponse);
                }
            }
            #region Catch
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                       "DriverDelivery",
                       JsonHelper.ToJson(new
                       {
                           AspNetUserId = this.AspNetUserId,
                           BookingNumber,
                           ForceComplete,
                           BookingSearchResponse
                       }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            #endregion
            #region Final
            finally
            {
                Loader = false;
            }
            #endregion
        }
        #endregion
        #region HelperMethod
        /// <summary>
        /// Manages the state of collection and drop-off steps based on the provided booking response.
        /// </summary>
        /// <param name="SearchBookingResponse">The response containing booking search result.</param>
        protected void ManageForceCompleteSteps(BookingByNumberResponseModel SearchBookingResponse)
        {
            // Both Completed flags are cleared first, so any branch that does not set them leaves
            // them false.
            IsCollectionCompleted = false;
            IsDeliveryCompleted = false;
            // A confirmed booking can only have its collection forced; delivery stays disabled and
            // neither step shows as done.
            if (SearchBookingResponse.StatusCode == CommonProperty.BookingStatus.BookingConfirmed)
            {
                IsCollectionEnable = true;
                IsDeliveryEnable = false;
            }
            else if ((SearchBookingResponse.StatusCode == CommonProperty.BookingStatus.Additionalwork && !SearchBookingResponse.IsAdditionalWorkApprovalPending) || SearchBookingResponse.StatusCode == CommonProperty.BookingStatus.AtWorkshop)
            {
                IsCollectionEnable = false;
                IsDeliveryEnable = true;
                IsCollectionCompleted = true;
                IsDeliveryCompleted = false;
            }
            else if (SearchBookingResponse.StatusCode == CommonProperty.BookingStatus.BookingCompleted)
            {
                IsCollectionEnable = false;
                IsDeliveryEnable = false;
                IsCollectionCompleted = true;
                IsDeliveryCompleted = true;
            }
            else
            {
                IsCollectionEnable = false;
                IsDeliveryEnable = false;
                IsCollectionCompleted = false;
                IsDeliveryCompleted = false;
            }
            // Asks for a re-render, because this method runs after awaited service calls and
            // changes fields the page displays.
            StateHasChanged();
        }
        #endregion
    }
}
