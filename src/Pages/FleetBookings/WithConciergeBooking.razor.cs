/*
 * These members drive three steps of a multi-step concierge booking form. SetService validates the
 * chosen services, then either updates the existing in-cart booking or creates a new one, reloads
 * it, and for new bookings may register an employee or manager as authorized user. SetSlot checks
 * the pickup and delivery choices. SetWheelDetails sends the tyre and wheel-location choice as a
 * JSON patch. They share createBookingModel, GetBookingByIdResponse and BookingId, and switch the
 * visible step by setting the displayX and changeX fields to the CSS display values "block" or
 * "none". Validation and service failures are shown through the notification component, and
 * exceptions are logged.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Shared;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings;
public partial class WithConciergeBookingBase : ComponentBase
{
    /// <summary>
    /// Saves the chosen services and moves the form to step three. A booking already in the cart is
    /// updated in place; otherwise a new booking is created. In both cases the booking is reloaded
    /// afterwards so the page shows the stored state.
    /// </summary>
    protected async Task SetService()
    {
        try
        {
            this.baseModel.PageName = this.pageName;
            this.baseModel.ActionName = "SetService";
            // num becomes 1 only when the model exists and its ServicePriceMatrixDetails is empty.
            // For example, Count() of 0 gives 1 and shows the "selectService" message instead of
            // saving.
            int num;
            if (this.createBookingModel != null)
            {
                num = this.createBookingModel.ServicePriceMatrixDetails.Count() == 0 ? 1 : 0;
            }
            else
            {
                num = 0;
            }
            if (num != 0)
            {
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["selectService"]));
            }
            else
            {
                // LoaderSecond stays true while the service calls run. The finally block clears it
                // on every exit, including the early return after a failed create.
                this.LoaderSecond = true;
                // Mileage and vehicle id come from VehicleDeatail, so the vehicle details must be
                // loaded before this step runs.
                this.createBookingModel.MileageSelectedForBooking = this.VehicleDeatail.EnteredMileage;
                ((BaseModel)this.createBookingModel).PageName = this.pageName;
                this.createBookingModel.CompanyVehicleId = this.VehicleDeatail.Id;
                // Only a loaded booking whose StatusCode equals "incart" in any letter case takes
                // the update path. ToLower makes "InCart" and "INCART" match as well.
                if (this.GetBookingByIdResponse != null && this.GetBookingByIdResponse.StatusCode != null && this.GetBookingByIdResponse.StatusCode.ToLower() == "incart")
                {
                    this.createBookingModel.AspnetUserId = this.AspNetUserId;
                    // The ERP order id, remarks and Id of the loaded booking are copied onto the
                    // model, so the update targets that same booking.
                    this.createBookingModel.ERPOrderId = this.GetBookingByIdResponse.ERPOrderId;
                    this.createBookingModel.Remarks = this.GetBookingByIdResponse.Remarks;
                    ((BaseModel)this.createBookingModel).ActionName = "Update";
                    ((BaseModel)this.createBookingModel).Id = this.GetBookingByIdResponse.Id;
                    // BookingId is set before the update call, so the reload below and the later
                    // wheel patch both use this id.
                    this.BookingId = this.GetBookingByIdResponse.Id;
                    this.createBookingModel.WithOutConcierge = false;
                    this.createBookingModel = createBookingModel.RtrimLtrim<CreateBookingModel>();
                    IResult<int> resultServiceType = await this.BookingService.UpdateBookingModel<int>(this.createBookingModel, ((BaseModel)this.createBookingModel).Id);
                    if (resultServiceType.Succeeded)
                    {
                        // After a successful update, enabled dates are fetched first. Then only
                        // the step-three panel is shown, and changeTwo is the only change field
                        // left visible.
                        await this.GetEnableDates();
                        this.displayTwo = "none";
                        this.displayThree = "block";
                        this.displayFour = "none";
                        this.displayFive = "none";
                        this.displaySix = "none";
                        this.displaySeven = "none";
                        this.displayEight = "none";
                        this.displayNine = "none";
                        this.changeTwo = "block";
                        this.changeThree = "none";
                        this.changeFour = "none";
                        this.changeFive = "none";
                        this.changeSix = "none";
                        this.changeSeven = "none";
                        this.changeEight = "none";
                        this.changeNine = "none";
                        // The booking is reloaded by id, and the result feeds both the working
                        // copy and the copy used for display.
                        this.baseModel.Id = this.BookingId;
                        IResult<BookingModel> bookingidByIdResult = await this.BookingService.GetByBookingId<BookingModel>(this.baseModel, new int?(this.BookingId));
                        this.GetBookingByIdResponse = bookingidByIdResult.Data;
                        this.BookingDetailsToDisplay = bookingidByIdResult.Data;
                    }
                    else
                    {
                        // This runs only after Succeeded was false, so num1 is 1 whenever the
                        // result exists. Only the first message, if any, is shown.
                        int num1;
                        if (resultServiceType != null)
                        {
                            num1 = !resultServiceType.Succeeded ? 1 : 0;
                        }
                        else
                        {
                            num1 = 0;
                        }
                        if (num1 != 0 && resultServiceType.Messages.Count > 0)
                        {
                            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(resultServiceType.Messages[0]));
                        }
                    }
                }
                else
                {
                    // postBookingResponse starts as an empty SuccessData and is replaced by the
                    // returned data when creation succeeds.
                    SuccessData postBookingResponse = new SuccessData();
                    this.createBookingModel.AspnetUserId = this.AspNetUserId;
                    this.createBookingModel.WithOutConcierge = false;
                    ((BaseModel)this.createBookingModel).ActionName = "Create";
                    this.createBookingModel = createBookingModel.RtrimLtrim<CreateBookingModel>();
                    IResult<SuccessData> bookingResult = await this.BookingService.CreateBooking<SuccessData>(this.createBookingModel);
                    if (bookingResult.Succeeded)
                    {
                        postBookingResponse = bookingResult.Data;
                        // Convert.ToInt32 turns the returned Id into BookingId. A value it can't
                        // convert throws, and the catch block logs it and shows the general error.
                        this.BookingId = Convert.ToInt32(postBookingResponse.Id);
                    }
                    else
                    {
                        int num2;
                        if (bookingResult != null)
                        {
                            num2 = !bookingResult.Succeeded ? 1 : 0;
                        }
                        else
                        {
                            num2 = 0;
                        }
                        if (num2 != 0 && bookingResult.Messages.Count > 0)
                        {
                            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(bookingResult.Messages[0]));
                        }
                        // A failed create stops here, skipping the reload and the authorized-user
                        // step. The finally block still clears the loader.
                        return;
                    }
                    // The new booking is reloaded to learn which employee or manager is linked to
                    // it. That answer decides the authorized-user branch below.
                    this.baseModel.Id = this.BookingId;
                    IResult<BookingModel> bookingidByIdResult = await this.BookingService.GetByBookingId<BookingModel>(this.baseModel, new int?(this.BookingId));
                    this.GetBookingByIdResponse = bookingidByIdResult.Data;
                    this.BookingDetailsToDisplay = bookingidByIdResult.Data;
                    // An employee user id takes priority. Only when it is empty, a manager id is
                    // present and IsManagerOwnedCar is true is the manager registered instead. If
                    // neither holds, no authorized user is posted.
                    if (!string.IsNullOrEmpty(this.GetBookingByIdResponse.AspnetUserId))
                    {
                        if (postBookingResponse != null)
                        {
                            // The authorized user is tied to the new booking id, uses the
                            // employee's name, phone and email, and is allowed both pickup and
                            // delivery.
                            this.bookingAuthorizedUserModel.BookingId = new int?(Convert.ToInt32(postBookingResponse.Id));
                            this.bookingAuthorizedUserModel.UserName = this.GetBookingByIdResponse.EmployeeName;
                            this.bookingAuthorizedUserModel.Mobile = this.GetBookingByIdResponse.EmployeePhone;
                            this.bookingAuthorizedUserModel.Email = this.GetBookingByIdResponse.EmployeeEmail;
                            this.bookingAuthorizedUserModel.UserType = "EMPLOYEE";
                            this.bookingAuthorizedUserModel.PickUp = new bool?(true);
                            this.bookingAuthorizedUserModel.Delivery = new bool?(true);
                            this.bookingAuthorizedUserModel = this.bookingAuthorizedUserModel.RtrimLtrim<BookingAuthorizedUserModel>();
                            IResult<int> result = await this.BookingAuthorizedUserService.Post<int>(this.bookingAuthorizedUserModel);
                            // The id returned by the post is kept on the shared
                            // bookingAuthorizedUserModel for later steps.
                            this.bookingAuthorizedUserModel.Id = result.Data;
                        }
                        else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                        {
                            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(bookingResult.Messages[0]));
                        }
                    }
                    else if (!string.IsNullOrEmpty(this.GetBookingByIdResponse.ManagerAspnetUserId) && this.GetBookingByIdResponse.IsManagerOwnedCar.HasValue && this.GetBookingByIdResponse.IsManagerOwnedCar.GetValueOrDefault())
                    {
                        if (postBookingResponse != null)
                        {
                            this.bookingAuthorizedUserModel.BookingId = new int?(Convert.ToInt32(postBookingResponse.Id));
                            // This mirrors the employee branch, but takes the manager's contact
                            // details and sets the type to "MANAGER".
                            this.bookingAuthorizedUserModel.UserName = this.GetBookingByIdResponse.ManagerName;
                            this.bookingAuthorizedUserModel.Mobile = this.GetBookingByIdResponse.ManagerPhone;
                            this.bookingAuthorizedUserModel.Email = this.GetBookingByIdResponse.ManagerEmail;
                            this.bookingAuthorizedUserModel.UserType = "MANAGER";
                            this.bookingAuthorizedUserModel.PickUp = new bool?(true);
                            this.bookingAuthorizedUserModel.Delivery = new bool?(true);
                            this.bookingAuthorizedUserModel = this.bookingAuthorizedUserModel.RtrimLtrim<BookingAuthorizedUserModel>();
                            IResult<int> result = await this.BookingAuthorizedUserService.Post<int>(this.bookingAuthorizedUserModel);
                            this.bookingAuthorizedUserModel.Id = result.Data;
                        }
                        else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                        {
                            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(bookingResult.Messages[0]));
                        }
                    }
                    // After a create that reaches this point, this gives the same step-three
                    // transition as the update path: enabled dates first, then the panel switch.
                    if (postBookingResponse != null)
                    {
                        await this.GetEnableDates();
                        this.displayTwo = "none";
                        this.displayThree = "block";
                        this.displayFour = "none";
                        this.displayFive = "none";
                        this.displaySix = "none";
                        this.displaySeven = "none";
                        this.displayEight = "none";
                        this.displayNine = "none";
                        this.changeTwo = "block";
                        this.changeThree = "none";
                        this.changeFour = "none";
                        this.changeFive = "none";
                        this.changeSix = "none";
                        this.changeSeven = "none";
                        this.changeEight = "none";
                        this.changeNine = "none";
                    }
                    else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(bookingResult.Messages[0]));
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The error log carries the action name plus a JSON snapshot of the vehicle, the
            // booking model and the loaded booking.
            this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, (object)nameof(SetService), JsonHelper.ToJson(new
            {
                VehicleDeatail = this.VehicleDeatail,
                createBookingModel = this.createBookingModel,
                GetBookingByIdResponse = this.GetBookingByIdResponse
            }));
            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
        }
        finally
        {
            // This runs on success, validation exit, early return and exception alike, so the
            // loader is never left on by this method.
            this.LoaderSecond = false;
        }
    }

    /// <summary>
    /// Checks the pickup time, delivery date and delivery time in that order, and shows the message
    /// for the first one missing. When all are set, it opens step five with changeTwo through
    /// changeFour visible, then binds the authorized users.
    /// </summary>
    protected async Task SetSlot()
    {
        try
        {
            if (string.IsNullOrEmpty(this.createBookingModel.PickupTime))
            {
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["selectPickupTime"]));
            }
            else
            {
                // DropOffDate is nullable, so a missing date is caught by HasValue rather than by
                // a string check.
                DateTime? dropOffDate = this.createBookingModel.DropOffDate;
                if (!dropOffDate.HasValue)
                {
                    this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["selectDeliveryDate"]));
                }
                else if (string.IsNullOrEmpty(this.createBookingModel.DropOffTime))
                {
                    this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["selectDeliveryTime"]));
                }
                else
                {
                    this.displayTwo = "none";
                    this.displayThree = "none";
                    this.displayFour = "none";
                    this.displayFive = "block";
                    this.displaySix = "none";
                    this.displaySeven = "none";
                    this.displayEight = "none";
                    this.displayNine = "none";
                    this.changeTwo = "block";
                    this.changeThree = "block";
                    this.changeFour = "block";
                    this.changeFive = "none";
                    this.changeSix = "none";
                    this.changeSeven = "none";
                    this.changeEight = "none";
                    this.changeNine = "none";
                    // Authorized users are bound after the panel switch, so step five is already
                    // the visible step while they load.
                    await this.BindAuthorizedUsers();
                }
            }
        }
        catch (Exception ex)
        {
            // Unlike the other handlers, this log records only the action name and no model
            // snapshot.
            this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, (object)nameof(SetSlot));
            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
        }
    }

    /// <summary>
    /// Validates the tyre profile and wheel location, patches them onto the current booking, and
    /// opens step nine with changeTwo through changeSeven visible.
    /// </summary>
    protected async Task SetWheelDetails()
    {
        // Created outside the try block so the catch block can include it in the error log.
        PatchBaseModel patchBaseModel = new PatchBaseModel();
        try
        {
            if (string.IsNullOrEmpty(this.GetBookingByIdResponse.TyreProfile))
            {
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["selectWheel"]));
            }
            else if (string.IsNullOrEmpty(this.GetBookingByIdResponse.WheelLocationType))
            {
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["selectWheelLocation"]));
            }
            else
            {
                // For the "ronyahotel" location type, a WheelLocationId is required. Without one,
                // the "wheelNotFound" message is shown and the method returns before any patch.
                if (this.GetBookingByIdResponse.WheelLocationType.ToLower() == "ronyahotel")
                {
                    int? wheelLocationId = this.GetBookingByIdResponse.WheelLocationId;
                    if (!wheelLocationId.HasValue)
                    {
                        this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["wheelNotFound"]));
                        return;
                    }
                }
                // For "tirehotel", a tierHotelModel with a non-null City is required. A null model
                // or a null City shows "addWheelHotel" and no patch is sent.
                if (this.GetBookingByIdResponse.WheelLocationType.ToLower() == "tirehotel" && (this.tierHotelModel == null || this.tierHotelModel != null && this.tierHotelModel.City == null))
                {
                    this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["addWheelHotel"]));
                }
                else
                {
                    this.LoaderSeventh = true;
                    // The patch holds three replace operations, for TyreProfile, WheelLocationType
                    // and WheelLocationId. It is serialized with Newtonsoft into PatchRequestBody.
                    JsonPatchDocument<BookingModel> patch = new JsonPatchDocument<BookingModel>();
                    patch.Replace<string>((System.Linq.Expressions.Expression<Func<BookingModel, string?>>)(e => e.TyreProfile), this.GetBookingByIdResponse.TyreProfile);
                    patch.Replace<string>((System.Linq.Expressions.Expression<Func<BookingModel, string?>>)(e => e.WheelLocationType), this.GetBookingByIdResponse.WheelLocationType);
                    patch.Replace<int?>((System.Linq.Expressions.Expression<Func<BookingModel, int?>>)(e => e.WheelLocationId), this.GetBookingByIdResponse.WheelLocationId);
                    string patchRequestBody = JsonConvert.SerializeObject(patch);
                    patchBaseModel.ActionName = "Patch";
                    patchBaseModel.PageName = this.pageName;
                    patchBaseModel.PatchRequestBody = patchRequestBody;
                    // The patch is sent for BookingId, so SetService must have set that id first.
                    // Success sets checkConfirmWheel. A failed result shows no message, and the
                    // form still moves on to step nine.
                    if ((await this.BookingService.GarageAppointmentDateTime<int>(patchBaseModel, this.BookingId)).Succeeded)
                        this.checkConfirmWheel = true;
                    this.LoaderSeventh = false;
                    this.displayTwo = "none";
                    this.displayThree = "none";
                    this.displayFour = "none";
                    this.displayFive = "none";
                    this.displaySix = "none";
                    this.displaySeven = "none";
                    this.displayEight = "none";
                    this.displayNine = "block";
                    this.changeTwo = "block";
                    this.changeThree = "block";
                    this.changeFour = "block";
                    this.changeFive = "block";
                    this.changeSix = "block";
                    this.changeSeven = "block";
                    this.changeEight = "none";
                    this.changeNine = "none";
                }
            }
        }
        catch (Exception ex)
        {
            // The log records the booking id and the patch model built so far, which still has an
            // empty body if the failure came before the patch was serialized.
            this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, (object)nameof(SetWheelDetails), JsonHelper.ToJson(new
            {
                BookingId = this.BookingId,
                patchBaseModel = patchBaseModel
            }));
            this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
        }
    }
}
