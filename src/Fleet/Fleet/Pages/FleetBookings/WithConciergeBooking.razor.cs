/*
 * Runs the concierge booking flow for a fleet page. ConfirmBooking checks the chosen services,
 * pickup and drop-off slots, addresses and, when a wheel service is added, the wheel storage
 * choice. It then saves the booking and calls CreateOrder only if that save succeeds; CreateOrder
 * places a pay-later order and moves to the confirmation page. GetEnableDates reloads pickup dates
 * and clears every slot choice, FindDropOffDateTime fills drop-off dates for the chosen pickup
 * date and slot, and GetExistBookingDetails loads an in-cart booking. These methods share state
 * through component fields such as createBookingModel, GetBookingByIdResponse, BookingId and
 * PickUpTimeId, and each one logs errors with a JSON snapshot.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        /// <summary>
        /// Validates the form, saves the booking through BookingService and, if the save succeeds,
        /// continues into CreateOrder while the loader stays visible.
        /// </summary>
        protected async Task ConfirmBooking()
        {
            try
            {
                // The checks run in a fixed order and stop at the first failure, so the user sees
                // only one validation message at a time.
                if (createBookingModel?.ServicePriceMatrixDetails.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectVehicle"]));
                    return;
                }
                else if (string.IsNullOrEmpty(createBookingModel.PickupTime))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPickupTime"]));
                    return;
                }
                else if (!createBookingModel.DropOffDate.HasValue)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryDate"]));
                    return;
                }
                else if (string.IsNullOrEmpty(createBookingModel.DropOffTime))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryTime"]));
                    return;
                }
                else if (createBookingModel.PickupAddressId == null || createBookingModel.PickupAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                    return;
                }
                else if (createBookingModel.DeliveryAddressId == null || createBookingModel.DeliveryAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                    return;
                }
                else if (GetBookingByIdResponse.IsWheelServiceAdded == true)
                {
                    if (string.IsNullOrEmpty(GetBookingByIdResponse.TyreProfile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectWheel"]));
                        return;
                    }
                    else if (string.IsNullOrEmpty(GetBookingByIdResponse.WheelLocationType))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectWheelLocation"]));
                        return;
                    }
                    else if (GetBookingByIdResponse.WheelLocationType.ToLower() == "ronyahotel" && GetBookingByIdResponse.WheelLocationId == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["wheelNotFound"]));
                        return;
                    }
                    else if (GetBookingByIdResponse.WheelLocationType.ToLower() == "tirehotel" && tierHotelModel == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["addWheelHotel"]));
                        return;
                    }
                    else if (tierHotelModel != null && tierHotelModel.City == null && GetBookingByIdResponse.WheelLocationType.ToLower() == "tirehotel")
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["addWheelHotel"]));
                        return;
                    }
                    else if (!checkConfirmWheel)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["confirmWheel"]));
                        return;
                    }
                }
                // The finally block clears Loader on every exit, including the early validation
                // returns above.
                Loader = true;
                // These fields are stamped just before saving, so any values the user entered for
                // them are replaced; WithOutConcierge false marks this as the concierge path.
                createBookingModel.Id = BookingId;
                createBookingModel.IsTermsPoliciesConsentAccepted = true;
                createBookingModel.PageName = pageName;
                createBookingModel.ActionName = "Put";
                createBookingModel.WithOutConcierge = false;
                // The trim helper returns the model, so its result is assigned back before the
                // update call.
                createBookingModel = WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                var result = await BookingService.UpdateBookingModel<int>(createBookingModel, createBookingModel.Id);
                // CreateOrder is awaited here, so Loader stays true until ordering has also
                // finished.
                if (result != null && result.Succeeded)
                {
                    await CreateOrder();
                }
                else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                // The log includes the whole createBookingModel so the failing request can be
                // reconstructed.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ConfirmBooking", JsonHelper.ToJson(new
                {
                    BookingId = BookingId,
                    Mileage = Mileage,
                    VehicleId = VehicleId,
                    CompanyId = CompanyId,
                    AspNetUserId = AspNetUserId,
                    createBookingModel = createBookingModel
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Builds a pay-later order from the booking's calculated amounts and opens the
        /// order-booked page for this BookingId if the order succeeds.
        /// </summary>
        protected async Task CreateOrder()
        {
            // The model is created before the try block so the catch can still log it when the
            // object initializer throws.
            OrderModel orderModel = new OrderModel();
            try
            {
                // The amounts come from GetBookingByIdResponse.CompanyCalculationDetails as last
                // loaded and are not recalculated here; the payment method and all three
                // notification flags are fixed.
                orderModel = new OrderModel()
                {
                    BookingId = this.BookingId,
                    PackageAmount = GetBookingByIdResponse.CompanyCalculationDetails.ServiceAmount,
                    TaxPercentage = GetBookingByIdResponse.CompanyCalculationDetails.TaxPercentage,
                    TotalAmount = GetBookingByIdResponse.CompanyCalculationDetails.TotalAmountIncludingTaxAndDiscount,
                    PageName = pageName,
                    ActionName = "CreateOrder",
                    PaymentMethod = "Pay Later",
                    SendEmailNotification = true,
                    SendSmsNotification = true,
                    SendOffersAndNewsLetter = true,
                    MileageSelectedForBooking = VehicleDeatail.EnteredMileage,
                    PickUpTimeSlotId = PickUpTimeId,
                    WithOutConcierge = false
                };
                orderModel = WhiteSpaceHelper.RtrimLtrim(orderModel);
                var result = await OrderService.CreateOrder<CreateOrderResponseModel>(orderModel);
                if (result.Succeeded)
                {
                    NavigationManager?.NavigateTo($"/order-booked/{BookingId}");
                }
                else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                {
                    // When the chosen slot was taken in the meantime, GetEnableDates clears the
                    // selections and reloads pickup dates, and changeSlots runs before the server
                    // message is shown.
                    if (result.Data.IsTimeSlotAlreadyTaken == true)
                    {
                        await GetEnableDates();
                        changeSlots();
                    }
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CreateOrder", JsonHelper.ToJson(new
                {
                    BookingId = BookingId,
                    Mileage = Mileage,
                    VehicleId = VehicleId,
                    CompanyId = CompanyId,
                    AspNetUserId = AspNetUserId,
                    getBookingByIdResponse = GetBookingByIdResponse,
                    orderModel = orderModel
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Asks the slot service which drop-off dates fit the current PickUpDate and PickUpTimeId,
        /// and rebuilds BindDropDate from the answer.
        /// </summary>
        protected async Task FindDropOffDateTime()
        {
            var dropOffDateRequestModel = new DropOffDateRequestModel();
            try
            {
                // The list is cleared first, so a failed or empty response leaves no stale
                // drop-off dates behind.
                BindDropDate = new List<BindDropDateModel>();
                // The pickup date is sent in yyyy-MM-dd form, and an empty string is sent when no
                // pickup date is set.
                dropOffDateRequestModel.PickUpDate = PickUpDate.HasValue ? PickUpDate?.ToString("yyyy-MM-dd") : string.Empty;
                dropOffDateRequestModel.PickUpTimeSlotId = PickUpTimeId;
                dropOffDateRequestModel.PageName = pageName;
                dropOffDateRequestModel.ActionName = "Post";
                dropOffDateRequestModel = WhiteSpaceHelper.RtrimLtrim(dropOffDateRequestModel);
                var result = await CollectionDeliveryTimeSlotService.GetDropOffDateTimeByPickUpDateTime<GetDropOffDateTimeModel>(dropOffDateRequestModel);
                if (result.Succeeded && result.Data != null)
                {
                    getDropOffDateTimeModel = result.Data;
                    foreach (var getTime in getDropOffDateTimeModel)
                    {
                        // Each returned drop-off date is converted from UTC to a local date string
                        // before it is bound.
                        BindDropDate.Add(new BindDropDateModel { DropOffDate = ConvertToDatetime.ConvertUtcToLocalDateInStringDropoff(getTime.DropOffDate) });
                    }
                    // This replaces BindDropDate with a new list instance that holds the same
                    // entries.
                    BindDropDate = BindDropDate.ToList();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "FindDropOffDateTime", JsonHelper.ToJson(new
                {
                    DropOffDateRequestModel = dropOffDateRequestModel,
                    GetDropOffDateTimeModel = getDropOffDateTimeModel,
                    BindDropDate = BindDropDate
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Reloads the selectable pickup dates, preselects the first one, and rebuilds
        /// DisabledDates.
        /// </summary>
        protected async Task GetEnableDates()
        {
            try
            {
                LoaderForth = true;

                // The slot and drop-off choices depend on the pickup date, so they are cleared on
                // the page and in createBookingModel; ConfirmBooking will reject the form until
                // they are picked again.
                this.PickUpTimeId = 0;
                this.SelectDropOffDate = null;
                this.DropOffTimeId = 0;
                createBookingModel.PickupTime = null;
                createBookingModel.DropOffDate = null;
                createBookingModel.DropOffTime = null;
                this.baseModel.PageName = pageName;
                this.baseModel.ActionName = "GetPickupDates";
                var result = await CollectionDeliveryTimeSlotService.GetPickupDates<DateTime>(this.baseModel);
                eabledDates = result.Data;
                if (eabledDates.Count > 0)
                {
                    // The first returned date becomes the pickup date, and its collection time
                    // slots are loaded at once; when no dates come back, the model's PickupDate is
                    // cleared instead.
                    this.PickUpDate = eabledDates[0];
                    createBookingModel.PickupDate = PickUpDate;
                    await BindCollectionTimeSlot();
                }
                else
                {
                    createBookingModel.PickupDate = null;
                }
                // DisabledDates is rebuilt from GetDaysBetween(min, max) on every call, whether or
                // not any pickup date was returned.
                var dateRange = GetDaysBetween(min, max);
                DisabledDates = new List<DateTime>(dateRange);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetEnableDates", JsonHelper.ToJson(new
                {
                    BookingId = BookingId,
                    Mileage = Mileage,
                    VehicleId = VehicleId,
                    CompanyId = CompanyId,
                    AspNetUserId = AspNetUserId,
                    createBookingModel = createBookingModel,
                    eabledDates = eabledDates
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // LoaderForth is cleared in finally, so the spinner stops even when loading fails.
                LoaderForth = false;
            }
        }

        /// <summary>
        /// Loads the booking for this vehicle into GetBookingByIdResponse only when the vehicle's
        /// booking status code is "incart", compared case-insensitively.
        /// </summary>
        protected async Task GetExistBookingDetails()
        {
            try
            {
                // baseModel.Id takes BookingId before it is replaced below, while the new id is
                // passed to GetByBookingId separately.
                this.baseModel.Id = BookingId;
                this.baseModel.PageName = pageName;
                this.baseModel.ActionName = "GetExistBookingDetails";
                if (VehicleDeatail != null && VehicleDeatail.BookingStatus != null && VehicleDeatail.BookingStatus.StatusCode != null && VehicleDeatail.BookingStatus.StatusCode.ToLower() == "incart")
                {
                    // The id is converted with Convert.ToInt32; a value that cannot be converted
                    // throws and ends in the catch block.
                    this.BookingId = Convert.ToInt32(VehicleDeatail.BookingStatus.BookingId);
                    var result = await BookingService.GetByBookingId<BookingModel>(this.baseModel, this.BookingId);
                    // ConfirmBooking and CreateOrder later read this response for the wheel fields
                    // and the order amounts.
                    GetBookingByIdResponse = result.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetExistBookingDetails", JsonHelper.ToJson(new
                {
                    VehicleDeatail = VehicleDeatail
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
    }
}
