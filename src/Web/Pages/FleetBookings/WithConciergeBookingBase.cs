/*
 * Handles two steps of a staged booking form: checking the chosen pickup and delivery addresses,
 * and saving a booking remark. Each step ends by setting eight display strings and eight change
 * strings to the CSS values "none" or "block", which picks the section that is open next.
 * SetPickupDropOffAddress runs its checks in a fixed order and stops at the first one that fails,
 * showing a localized message. SetRemark sends the remark as a JSON Patch and moves the form on
 * only when the call succeeds. Both methods catch every exception, log it with the models
 * involved, and show a generic error message.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        /// <summary>
        /// Checks the pickup id, then the delivery id, then the pickup postcode, then the dropoff
        /// postcode. Only if all four pass does it open the next section.
        /// </summary>
        protected async Task SetPickupDropOffAddress()
        {
            try
            {
                // A null id and an id of 0 both count as no address selected.
                if (createBookingModel.PickupAddressId is null || createBookingModel.PickupAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                }
                else if (createBookingModel.DeliveryAddressId is null || createBookingModel.DeliveryAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                }
                else if (!await CheckPostCode(selectedPickupModel.PostCode))
                {
                    // Clearing the id forces the user to pick again. The dropoff postcode is not
                    // checked in this call, so a bad dropoff is only reported on a later call.
                    createBookingModel.PickupAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["wrongPickupPostcode"]));
                }
                else if (!await CheckPostCode(selectedDropoffModel.PostCode))
                {
                    createBookingModel.DeliveryAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["wrongDropoffPostcode"]));
                }                
                else if (GetBookingByIdResponse.IsWheelServiceAdded == true)
                {
                    // When a wheel service is on the booking, section seven opens. Otherwise
                    // section nine opens. In both cases sections two to six are marked as
                    // changeable.
                    displayTwo = "none";
                    displayThree = "none";
                    displayFour = "none";
                    displayFive = "none";
                    displaySix = "none";
                    displaySeven = "block";
                    displayEight = "none";
                    displayNine = "none";

                    changeTwo = "block";
                    changeThree = "block";
                    changeFour = "block";
                    changeFive = "block";
                    changeSix = "block";
                    changeSeven = "none";
                    changeEight = "none";
                    changeNine = "none";
                    // The four loads run one after another. If one throws, the rest are skipped
                    // and the catch runs, but the display fields have already been set.
                    await GetTyreProfiles();
                    await GetWheelLocation();
                    await GetWheelLocationAddress();
                    await GetTierLocationAddress();
                }
                else
                {
                    displayTwo = "none";
                    displayThree = "none";
                    displayFour = "none";
                    displayFive = "none";
                    displaySix = "none";
                    displaySeven = "none";
                    displayEight = "none";
                    displayNine = "block";
                    changeTwo = "block";
                    changeThree = "block";
                    changeFour = "block";
                    changeFive = "block";
                    changeSix = "block";
                    changeSeven = "none";
                    changeEight = "none";
                    changeNine = "none";
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetPickupDropOffAddress), JsonHelper.ToJson(new { createBookingModel, GetBookingByIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task SetRemark()
        {
            // It is declared outside the try so the catch can log whatever was filled in before
            // the failure.
            PatchBaseModel patchBaseModel = new PatchBaseModel();
            try
            {
                // The remark is copied before RtrimLtrim runs, so the response keeps the value as
                // entered. It also keeps that value even if the patch call below fails.
                GetBookingByIdResponse.Remarks = createBookingModel.Remarks;
                createBookingModel = createBookingModel.RtrimLtrim();

                var bookingOper = new JsonPatchDocument<BookingModel>();
                // This builds a single replace operation on Remarks. It is serialized with
                // Newtonsoft into PatchRequestBody.
                bookingOper.Replace(e => e.Remarks, createBookingModel.Remarks);

                var patchBodyPayment = JsonConvert.SerializeObject(bookingOper);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = patchBodyPayment;
                var result = await BookingService.GarageAppointmentDateTime<int>(patchBaseModel, BookingId);
                // A null or unsuccessful result returns here and leaves every display field
                // unchanged.
                if (result is null || !result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                    return;
                }

                // After a successful save, section four opens and only sections two and three stay
                // changeable.
                displayTwo = "none";
                displayThree = "none";
                displayFour = "block";
                displayFive = "none";
                displaySix = "none";
                displaySeven = "none";
                displayEight = "none";
                displayNine = "none";
                changeTwo = "block";
                changeThree = "block";
                changeFour = "none";
                changeFive = "none";
                changeSix = "none";
                changeSeven = "none";
                changeEight = "none";
                changeNine = "none";
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetRemark), JsonHelper.ToJson(new { patchBaseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
    }
}
