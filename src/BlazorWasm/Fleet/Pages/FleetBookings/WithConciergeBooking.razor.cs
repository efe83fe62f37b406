/*
 * Code-behind for a multi-step booking page. The display and change string fields act as CSS
 * display values: each step method sets "block" on its own panel, hides the other panels, and
 * shows the "change" links of earlier steps. Service toggles edit
 * createBookingModel.ServicePriceMatrixDetails. Choosing a drop-off date clears the chosen time,
 * stores the date in UTC and rebuilds BindDropTime from getDropOffDateTimeModel. Address and
 * authorized-user handlers set selection flags and IDs on createBookingModel, or switch between
 * list and form views. Several handlers catch exceptions, log them with a JSON snapshot of the
 * relevant state, and show a generic notification.
 */
using AntDesign;
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Pages.Bookings;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] private IManagerAddressService ManagerAddressService { get; set; }
        [Inject] private IManagerService ManagerService { get; set; }
        [Inject] private ISettingService SettingService { get; set; }
        [Inject] private IAddressService AddressService { get; set; }
        [Inject] private IEmployeeAddressService EmployeeAddressService { get; set; }
        [Inject] private IWheelHotelService WheelHotelService { get; set; }
        [Inject] private IAuthorizedAddressService AuthorizedAddressService { get; set; }
        [Inject] private IBookingWheelHotelAddressService BookingWheelHotelAddressService { get; set; }
        [Inject] private IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; }
        [Inject] private ICollectionDeliveryTimeSlotService CollectionDeliveryTimeSlotService { get; set; }
        [Inject] private ILogger<WithConciergeBookingBase> Logger { get; set; }
        /// <summary>
        /// Supplies the NotificationComponent used for error and validation messages; because every
        /// call goes through null-conditionals, a missing component only suppresses the message.
        /// </summary>
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] public IOrderService OrderService { get; set; }
        [Inject] private IEmployeeService EmployeeService { get; set; }
        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        DisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }


        /// <summary>
        /// IsDeleteConfirmDialogVisible and UserResponse drive the confirmation dialog;
        /// DeleteAuthorizedUser sets both, pointing the callback at CancelAuthorizeUser.
        /// </summary>
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        public EventCallback<bool> UserResponse { get; set; }

        #region "Parameters"

        /// <summary>
        /// Loader flags are raised around work so the markup can show spinners; LoaderForth wraps
        /// drop-date handling and LoaderFifth wraps the delete prompt.
        /// </summary>
        protected bool Loader = false;
        protected int CompanyId = 0;
        protected int VehicleId = 0;
        protected int Mileage = 0;
        protected DateTime? PickUpDate = null;
        /// <summary>
        /// Holds the drop-off date string exactly as chosen (dd-MM-yyyy), or null or empty once the
        /// selection is cleared.
        /// </summary>
        protected string SelectDropOffDate = null;
        protected int AddressId { get; set; } = 0;
        protected int PickUpTimeId { get; set; } = 0;
        protected int DropOffTimeId { get; set; } = 0;
        protected string UnassigedAspnetUserId = null;
        protected List<BindDropDateModel> BindDropDate { get; set; } = null;
        /// <summary>
        /// Rebuilt by ToBindDropTime with the time slots of the selected drop-off date; emptied
        /// whenever the date changes.
        /// </summary>
        protected List<DropOffTimeSlots> BindDropTime { get; set; } = null;
        protected Dictionary<string, string> contryCodes = null;
        protected bool NewBooking = false;
        protected string[] ListOfServices = null;
        protected bool SendBookinglink = false;
        protected bool LoaderFirst = false;
        protected bool LoaderThird = false;
        protected bool LoaderForth = false;
        protected bool LoaderFifth = false;
        protected bool LoaderSixth = false;
        protected bool LoaderSeventh = false;
        protected int BookingId = 0;
        private bool checkConfirmWheel = false;
        protected string EditTier { get; set; }
        [Parameter]
        public EventCallback ChangeVehicle { get; set; }

        [Parameter]
        public CompanyVehicleModelList VehicleDeatail { get; set; }

        public int vehicleId { get; set; } = 0;
        public bool? IsReplacementMobilityServiceSelected { get; set; }

        #endregion

        #region "Methods"
        /// <summary>
        /// Forwards to the parent's ChangeVehicle callback; an unbound EventCallback completes
        /// without doing anything.
        /// </summary>
        protected async Task changeVehicle()
        {
            await ChangeVehicle.InvokeAsync();
        }
        /// <summary>
        /// A checked service appends one price-matrix entry; an unchecked one removes the first
        /// entry with the same ServiceId. Adding the same service twice yields two entries, and
        /// each uncheck removes only one. If no entry matches, FindIndex returns -1, RemoveAt
        /// throws, and the catch logs the error and notifies the user.
        /// </summary>
        protected void ChangeSelection(GetCompanyServiceAndPriceModel model)
        {
            try
            {
                if (model.AddToCart)
                {
                    // The null-conditional skips the add when createBookingModel is null, whereas
                    // the removal branch throws in that case and lands in the catch.
                    createBookingModel?.ServicePriceMatrixDetails.Add(new ServicePriceMatrixDetails
                    {
                        PriceMatrixId = model.Id,
                        ServiceId = model.ServiceId,
                        ServiceName = model.ServiceName,
                        Price = model.Price
                    });
                }
                else
                {
                    createBookingModel.ServicePriceMatrixDetails
                            .RemoveAt((createBookingModel.ServicePriceMatrixDetails.FindIndex((ServicePriceMatrixDetails s) => s.ServiceId == model.ServiceId)));
                }
                  
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ChangeSelection), JsonHelper.ToJson(new { createBookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Step two, the services panel, is the first step, so every change link is hidden here.
        /// </summary>
        protected void changeServices()
        {
            displayTwo = "block"; displayThree = "none"; displayFour = "none";
            displayFive = "none"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "none"; changeThree = "none"; changeFour = "none";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        /// <summary>
        /// Step three (remarks) is shown, with a change link back to step two only.
        /// </summary>
        protected void changeRemarks()
        {
            displayTwo = "none"; displayThree = "block"; displayFour = "none";
            displayFive = "none"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "none"; changeFour = "none";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        /// <summary>
        /// Lazily yields each day from start up to, but excluding, end, keeping start's time of
        /// day. Days whose calendar date matches any entry in eabledDates are skipped. Example:
        /// start on day 1 at 09:00 and end on day 4 at midnight gives days 1, 2 and 3 at 09:00,
        /// minus enabled ones. eabledDates is read during enumeration, not when the method is
        /// called.
        /// </summary>
        private IEnumerable<DateTime> GetDaysBetween(DateTime start, DateTime end)
        {
            for (DateTime i = start; i < end; i = i.AddDays(1))
            {
                if (!eabledDates.Any(x => x.Day == i.Day && x.Month == i.Month && x.Year == i.Year))
                {
                    yield return i;
                }
            }
        }
        protected void SelectDropDateChanged(string dateChanged)
        {
            try
            {
                // The previous time slot and its list are cleared before anything else, so a time
                // chosen for the old date can never stay attached to the new one.
                LoaderForth = true;
                createBookingModel.DropOffTime = null;
                BindDropTime = new List<DropOffTimeSlots>();
                DropOffTimeId = 0;
                // Clearing the picker only records the empty value; DropOffDate keeps its last
                // value.
                if (string.IsNullOrEmpty(dateChanged))
                {
                    SelectDropOffDate = dateChanged;
                }
                else
                {
                    // A string that is not in dd-MM-yyyy format throws FormatException here, which
                    // the catch logs.
                    DateTime mobilityDate = DateTime.ParseExact(dateChanged, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    SelectDropOffDate = dateChanged;
                    // The stored drop-off is the chosen date plus the current local time of day,
                    // converted to UTC, rather than midnight.
                    createBookingModel.DropOffDate = ConvertToDatetime.ConvertLocalDateTimeToUtc(mobilityDate.Add(DateTime.Now.TimeOfDay));
                    ToBindDropTime(dateChanged);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectDropDateChanged), JsonHelper.ToJson(new { dateChanged }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForth = false;
            }
        }
        /// <summary>
        /// Collects the time slots of every getDropOffDateTimeModel entry whose DropOffDate equals
        /// the parsed date. The parsed value is at midnight, so the comparison only matches entries
        /// with no time component. Slots from several matching entries are concatenated, and each
        /// slot is copied into a new object.
        /// </summary>
        protected void ToBindDropTime(string dateChanged)
        {
            try
            {
                BindDropTime = new List<DropOffTimeSlots>();
                foreach (var model in getDropOffDateTimeModel)
                {
                    if (DateTime.ParseExact(dateChanged, "dd-MM-yyyy", CultureInfo.InvariantCulture) == model.DropOffDate)
                    {
                        foreach (var timeSlot in model.DropOffTimeSlots)
                        {
                            BindDropTime.Add(new DropOffTimeSlots
                            {
                                Id = timeSlot.Id,
                                TimeSlot = timeSlot.TimeSlot,
                                SortBy = timeSlot.SortBy
                            });
                        }
                    }
                }
                // Replaces the list with a fresh instance holding the same slots.
                BindDropTime = BindDropTime.ToList();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ToBindDropTime), JsonHelper.ToJson(new { BindDropTime, getDropOffDateTimeModel, dateChanged }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Step four (time slots) is shown, with change links for steps two and three.
        /// </summary>
        protected void changeSlots()
        {
            displayTwo = "none"; displayThree = "none"; displayFour = "block";
            displayFive = "none"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "block"; changeFour = "none";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        /// <summary>
        /// Starts a blank authorized-user model and hides the user list so the entry form is shown
        /// instead.
        /// </summary>
        protected void AddAuthorizedUser()
        {
            bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
            DisplayAllUser = false;
        }
        /// <summary>
        /// Accepts only ASCII 0–9, so signs, spaces and other Unicode digits fail. An empty string
        /// returns true, and null throws when iterated.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Deletes nothing itself: it remembers the target user, opens the confirmation dialog and
        /// routes the answer to CancelAuthorizeUser. LoaderFifth is raised and cleared within the
        /// same synchronous call.
        /// </summary>
        protected void DeleteAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                deleteAuthorizedUserModel = _bookingAuthorizedUserModel;
                LoaderFifth = true;
                IsDeleteConfirmDialogVisible = true;
                UserResponse = EventCallback.Factory.Create<bool>(this, CancelAuthorizeUser);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteAuthorizedUser), JsonHelper.ToJson(new { deleteAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderFifth = false;
            }
        }
        /// <summary>
        /// Reloads authorized users before showing the list, so edits made in the form are replaced
        /// by the reloaded data.
        /// </summary>
        protected async Task CancelUpdate()
        {
            await BindAuthorizedUsers();
            DisplayAllUser = true;
        }
        /// <summary>
        /// Moving on requires at least one user flagged PickUp and at least one flagged Delivery;
        /// one user may hold both roles. Only then does the page open step six and load the
        /// addresses.
        /// </summary>
        protected async Task SetPickupDeliveryUser()
        {
            if (bookingAuthorizedUserModels.Where(b => b.PickUp == true).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));
                return;
            }
            if (bookingAuthorizedUserModels.Where(b => b.Delivery == true).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));
                return;
            }
            displayTwo = "none"; displayThree = "none"; displayFour = "none";
            displayFive = "none"; displaySix = "block"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "block"; changeFour = "block";
            changeFive = "block"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
            await BindAddress();
        }
        protected void changeUser()
        {
            displayTwo = "none"; displayThree = "none"; displayFour = "none";
            displayFive = "block"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "block"; changeFour = "block";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        /// <summary>
        /// AddressId 0 puts the address form into create mode. The new address belongs to the
        /// booking's own user; if there is none, it goes to the manager when the car is marked
        /// manager-owned, and otherwise to an empty owner id.
        /// </summary>
        protected void CallAddAddress()
        {
            AddressId = 0;
            if (!string.IsNullOrEmpty(GetBookingByIdResponse.AspnetUserId))
            {
                NewAddressAspNetUserId = GetBookingByIdResponse.AspnetUserId;
            }
            else
            {
                if (!string.IsNullOrEmpty(GetBookingByIdResponse.ManagerAspnetUserId) && GetBookingByIdResponse.IsManagerOwnedCar.HasValue == true && GetBookingByIdResponse.IsManagerOwnedCar.GetValueOrDefault())
                {
                    NewAddressAspNetUserId = GetBookingByIdResponse.ManagerAspnetUserId;
                }
                else
                {
                    NewAddressAspNetUserId = string.Empty;
                }
            }
            DisplayAddress = false;
        }
        /// <summary>
        /// All pickup defaults are cleared first, so at most one address is marked. A null model or
        /// an Id of 0 or less leaves every address unmarked, and PickupAddressId keeps its previous
        /// value.
        /// </summary>
        protected void SelectPickUpAddress(ManagerAddressModel pickupModel)
        {
            try
            {
                PickupAddressModel.ForEach(m => { m.IsPickUpDefault = false; });

                if (pickupModel != null && pickupModel.Id > 0)
                {
                    createBookingModel.PickupAddressId = pickupModel.Id;
                    selectedPickupModel = pickupModel;
                    pickupModel.IsPickUpDefault = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectPickUpAddress), JsonHelper.ToJson(new { BookingId, Mileage, VehicleId, CompanyId, AspNetUserId, createBookingModel, pickupModel, selectedPickupModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Mirrors SelectPickUpAddress for delivery: the flags are reset, then the chosen address
        /// with a positive Id becomes DeliveryAddressId and the only default.
        /// </summary>
        protected void SelectDeliveryAddress(ManagerAddressModel deliveryModel)
        {
            try
            {
                DeliveryAddressModel.ForEach(m => { m.IsDeliveryDefault = false; });
                if (deliveryModel != null && deliveryModel.Id > 0)
                {
                    createBookingModel.DeliveryAddressId = deliveryModel.Id;
                    selectedDropoffModel = deliveryModel;
                    deliveryModel.IsDeliveryDefault = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectDeliveryAddress), JsonHelper.ToJson(new { deliveryModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// A non-zero AddressId opens the address form in edit mode for that record.
        /// </summary>
        protected void Edit(int Id)
        {
            AddressId = Id;
            DisplayAddress = false;
        }
        /// <summary>
        /// Addresses are reloaded before the list is shown again, so additions or edits made in the
        /// form appear.
        /// </summary>
        protected async Task Close()
        {
            await BindAddress();
            DisplayAddress = true;
        }
        /// <summary>
        /// Returns to step six (pickup and delivery addresses) without the authorized-user checks
        /// that SetPickupDeliveryUser applies, and without reloading addresses.
        /// </summary>
        protected void changePikupDropAddress()
        {
            displayTwo = "none"; displayThree = "none"; displayFour = "none";
            displayFive = "none"; displaySix = "block"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "block"; changeFour = "block";
            changeFive = "block"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        #endregion
    }
}
