/*
 * Backs a Blazor page that shows one booked order by its BookingId route parameter. On
 * initialization it takes the signed-in user's name-identifier claim, saves it to session storage
 * and then calls Load. Load fetches the booking and its call-flow timeline, picks the pickup and
 * drop-off authorized users, and clears the stored BookingId when it finishes. A visitor who is
 * not authenticated is sent to the root, and any failure is logged and shown as a notification.
 */
using Fleet.Constants;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Fleet.Services.Interface;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Application.Models;

namespace Fleet.Pages.FleetBookings
{
    public class OrderBookedWithoutConciergeBase : ComponentBase
    {
        #region "Property Section"

        #region "Public Property Section"
        public BookingModel BookingModel { get; set; } = new BookingModel();
        public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
        #endregion

        #region "Private Property Section"
        private readonly string pageName = "OrderBooked";
        private BaseModel baseModel = new BaseModel();
        #endregion

        #region "Protected Property Section"
        protected int serviceTotalCount = 0;
        protected string CompanyLogoUrl = string.Empty;
        /// <summary>
        /// Starts true and is set to false only in the finally block of Load, so an authenticated
        /// user without a matching claim never gets past the processing state.
        /// </summary>
        protected bool processingPage = true;
        /// <summary>
        /// Both default to empty instances so the page has a non-null user even when the booking
        /// has no matching authorized user.
        /// </summary>
        protected BookingAuthorizedUserModel pickupAuthorizedUser = new BookingAuthorizedUserModel();
        protected BookingAuthorizedUserModel dropoffAuthorizedUser = new BookingAuthorizedUserModel();
        #endregion

        #endregion

        #region "Property inject Section"

        #region "Public Property Section"
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private IBookingService BookingService { get; set; }

        [Inject]
        public Microsoft.Extensions.Logging.ILogger<OrderBookedWithoutConciergeBase> Logger { get; set; }

        [Inject]
        public Fleet.StateManagement.GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        private IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; }
        #endregion

        #region "Cascading Property Section"
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationState { get; set; }
        #endregion

        #region "Private Property Section"

        #region "Property inject Section"

        [Inject]
        private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        /// <summary>
        /// Stays null until authentication succeeds, which is why the catch in OnInitializedAsync
        /// builds its own helper when needed.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; } = null;

        #endregion

        private string AspNetUserId { get; set; }

        #endregion

        #endregion

        #region "Parameter Section"
        [Parameter]
        public string BookingId { get; set; }
        #endregion

        #region "Method Section"

        #region "Life cycle method section"
        protected override async Task OnInitializedAsync()
        {
            try
            {
                var authState = await AuthenticationState;

                var user = authState?.User;

                // A null user and an unauthenticated user both take the else branch, which
                // navigates to the root without forcing a full reload.
                if (user != null && user.Identity.IsAuthenticated)
                {
                    // The claim is matched on a substring of its type, and the first match is
                    // used.
                    if (user.Identity.IsAuthenticated && user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                    {
                        AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;

                        await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);

                        // Must be created before Load runs, because the catch block in Load calls
                        // the helper without a null fallback.
                        DisplayHelper = new DisplayHelper(LocalizerComman);

                        await Load();
                    }
                }
                else
                {
                    NavigationManager.NavigateTo("/", false);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), $"{JsonHelper.ToJson(new { AspNetUserId, BookingId })}");
                // The helper may still be null if the exception happened before it was created, so
                // a fresh one is built here.
                ValueStateManagement?.NotificationComponent?.Show((DisplayHelper ?? new DisplayHelper(LocalizerComman)).DisplayMessageForExeception());
            }
        }
        #endregion

        #region "Other method Section"

        public async Task Load()
        {
            try
            {
                processingPage = true;

                // Convert.ToInt32 turns a null string into 0 and throws on non-numeric text, which
                // the catch below handles. For example, "42" becomes 42, and that same value is
                // passed to both service calls.
                baseModel.Id = Convert.ToInt32(BookingId);

                baseModel.PageName = pageName;

                baseModel.ActionName = nameof(Load);

                var booking = await BookingService.GetByBookingId<BookingModel>(baseModel, Convert.ToInt32(BookingId));

                BookingModel = booking.Data;

                var statusData = await BookingCallFlowTimelineMasterService.GetBookingCALLALIOTracker<BookingStatusModel>(baseModel, Convert.ToInt32(BookingId));

                bookingStatusModels = statusData.Data;

                // If the list is empty, the defaults stay in place. When only a pickup entry
                // exists, the drop-off user becomes a new empty instance through the
                // null-coalescing fallback.
                if (BookingModel.AuthorizedUser.Count() > 0)
                {
                    pickupAuthorizedUser = BookingModel.AuthorizedUser.Where(a => a.UserType == "AUTHORIZEDUSER" && a.PickUp == true).FirstOrDefault() ?? new BookingAuthorizedUserModel();

                    dropoffAuthorizedUser = BookingModel.AuthorizedUser.Where(a => a.UserType == "AUTHORIZEDUSER" && a.Delivery == true).FirstOrDefault() ?? new BookingAuthorizedUserModel();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), $"{JsonHelper.ToJson(new { AspNetUserId, BookingId, BookingModel, bookingStatusModels })}");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure alike, so the page always leaves the processing
                // state and the session BookingId is always reset to an empty string.
                processingPage = false;

                await SessionStorage.SetItemAsync("BookingId", string.Empty);
            }
        }

        #endregion

        #endregion
    }
}
