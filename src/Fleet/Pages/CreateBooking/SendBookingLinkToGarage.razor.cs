/*
 * Code-behind for a Blazor page that sends a garage a booking link for the vehicle plate held in
 * session storage. On load it reads the company, user and plate from session storage and splits
 * the plate into three parts. ValidateEmailId looks up a garage by the typed email and prefills
 * its name and mobile, and Save sends the form. Save adds the country code to the mobile number,
 * and ValidateEmailId removes two leading characters from a looked-up mobile. Both actions set
 * SelfbookingLoader while running, and they log and show a notification on any exception.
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
    public class SendBookingLinkToGarageBase : ComponentBase
    {
        #region Param
        protected Dictionary<string, string> contryCodes;
        protected int CompanyId;
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] public IGarageService GarageService { get; set; }
        [Inject] private ILogger<SendBookingLinkToGarageBase> Logger { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        protected bool Loader = true;
        public VehicleCarPlate vehicleCarPlate = new VehicleCarPlate();
        string PageName = "Send booking link to Garage";
        /// <summary>
        /// Two-digit prefix added to the mobile in Save; Substring(2) in ValidateEmailId depends on
        /// this length.
        /// </summary>
        protected string contryCode = "49";
        protected string AspNetUserId = string.Empty;
        protected string CarPlateNumber = string.Empty;
        protected SendBookingLinkGarageModel sendBookingLinkModel = new SendBookingLinkGarageModel();
        protected GetGarageDetailsByEmailIdModel getGarageDetailsByEmailId = new GetGarageDetailsByEmailIdModel();
        protected bool SelfbookingLoader = false;
        #endregion

        #region Method

        protected override async Task OnInitializedAsync()
        {
            try
            {
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                contryCodes = new Dictionary<string, string>() {
                { "+49", "49" } };

                CarPlateNumber = await SessionStorage.GetItemAsync<string>("CarPlateNumber");
                // Expects three hyphen-separated parts, e.g. "B-AB-123" gives "B", "AB", "123".
                // With fewer parts, indexing throws; with a null plate, Split throws. Either
                // exception lands in the catch below, leaving later parts unset.
                vehicleCarPlate.LicensePlateNumber1 = CarPlateNumber.Split('-')[0];
                vehicleCarPlate.LicensePlateNumber2 = CarPlateNumber.Split('-')[1];
                vehicleCarPlate.LicensePlateNumber3 = CarPlateNumber.Split('-')[2];
            }
            catch (Exception ex)
            {
                // Logs only the ids read so far, because a failure can occur before AspNetUserId
                // or the plate is loaded.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        protected async Task Save()
        {
            // Keeps the number as typed so finally can put it back. Otherwise a retry after a
            // failed send would add the prefix twice, e.g. "49" + "491701234567".
            var mobile = sendBookingLinkModel.Mobile;
            try
            {
                SelfbookingLoader = true;
                sendBookingLinkModel.LicensePlateNumber = CarPlateNumber;
                sendBookingLinkModel.GarageName = sendBookingLinkModel.GarageName;
                sendBookingLinkModel.Email = sendBookingLinkModel.Email;
                // For example, "49" + "1701234567" sends "491701234567".
                sendBookingLinkModel.Mobile = contryCode + sendBookingLinkModel.Mobile;
                sendBookingLinkModel.PageName = PageName;
                sendBookingLinkModel.ActionName = "Post";
                // The helper returns the trimmed model, so the result is assigned back.
                // AspNetUserId is set after this call, so the trim does not touch it.
                sendBookingLinkModel = WhiteSpaceHelper.RtrimLtrim(sendBookingLinkModel);
                sendBookingLinkModel.AspNetUserId = AspNetUserId;
                var result = await GarageService.SendBookingLinkToGarage<string>(sendBookingLinkModel);
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["bookinglinksentToGarage"]));
                    // Navigates only on success; a failed send leaves the form filled in for
                    // another try.
                    NavigationManager?.NavigateTo("/service-book", false, false);
                }
                else
                {
                    // Shows the first message from the service. If the message list is empty, the
                    // index throws and the catch shows the generic error instead.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnValidSendLink", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                SelfbookingLoader = false;
                // Runs on success, failure and exception, so the bound input always shows the
                // unprefixed number again.
                sendBookingLinkModel.Mobile = mobile;
            }
        }
        /// <summary>
        /// Does nothing when the email is empty. Otherwise it queries the garage by email and fills
        /// or clears the name and mobile fields that Save later sends.
        /// </summary>
        protected async Task ValidateEmailId()
        {
            try
            {
                if (!string.IsNullOrEmpty(sendBookingLinkModel.Email))
                {
                    SelfbookingLoader = true;
                    getGarageDetailsByEmailId.Email = sendBookingLinkModel.Email;
                    getGarageDetailsByEmailId.PageName = PageName;
                    getGarageDetailsByEmailId.ActionName = "Get";
                    getGarageDetailsByEmailId = WhiteSpaceHelper.RtrimLtrim(getGarageDetailsByEmailId);
                    var result = await GarageService.GetGarageDetailsByEmailId<GetGarageDetailResponse>(getGarageDetailsByEmailId);
                    if (result.Succeeded && result.Data != null)
                    {
                        sendBookingLinkModel.GarageName = result.Data.GarageName;

                        if (!string.IsNullOrEmpty(result.Data.Mobile))
                        {
                            // Drops the two-character country code, e.g. "491701234567" becomes
                            // "1701234567", so that Save can add it back. A one-character mobile
                            // makes Substring throw, which the catch handles.
                            sendBookingLinkModel.Mobile = result.Data.Mobile.Substring(2);
                        }
                    }
                    else
                    {
                        // Clears values from an earlier successful lookup so they are not sent for
                        // an unknown email.
                        sendBookingLinkModel.GarageName = string.Empty;
                        sendBookingLinkModel.Mobile = string.Empty;
                        // Unlike Save, this checks the count before indexing, so an empty message
                        // list only clears the fields.
                        if (result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnValidSendLink", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Resets the loader even when the lookup throws or the email was empty.
                SelfbookingLoader = false;
            }
        }
        #endregion
    }
}
