/*
 * Backs a page that sends a booking link for one vehicle. On initialization it reads the company
 * id, user id and car plate number from session storage, splits the plate into three parts and
 * sets up the country-code choices. Save puts the stored plate into the send model, trims
 * whitespace in the model and calls the booking service. On success it shows an info notice and
 * navigates to the book-service page; on failure it shows the first returned message. Exceptions
 * are logged with the company and user ids and reported through the shared notification component.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public class SendBookingLinkBase : ComponentBase
    {
        //Injection
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] private ILogger<SendBookingLinkBase> Logger { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        private DisplayHelper DisplayHelper { get; set; }
        //------------------------------------------------
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The display helper is built first so the catch block can use it to format the
                // error message.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Only one country code is offered: the key "+49" maps to "49", which matches the
                // default in contryCode.
                contryCodes = new Dictionary<string, string>()
                {
                   { "+49" , "49" }
                };
                CarPlateNumber = await SessionStorage.GetItemAsync<string>("CarPlateNumber");
                // The plate is expected as three hyphen-separated parts, so "AB-CD-123" gives
                // "AB", "CD" and "123". With fewer parts, or no stored plate, the indexing throws,
                // and the catch below logs it and shows the exception message.
                vehicleCarPlate.LicensePlateNumber1 = CarPlateNumber.Split("-")[0];
                vehicleCarPlate.LicensePlateNumber2 = CarPlateNumber.Split("-")[1];
                vehicleCarPlate.LicensePlateNumber3 = CarPlateNumber.Split("-")[2];
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }

        /// <summary>
        /// this function is used to save
        /// </summary>
        /// <returns></returns>
        protected async Task Save()
        {
            try
            {
                // The loader flag stays true for the whole send and is reset in finally, so it
                // clears whether the call succeeds, fails or throws.
                SelfbookingLoader =true;
                // The full hyphenated plate from session storage is sent; it is not rebuilt from
                // vehicleCarPlate.
                sendBookingLinkModel.LicensePlateNumber = CarPlateNumber;
                sendBookingLinkModel.UserName = sendBookingLinkModel.UserName;
                sendBookingLinkModel.Email = sendBookingLinkModel.Email;
                sendBookingLinkModel = WhiteSpaceHelper.RtrimLtrim(sendBookingLinkModel);

                var result = await BookingService.SendBookingLink<string>(sendBookingLinkModel);
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["bookinglinksentMsg"]));
                    // Navigation happens only on success, so after a failure the form keeps its
                    // values.
                    NavigationManager?.NavigateTo($"/book-service", false,false);
                }
                else
                {
                    // Only the first message is shown, which expects Messages to hold at least one
                    // entry when the call does not succeed.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnValidSendLink", JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                SelfbookingLoader = false;
            }
        }
        protected bool Loader = true;
        public VehicleCarPlate vehicleCarPlate = new VehicleCarPlate();
        protected Dictionary<string, string> contryCodes;
        private string pageName = "Send booking link";
        protected string contryCode = "49";
        protected int CompanyId;
        protected string AspNetUserId = string.Empty;
        protected string CarPlateNumber = string.Empty;
        protected SendBookingLinkModel sendBookingLinkModel = new SendBookingLinkModel();
        protected bool SelfbookingLoader = false;
    }
}
