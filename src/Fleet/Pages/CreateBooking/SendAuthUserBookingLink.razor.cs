/*
 * Code-behind for a Blazor page that sends a booking link for one vehicle. On initialization it
 * reads the company id, the user id and a hyphenated plate number from session storage, and splits
 * the plate into three parts. Save fills the form model with the plate and user id, trims it and
 * passes it to the booking service. On success it shows a notification and navigates to the
 * service-book page. Errors in either method are logged with the company and user ids and shown as
 * a generic message.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Infrastructure.Wrapper;
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using CoreLibrary.Helper;
using Blazored.SessionStorage;

namespace Fleet.Pages.CreateBooking
{
    public class SendAuthUserBookingLinkBase : ComponentBase
    {
        #region Param
        protected Dictionary<string, string> contryCodes;
        protected int CompanyId;
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] private ILogger<SendAuthUserBookingLinkBase> Logger { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        private DisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        protected bool Loader = true;
        public VehicleCarPlate vehicleCarPlate = new VehicleCarPlate();
        private string pageName = "Send booking link";
        protected string contryCode = "49";
        protected string AspNetUserId = string.Empty;
        protected string CarPlateNumber = string.Empty;
        protected SendBookingLinkModel sendBookingLinkModel = new SendBookingLinkModel();
        /// <summary>
        /// True only while Save runs; the finally block in Save resets it.
        /// </summary>
        protected bool SelfbookingLoader = false;
        #endregion

        #region Method

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created before any awaited call so that the catch block below can use it to
                // build its message.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Only one dial code is offered, +49 mapped to "49", which matches the default
                // contryCode.
                contryCodes = new Dictionary<string, string>() {
                { "+49", "49" } };

                CarPlateNumber = await SessionStorage.GetItemAsync<string>("CarPlateNumber");
                // The stored plate must have at least three hyphen-separated parts; "B-AB-123"
                // gives "B", "AB" and "123". Fewer parts or a null value throws, and the catch
                // below handles it.
                vehicleCarPlate.LicensePlateNumber1 = CarPlateNumber.Split('-')[0];
                vehicleCarPlate.LicensePlateNumber2 = CarPlateNumber.Split('-')[1];
                vehicleCarPlate.LicensePlateNumber3 = CarPlateNumber.Split('-')[2];
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task Save()
        {
            try
            {
                SelfbookingLoader = true;
                sendBookingLinkModel.LicensePlateNumber = CarPlateNumber;
                sendBookingLinkModel.UserName = sendBookingLinkModel.UserName;
                sendBookingLinkModel.Email = sendBookingLinkModel.Email;
                // The trimmed model is assigned back, so later steps and the request use the
                // trimmed values.
                sendBookingLinkModel = WhiteSpaceHelper.RtrimLtrim(sendBookingLinkModel);
                // Set after trimming, so the user id does not pass through the whitespace helper.
                sendBookingLinkModel.AspNetUserId = AspNetUserId;
                var result = await BookingService.SendBookingLink<string>(sendBookingLinkModel);
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["bookinglinksentMsg"]));
                    // Passing false for both flags gives client-side navigation without reloading
                    // the page or replacing the history entry.
                    NavigationManager?.NavigateTo("/service-book", false, false);
                }
                else
                {
                    // Only the first message is shown; an empty message list throws and is handled
                    // by the catch below.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnValidSendLink", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success, warning or exception, so the send indicator always clears.
                SelfbookingLoader = false;
            }
        }
        #endregion
    }
}
