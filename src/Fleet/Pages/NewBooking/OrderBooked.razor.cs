/*
 * Code-behind for the booked-order page. On initialization it reads the cascaded authentication
 * state. It sends any user without an authenticated identity or a nameidentifier claim to the
 * root. Otherwise it saves that claim's value in session storage and calls Load. Load fetches the
 * booking and its tracker through two services, picks the pickup and dropoff authorized users,
 * ends the loading state and blanks the BookingId session key.
 */
using System.Security.Claims;
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.FleetBookings;

public class OrderBookedBase : ComponentBase
{
    [Inject] private IBookingService BookingService { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;
    [Inject] public ILogger<OrderBookedBase> Logger { get; set; } = default!;
    [Inject] private IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; } = default!;
    [CascadingParameter] public Task<AuthenticationState>? AuthenticationState { get; set; }
    private string AspNetUserId { get; set; } = default!;

    [Parameter] public string BookingId { get; set; } = default!;
    [Inject] private ISessionStorageService SessionStorage { get; set; } = default!;
    private DisplayHelper DisplayHelper { get; set; } = default!;
    [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
    /// <summary>
    /// Holds the booking, tracker rows and notification component that the markup reads. Errors
    /// from both methods are shown through it.
    /// </summary>
    protected readonly OrderBookedView ViewModel = new();
    private readonly string pageName = "OrderBooked";
    protected string CompanyLogoUrl  = string.Empty;
    protected int serviceTotalCount;
    /// <summary>
    /// Starts true so the page renders in a loading state until Load clears it.
    /// </summary>
    protected bool processingPage = true;
    private BaseModel baseModel = new();
    protected BookingAuthorizedUserModel pickupAuthorizedUser = new();
    protected BookingAuthorizedUserModel dropoffAuthorizedUser = new();
    protected override async Task OnInitializedAsync()
    {
        try
        {
            this.DisplayHelper = new DisplayHelper(LocalizerComman);
            var authState = await AuthenticationState!;
            var user = authState.User;
            // A null user or an unauthenticated identity leads to a redirect to the root without a
            // forced reload, and Load is never called.
            if (user is null || !user.Identity!.IsAuthenticated)
            {
                NavigationManager.NavigateTo("/", false, false);
                return;
            }
            if (!user.Identity!.IsAuthenticated
                    || !user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
            {
                NavigationManager.NavigateTo("/", false, false);
                return;
            }
            // Takes the first claim whose type contains nameidentifier, which matches the standard
            // ClaimTypes.NameIdentifier URI.
            this.AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
            await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
            await Load();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId, BookingId }));
            this.ViewModel.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
        }
    }
    public async Task Load()
    {
        try
        {
            this.processingPage = true;
            //// Get Booking Detail
            baseModel.Id = Convert.ToInt32(this.BookingId);
            baseModel.PageName = pageName;
            baseModel.ActionName = "Load";
            var result = await this.BookingService.GetByBookingId<BookingModel>(baseModel, Convert.ToInt32(this.BookingId));
            this.ViewModel.BookingModel = result.Data;
            // Get Bookings Tracker
            var bookingStatusResult = await this.BookingCallFlowTimelineMasterService.GetBookingTracker<BookingStatusModel>(this.baseModel, Convert.ToInt32(this.BookingId));
            this.ViewModel.bookingStatusModels = bookingStatusResult.Data;

            // With an empty list, both authorized-user fields keep their earlier values, which
            // start as empty models.
            if (this.ViewModel.BookingModel.AuthorizedUser.Count() > 0)
            {
                // Get Pickup Authorised User
                this.pickupAuthorizedUser = this.ViewModel.BookingModel.AuthorizedUser.Where(a => a.UserType == "AUTHORIZEDUSER" && a.PickUp.GetValueOrDefault()).FirstOrDefault() ?? new BookingAuthorizedUserModel();
                // Get DropOff Authorised User
                this.dropoffAuthorizedUser = this.ViewModel.BookingModel.AuthorizedUser.Where(a => a.UserType == "AUTHORIZEDUSER" && a.Delivery.GetValueOrDefault()).FirstOrDefault() ?? new BookingAuthorizedUserModel();

            }

        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { this.AspNetUserId, this.BookingId, ViewModel.BookingModel, ViewModel.bookingStatusModels, pickupAuthorizedUser, dropoffAuthorizedUser }));
            this.ViewModel.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
        }
        // Reached after success and after a caught failure, so the loading state always ends
        // before the BookingId key is blanked.
        this.processingPage = false;
        await SessionStorage.SetItemAsync("BookingId", string.Empty);
    }

}
