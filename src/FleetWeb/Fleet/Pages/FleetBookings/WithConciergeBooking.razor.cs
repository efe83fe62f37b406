/*
 * Handles part of a booking page: saving an authorized user for the booking, and the cascading
 * pickup and drop-off date and time choices. It also patches the booking's ERP order id and reads
 * the discount setting. The methods share component state (bookingAuthorizedUserModel,
 * createBookingModel, the drop-off date and time lists and the loader flags) that the page binds
 * to. A pickup date change clears the pickup time and everything after it, then reloads the
 * collection slots. A pickup time change clears the drop-off choices and looks them up again. A
 * drop time change only sets the drop time. Every method logs exceptions with a snapshot of state
 * and shows a generic notification.
 */
#region <<Using Directives>>

using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using System.Text.RegularExpressions;

#endregion

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        #region Authorized User
        /// <summary>
        /// Save the author user
        /// </summary>
        public async Task SaveUpdateAuthorizedUser()
        {
            // Declared outside the try so the catch block can put back the number as typed; it
            // stays null if the failure happens before the country code is added.
            string enteredMobile = null;
            try
            {
                // Cleared in the finally block, so the loader also turns off on each early
                // validation return.
                this.LoaderFifth = true;
                string EmailRegex = @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$";
                Regex regex = new Regex(EmailRegex);

                this.bookingAuthorizedUserModel.BookingId = this.BookingId;
                // Id 0 marks an unsaved record; this flag picks Post or Put and decides whether
                // the date-order checks run.
                bool isNewUser = this.bookingAuthorizedUserModel.Id == 0;

                // Validation runs for new records and for existing records of either
                // authorized-user type; an existing record of any other type goes straight to
                // saving.
                if (this.bookingAuthorizedUserModel.Id == 0 || (this.bookingAuthorizedUserModel.Id != 0 && this.bookingAuthorizedUserModel.UserType == "AUTHORIZEDUSER") || (this.bookingAuthorizedUserModel.Id != 0 && this.bookingAuthorizedUserModel.UserType == "GUESTAUTHORIZEDUSER"))
                {
                    if (string.IsNullOrEmpty(this.bookingAuthorizedUserModel?.UserName))
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["enterName"]));
                        return;
                    }
                    if (string.IsNullOrEmpty(this.bookingAuthorizedUserModel.Mobile))
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["enterMobile"]));
                        return;
                    }
                    // Non-digit input shows the same minimum-length message as a number that is
                    // too short.
                    if (!IsDigitsOnly(this.bookingAuthorizedUserModel.Mobile))
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["minPhoneLenght"]));
                        return;
                    }
                    // The length is measured before the country code is added, so 8 digits are
                    // rejected and 9 are accepted.
                    if (this.bookingAuthorizedUserModel.Mobile.Length < 9)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["minPhoneLenght"]));
                        return;
                    }
                    if (string.IsNullOrEmpty(this.bookingAuthorizedUserModel.Email))
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["enterEmail"]));
                        return;
                    }
                    // The trimmed email is tested, so surrounding spaces alone do not fail the
                    // check.
                    if (!regex.IsMatch(this.bookingAuthorizedUserModel.Email.Trim()))
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["validEmail"]));
                        return;
                    }
                    // Date-order checks apply only to new users; an edit skips them. Equal issue
                    // and end dates pass because the test is strictly greater-than.
                    if (isNewUser)
                    {
                        if (this.bookingAuthorizedUserModel.DateOfIdissue > this.bookingAuthorizedUserModel.IDvalidUntilDate)
                        {
                            this.ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["idDateValidation"]));
                            return;
                        }
                        if (this.bookingAuthorizedUserModel.DateOfLicenseIssue > this.bookingAuthorizedUserModel.LicenseControlDate)
                        {
                            this.ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["licenseDateValidation"]));
                            return;
                        }
                    }
                }

                enteredMobile = this.bookingAuthorizedUserModel.Mobile;
                // Stores the country code followed by the trimmed number, which is the form sent
                // to the service. The raw value saved above lets a failed save restore the input
                // so a retry does not add the code twice.
                this.bookingAuthorizedUserModel.Mobile = this.contryCode + this.bookingAuthorizedUserModel.Mobile.Trim();
                if (isNewUser)
                {
                    // New records are always saved with this type, whatever the form held.
                    this.bookingAuthorizedUserModel.UserType = "AUTHORIZEDUSER";
                }
                // The trimmed copy replaces the model, so the post or put sends trimmed values.
                this.bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(this.bookingAuthorizedUserModel);
                var result = isNewUser
                    ? await this.BookingAuthorizedUserService.Post<int>(this.bookingAuthorizedUserModel)
                    : await this.BookingAuthorizedUserService.Put<int>(this.bookingAuthorizedUserModel);
                // Keeping the new id makes the next save of this model a Put.
                if (isNewUser && result.Succeeded)
                {
                    this.bookingAuthorizedUserModel.Id = result.Data;
                }
                if (result.Succeeded)
                {
                    // The list is reloaded before the full user view is shown, so it includes the
                    // saved record.
                    await this.BindAuthorizedUsers();
                    this.DisplayAllUser = true;
                }
                else
                {
                    // Undoes the country code prefix so the form shows what the user typed.
                    this.bookingAuthorizedUserModel.Mobile = enteredMobile;
                    // Only the first server message is shown.
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                    }
                }

            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveUpdateAuthorizedUser", JsonHelper.ToJson(new { this.bookingAuthorizedUserModel }));
                if (enteredMobile != null && this.bookingAuthorizedUserModel != null)
                {
                    this.bookingAuthorizedUserModel.Mobile = enteredMobile;
                }
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally {
                this.LoaderFifth = false;
            }
        }

        #endregion

        #region PickUp Time
        /// <summary>
        /// This method call when drop time changes
        /// </summary>
        /// <param name="TimeId"></param>
        /// <returns></returns>
        public async Task SelectDropTimeChanged(int TimeId)
        {
            try
            {
                // LoaderForth is shared by the three pickup and drop-off handlers.
                this.LoaderForth = true;
                // An id of 0 leaves the previous drop time and id unchanged.
                if (TimeId != 0)
                {
                    this.DropOffTimeId = TimeId;
                    // Looks up the slot by id in the currently bound drop-off time list and stores
                    // its time slot text.
                    this.createBookingModel.DropOffTime = this.BindDropTime.Where(x => x.Id == TimeId).FirstOrDefault().TimeSlot;
                }
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectDropTimeChanged", JsonHelper.ToJson(new { BookingId = this.BookingId, Mileage = this.Mileage, VehicleId = this.VehicleId, CompanyId = this.CompanyId, AspNetUserId = this.AspNetUserId, this.BindDropTime, TimeId }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }finally {
                this.LoaderForth = false;
            }
        }

        /// <summary>
        /// This method call when pcikup time chages
        /// </summary>
        /// <param name="pickupTimeId"></param>
        /// <returns></returns>
        public async Task SelectPickupTimeChangedAsync(int pickupTimeId)
        {
            try
            {
                this.LoaderForth = true;
                // Drop-off values are cleared before the zero check, so any pickup time change,
                // including clearing it, invalidates the drop-off choice.
                this.createBookingModel.DropOffDate = null;
                this.createBookingModel.DropOffTime = null;
                this.BindDropDate = new List<BindDropDateModel>();
                this.BindDropTime = new List<DropOffTimeSlots>();
                this.SelectDropOffDate = null;
                // Zero means the pickup time was deselected, so drop-off options are not looked
                // up.
                if (pickupTimeId == 0)
                {
                    this.PickUpTimeId = pickupTimeId;
                    this.createBookingModel.PickupTime = null;
                    return;
                }
                this.PickUpTimeId = pickupTimeId;
                // The drop-off lookup runs only after the new pickup time is stored on the model.
                this.createBookingModel.PickupTime = this.CollectionTimeSlots.AvailableTimeSlots.Where(x => x.Id == pickupTimeId).FirstOrDefault().TimeSlot;
                await this.FindDropOffDateTime();
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectPickupTimeChangedAsync", JsonHelper.ToJson(new { this.createBookingModel , pickupTimeId }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }finally
            {
                this.LoaderForth = false;
            }
        }

        /// <summary>
        /// This method call when pickup date changes
        /// </summary>
        /// <param name="dateChanged"></param>
        public async Task SelectPickUpDateChangedAsync(DateTime? dateChanged)
        {
            try
            {
                this.LoaderForth = true;
                // The raw picked value is kept for the picker, while the model gets the converted
                // local date-only value.
                this.PickUpDate = dateChanged;
                this.createBookingModel.PickupDate = Fleet.Helper.ConvertToDatetime.ConvertUtcToLocalDateOnly(dateChanged); 
                // Resets every field after the pickup date in turn: pickup time, drop-off date,
                // drop-off time and their option lists.
                this.PickUpTimeId = 0;
                this.SelectDropOffDate = null;
                this.DropOffTimeId = 0;
                this.createBookingModel.PickupTime = null;
                this.createBookingModel.DropOffDate = null;
                this.createBookingModel.DropOffTime = null;
                this.BindDropDate = new List<BindDropDateModel>();
                this.BindDropTime = new List<DropOffTimeSlots>();
                // Loads the collection slots for the new date; pickup time choices come from the
                // reloaded slots.
                await this.BindCollectionTimeSlot();
            }
            catch (Exception ex)
            {
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectPickUpDateChangedAsync", JsonHelper.ToJson(new { BookingId = this.BookingId, Mileage = this.Mileage, VehicleId = this.VehicleId, CompanyId = this.CompanyId, AspNetUserId = this.AspNetUserId, this.createBookingModel ,dateChanged }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }finally {
                this.LoaderForth = false;
            }
        }
        #endregion

        #region Garage
        /// <summary>
        /// This is important method because it will update the ERP Order at the time of garage
        /// </summary>
        public async Task SetERPOrder()
        {
            // Created outside the try so the catch block can log the request that failed.
            PatchBaseModel patchBaseModel = new PatchBaseModel();
            try
            {
                // Builds a JSON Patch document with one replace operation on ERPOrderId, so the
                // server updates only that field.
                JsonPatchDocument<BookingModel> bookingModel = new JsonPatchDocument<BookingModel>();
                // The whole booking model is trimmed and reassigned before its ERP order id is
                // read.
                createBookingModel = WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                bookingModel.Replace(e => e.ERPOrderId, createBookingModel.ERPOrderId);

                // The patch goes out as a Newtonsoft-serialized string in PatchRequestBody, not as
                // a typed object.
                string resultBookingModel = Newtonsoft.Json.JsonConvert.SerializeObject(bookingModel);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = resultBookingModel;
                // Sent through the garage appointment call for the current BookingId.
                var result = await this.BookingService.GarageAppointmentDateTime<int>(patchBaseModel, BookingId);
                // On a null or failed result the cached booking and section visibility stay as
                // they were.
                if (result == null || !result.Succeeded)
                {
                    if (result != null && result.Messages.Count > 0)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                    }
                    return;
                }
                // Copies the saved id into the cached booking response so the page shows it
                // without reloading.
                GetBookingByIdResponse.ERPOrderId = createBookingModel.ERPOrderId;
                
                // These are CSS display values: sections two through nine hide their edit panels
                // ("none") and show their change views ("block").
                displayTwo = "none";
                displayThree = "none";
                displayFour = "none";
                displayFive = "none";
                displaySix = "none";
                displaySeven = "none";
                displayEight = "none";
                displayNine = "none";
                changeTwo = "block";
                changeThree = "block";
                changeFour = "block";
                changeFive = "block";
                changeSix = "block";
                changeSeven = "block";
                changeEight = "block";
                changeNine = "block";
            }
            catch (Exception ex)
            {
                // This method has no finally block and sets no loader flag.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetERPOrder", JsonHelper.ToJson(new { BookingId = BookingId, patchBaseModel }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
        #endregion

        #region Discount Calculation
        /// <summary>
        /// To check booking discount settings is enable or disable
        /// </summary>
        public async Task SetGernalSetting()
        {
            try
            {
                // baseModel is shared component state; its page and action names are overwritten
                // before each call.
                baseModel.PageName = pageName;
                baseModel.ActionName = "SetGernalSetting";
                var settingResponse = await this.SettingService.GetSettingValue<string>(baseModel, "DiscountEnabled");
                // Only a null response is skipped, so DiscountEnabled keeps its previous value
                // only when no response comes back.
                if (settingResponse != null)
                {
                    this.DiscountEnabled = settingResponse.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetGernalSetting");
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion

    }
}
