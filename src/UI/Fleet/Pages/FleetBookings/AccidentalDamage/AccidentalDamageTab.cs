/*
 * Drives a Blazor page that shows one booking under three tabs (booking info, approval summary,
 * timeline) and lets the user cancel that booking. Initialization fills the status lists, stores
 * the company id in browser local storage, loads the booking details and the status tracker into
 * the shared view model, then picks the tab named by ActiveTab. Cancelling takes two steps:
 * CancelBooking opens a confirmation dialog and binds its answer to CancelBookingUserResponse,
 * which calls the booking service and reloads the page on success. The initialization, load and
 * cancel handlers catch exceptions, log them with the booking and company ids, and show a generic
 * exception notification.
 */
using Blazored.LocalStorage;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Models;
using Fleet.Resources.Common;
using Application.Models.ResponseModel;
using BaseModel = Application.Models.BaseModel;
using Fleet.Helper;
using Fleet.StateManagement;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Represents the underlying class for the Accidental Damage
    /// </summary>
    public partial class AccidentalDamageTabBase : ComponentBase
    {
        /// <summary>
        /// Tab selector read by SetActiveTab: 1 opens the approval summary, 2 the timeline, and
        /// null or any other value falls back to booking info.
        /// </summary>
        [Parameter]
        public int? ActiveTab { get; set; }
        [Parameter]
        public int CompanyId { get; set; }

        [Parameter]
        public int BookingId { get; set; }

         /// <summary>
         /// Both child references start as new instances, so they are not null unless reassigned,
         /// and the update handlers below call RefreshMe on whatever instance is held.
         /// </summary>
         public OtherAccidentPartyBase OtherAccidentPartyChildComponent { get; set; } = new OtherAccidentPartyBase();
         public AccidentReasonBase AccidentReasonChildComponent { get; set; } = new AccidentReasonBase();
        public AccidentalDamageTabView ViewModel = new AccidentalDamageTabView();

        /// <summary>
        /// Represents an instance of the Local Storage service which is designed to
        /// store data specific to the browser’s local storage.
        /// </summary>
        [Inject]
        private ILocalStorageService LocalStorage { get; set; }

        /// <summary>
        /// Represents a property for managing the state of global variables such as service
        /// codes etc at a global level, auth token etc across the application.
        /// </summary>
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        /// <summary>
        /// Represents the Logger instance.
        /// </summary>
        [Inject]
        public ILogger<AccidentalDamageTabBase> Logger { get; set; }

        /// <summary>
        /// Represents the Localizer instance.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon> Localizer { get; set; }

        /// <summary>
        /// Represents the Booking Call Flow Timeline Master Service instance.
        /// </summary>
        [Inject]
        private IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; }

        /// <summary>
        /// Represents the Booking Service instance.
        /// </summary>
        [Inject]
        private IBookingService BookingService { get; set; }

        /// <summary>
        /// Represents a Helper class for all UI component displays, including:
        ///     - Success messages
        ///     - Exception messages
        ///     - Validation messages
        /// </summary>
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }


        /// <summary>
        /// Represents the base request for the booking status tracker.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        /// <summary>
        /// Represents the Navigation Manager instance.
        /// </summary>
        [Inject]
        NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Request object reused by GetBookingDetails, which overwrites its BookingId, page and
        /// action name before each call.
        /// </summary>
        private BookingDetailsByHistory bookingDetailsByHistory = new BookingDetailsByHistory();

        protected async override Task OnInitializedAsync()
        {
            try
            {
                // The loader shows during loading; the finally block hides it even when a step
                // fails.
                ViewModel.Loader = true;
                bookingDetailsByHistory.BookingId = BookingId;
                // The status lists are replaced with new lists rather than appended to, so running
                // initialization again does not duplicate entries.
                ViewModel.CancelBookingStatus = new List<string>();
                ViewModel.CancelBookingStatus.Add("Awaiting approval");
                ViewModel.CancelBookingStatus.Add("Booking confirmed");
                
                ViewModel.BookingStatusTab = new List<string>();
                ViewModel.BookingStatusTab.Add("incart");
                ViewModel.BookingStatusTab.Add("bookingcancel");
                ViewModel.BookingStatusTab.Add("booking completed");
                ViewModel.BookingStatusTab.Add("booking rejected");
                // If storing the company id throws, Load and SetActiveTab are skipped and no tab
                // flag is set by this method.
                await LocalStorage.SetItemAsync("CompanyId", CompanyId);
                // Load catches its own exceptions, so SetActiveTab still runs after a failed load.
                await Load();
                SetActiveTab();
            }
            catch (Exception ex)
            {
                // Logs the action name with a JSON snapshot of the booking and company ids.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(OnInitializedAsync), Fleet.Helper.JsonHelper.ToJson(new
                    { BookingId = BookingId, CompanyId = CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Example: ActiveTab = 2 calls BookingTimeLine; ActiveTab = null or 5 calls BookingInfo.
        /// </summary>
        private void SetActiveTab()
        {
            if(ActiveTab == 1)
            {
                BookedServiceApprovalSummary();
            }
            else if(ActiveTab == 2)
            {
                BookingTimeLine();
            }
            else
            {
                BookingInfo();
            }
        }

        /// <summary>
        /// Represents the 'Booking Info Tab click' event.
        /// </summary>
        public void BookingInfo()
        {
            // Each tab method sets exactly one visibility flag to true and one CSS class to
            // "active", clearing the other two, so only one tab is shown and highlighted.
            ViewModel.IsBookingInfo = true;
            ViewModel.IsBookedServiceApprovalSummary = false;
            ViewModel.IsBookingTimeLine = false;
            ViewModel.IsBookingInfoActive = "active";
            ViewModel.IsBookedServiceApprovalSummaryActive = "";
            ViewModel.IsBookingTimeLineActive = "";
        }

        /// <summary>
        /// Represents the 'Booked service approval summary' event.
        /// </summary>
        public void BookedServiceApprovalSummary()
        {
            ViewModel.IsBookingInfo = false;
            ViewModel.IsBookedServiceApprovalSummary = true;
            ViewModel.IsBookingTimeLine = false;
            ViewModel.IsBookingInfoActive = "";
            ViewModel.IsBookedServiceApprovalSummaryActive = "active";
            ViewModel.IsBookingTimeLineActive = "";
        }

        /// <summary>
        /// Represents the 'Booking timeline' event.
        /// </summary>
        public void BookingTimeLine()
        {
            ViewModel.IsBookingInfo = false;
            ViewModel.IsBookedServiceApprovalSummary = false;
            ViewModel.IsBookingTimeLine = true;
            ViewModel.IsBookingInfoActive = "";
            ViewModel.IsBookedServiceApprovalSummaryActive = "";
            ViewModel.IsBookingTimeLineActive = "active";
        }

        public async Task Load()
        {
            try
            {
                // A zero or negative BookingId skips all loading and leaves the view model at its
                // defaults.
                if (BookingId > 0)
                {
                    // Must run first because the sort below uses its AuthorizedUser list. It
                    // swallows its own errors, so Load continues even when the details failed to
                    // load.
                    await GetBookingDetails();

                    baseModel.PageName = ViewModel.PageName;
                    baseModel.ActionName = "Load";
                    // The tracker request carries the page name and the "Load" action name; the
                    // returned Data replaces BookingStatus.
                    var response = await BookingCallFlowTimelineMasterService.GetBookingCALLALIOTracker<BookingStatusModel>(baseModel, Convert.ToInt32(BookingId));
                    ViewModel.BookingStatus = response.Data;



                    // Sorting on bools in descending order puts true before false. Pickup users
                    // come first, then delivery users. Example: A (delivery only), B (pickup
                    // only), C (neither) becomes B, A, C. A null booking or list throws, and the
                    // exception is caught below.
                    ViewModel.GetBookingByIdResponse.AuthorizedUser = ViewModel.GetBookingByIdResponse.AuthorizedUser.OrderByDescending(b => b.PickUp == true)
                                                .ThenByDescending(b => b.Delivery == true)
                                                .ToList();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(Load), Fleet.Helper.JsonHelper.ToJson(new
                    { BookingId = BookingId, CompanyId = CompanyId, ViewModel.GetBookingByIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Has no await, so it completes synchronously once RefreshMe returns.
        /// </summary>
        protected async Task UpdateAccidentReasonDetails()
        {
            AccidentReasonChildComponent?.RefreshMe();
        }

        protected async Task UpdateOtherAccidentPartyDetails()
        {
            OtherAccidentPartyChildComponent?.RefreshMe();
        }

        /// <summary>
        /// Represents Get Booking details.
        /// </summary>
        /// <returns></returns>
        protected async Task GetBookingDetails()
        {
            try
            {
                bookingDetailsByHistory.ActionName = "Load";
                bookingDetailsByHistory.PageName = ViewModel.PageName;
                bookingDetailsByHistory.BookingId = BookingId;
                // The response Data replaces the view model's booking and may leave it null; the
                // check below tolerates that.
                var getBookingByIdResponse = await BookingService.GetBookingDetailsIncludingServiceHistoryflag<BookingModel>(bookingDetailsByHistory);
                ViewModel.GetBookingByIdResponse = getBookingByIdResponse.Data;
                CheckReplacementMobilityServiceSelected();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, 
                    nameof(GetBookingDetails), Fleet.Helper.JsonHelper.ToJson(new
                    { BookingId = BookingId, CompanyId = CompanyId, ViewModel.GetBookingByIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        private void CheckReplacementMobilityServiceSelected()
        {
            // Null when the booking or its price matrix is null, true when any matrix line is
            // "ReplacementMobility", otherwise false.
            ViewModel.IsReplacementMobilityServiceSelected = ViewModel.GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");
        }
        
        /// <summary>
        /// Represents the 'Cancel Booking' event.
        ///  Shows a confirmation dialog where the user can confirm or cancel.
        /// </summary>
        protected void CancelBooking()
        {
            try
            {
                ViewModel.Loader = true;
                // Only opens the dialog. The booking is cancelled later, in
                // CancelBookingUserResponse, when the dialog invokes the callback.
                ViewModel.IsBookingCancelConfirmDialogVisible = true;
                // Creating the callback with this as receiver makes the component re-render after
                // the handler completes.
                ViewModel.CancelBookingResponse = EventCallback.Factory.Create<bool>(this, CancelBookingUserResponse); // Method binding
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(CancelBooking), Fleet.Helper.JsonHelper.ToJson(new
                    { BookingId = BookingId, CompanyId = CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // The loader is set and cleared within this one synchronous call, so it is not
                // shown while the dialog waits.
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Handles the user's response to the cancel booking confirmation dialog.
        /// Cancels the booking when the user confirms.
        /// </summary>
        public async Task CancelBookingUserResponse(bool isConfirmed)
        {
            try
            {
                // A declined answer skips all work here.
                if (isConfirmed)
                {
                    ViewModel.IsBookingCancelConfirmDialogVisible = false;
                    ViewModel.Loader = true;
                    // The booking model itself is the cancel request, so it is tagged with the
                    // page name and the "Delete" action.
                    ViewModel.GetBookingByIdResponse.PageName = ViewModel.PageName;
                    ViewModel.GetBookingByIdResponse.ActionName = "Delete";
                    var response = await BookingService.CancleBooking<int>(ViewModel.GetBookingByIdResponse);
                    if (response.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(Localizer["Bookinghasbeensuccessfullycancelled"]));
                        StateHasChanged();
                        // forceLoad true makes a full reload of this page's route, so
                        // initialization runs again and shows the cancelled booking's fresh state.
                        NavigationManager?.NavigateTo($"/accidental-damage-tab/{BookingId}/{CompanyId}",true);
                    }
                    else if (response is { Succeeded: false } && response.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(CancelBookingUserResponse), Fleet.Helper.JsonHelper.ToJson(new
                    { BookingId = BookingId, CompanyId = CompanyId, ViewModel.GetBookingByIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
    }
}
