/*
 * Blazor page logic for booking a service for a fleet vehicle, run as three steps. First a
 * postcode is checked for service coverage. Then a licence plate is searched among the user's
 * company vehicles. Finally a chosen vehicle's mileage is checked before booking starts. A
 * successful postcode lookup must come before the plate search, and selecting a vehicle must come
 * before startBooking. Shared fields carry the postcode, the selected vehicle, the pending
 * BookingId and the CSS display flags that switch between steps. Delete and cancel each open a
 * confirmation dialog whose callback calls the service and re-runs the plate search to refresh the
 * list.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Common;
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using Fleet.Services.Interface;
using Application.Models;
using System.Net;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Fleet.Helper;
using System.Security;
using Fleet.Constants;
using System.Linq;
using System.Security.Cryptography;
using static System.Net.WebRequestMethods;
using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using System.Text.RegularExpressions;

namespace Fleet.Pages.FleetBookings
{
    public class BookServiceBase : ComponentBase
    {
        #region Inject
        [Inject]
        ICompanyVehicleService CompanyVehicleService { get; set; }

        [Inject]
        ILogger<BookServiceBase> Logger { get; set; }

        [Inject]
        ISessionStorageService SessionStorage { get; set; }

        [Inject]
        IAddressService AddressService { get; set; }

        [Inject]
        NavigationManager NavigationManager { get; set; }

        [Inject]
        public Fleet.StateManagement.GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject]
        IBookingService BookingService { get; set; }

        /// <summary>
        /// Not injected; OnInitializedAsync builds it from the localizer, and every notification
        /// below formats its message through it.
        /// </summary>
        DisplayHelper DisplayHelper { get; set; }
        #endregion Inject

        #region Public Members

        /// <summary>
        /// Not assigned anywhere in this class.
        /// </summary>
        public BookingModel GetBookingByIdResponse { get; set; } = new();
        protected string RecordMileage { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; }
        public bool IsBookingCancelConfirmDialogVisible { get; set; }
        #endregion Public Members

        #region Public Events
        /// <summary>
        /// Reassigned by DeleteBooking on each request so the delete dialog's answer reaches
        /// DeleteBookingUserResponse.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        /// <summary>
        /// Reassigned by CancelBooking on each request so the cancel dialog's answer reaches
        /// CancelBookingUserResponse.
        /// </summary>
        public EventCallback<bool> CancelBookingResponse { get; set; }

        #endregion Public Events

        #region Private Members

        /// <summary>
        /// Shared request context: each service call overwrites PageName and ActionName before
        /// using it, except the cancel flow, which builds its own.
        /// </summary>
        private BaseModel baseModel = new();
        private string pageName = "Book Service";

        #endregion Private Members

        #region Protected Members 
        protected bool Loader;
        protected string postCode;
        /// <summary>
        /// The display strings hold CSS display values: displayOne shows the search step and
        /// displayTwo the selected-vehicle step, and startBooking hides all three.
        /// </summary>
        protected string displaySelectCar = "block";
        protected string? CarPlateNumber;
        protected string displayOne = "block";
        protected string displayTwo = "none";
        /// <summary>
        /// True picks the with-concierge service, false the without-concierge one;
        /// GetPostCodeDetails resets it from the postcode's coverage.
        /// </summary>
        protected bool selectedServiceType = true;
        protected string AspNetUserId = string.Empty;
        protected DefaultPostalCodeModel defaultPostalCodeModel = new();
        protected List<CompanyVehicleModelList> companyVehicleModelLists = new();
        protected CompanyVehicleModelList companyVehicleModelList = new();
        /// <summary>
        /// Booking targeted by the delete and cancel dialogs, or the in-cart booking of the
        /// selected vehicle; null once a delete or cancel succeeds.
        /// </summary>
        protected int? BookingId = null;
        protected bool bookingServiceForCar = false;
        /// <summary>
        /// Set only by RecordMileageChangeHandler through int.TryParse; zero means no usable
        /// mileage, which startBooking rejects.
        /// </summary>
        private int Mileage = 0;
        #endregion Protected Members 

        #region Protected Events
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Gives the empty selected vehicle a status object so markup reading BookingStatus
                // before any selection has one to read.
                companyVehicleModelList.BookingStatus = new BookingStatusModel();
                // The user id read from session storage is passed to the vehicle search to limit
                // results to this user's vehicles.
                var aspNetUserRes = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                AspNetUserId = aspNetUserRes;
                
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Runs when the postcode input changes: drops the earlier lookup and vehicle results, so
        /// SearchCarDetails needs a fresh GetPostCodeDetails first.
        /// </summary>
        protected async Task clearPostcodeDetails(string value)
        {
            postCode = value;
            defaultPostalCodeModel = new DefaultPostalCodeModel();
            companyVehicleModelLists = new List<CompanyVehicleModelList>(); ;
        }

        protected async Task GetPostCodeDetails()
        {
            try
            {
                // The finally block clears Loader on every exit path, including the early return
                // for a blank postcode.
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetPostCodeDetails";
                selectedServiceType = true;
                // Whitespace-only input counts as blank, and the trimmed postcode is what is sent.
                if (!string.IsNullOrEmpty(postCode) && !string.IsNullOrEmpty(postCode.Trim()))
                {
                    IResult<DefaultPostalCodeModel> res = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, postCode.Trim(), "B2B");
                    
                    // A lookup result is kept only if at least one concierge flag is true. A
                    // result with neither flag true falls to the message branches, leaving
                    // defaultPostalCodeModel unchanged.
                    if (res != null && res.Data != null && ((res.Data.IswithConcierge != null && res.Data.IswithConcierge == true) || (res.Data.IswithoutConcierge != null && res.Data.IswithoutConcierge == true)))
                    {
                        defaultPostalCodeModel = res.Data;
                    }
                    else if (res != null && res.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(res.Messages[0]));
                    }
                    else
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
                    return;
                }
                // Switches the default to without-concierge only when concierge is not offered
                // (null or false) and without-concierge is. For example, IswithConcierge=null and
                // IswithoutConcierge=true gives false; both true keeps true.
                if (defaultPostalCodeModel != null && (defaultPostalCodeModel.IswithConcierge == null || (defaultPostalCodeModel.IswithConcierge != null && defaultPostalCodeModel.IswithConcierge == false)) && defaultPostalCodeModel.IswithoutConcierge == true)
                {
                    selectedServiceType = false;
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { postCode = postCode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Enter in the postcode box runs the same lookup as the button; the key name is compared
        /// case-insensitively.
        /// </summary>
        protected async Task KeyHandlerPostcode(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await GetPostCodeDetails();
            }
        }

        /// <summary>
        /// Enter in the plate box runs SearchCarDetails.
        /// </summary>
        protected async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await SearchCarDetails();
            }
        }

        /// <summary>
        /// Also re-run after a successful delete or cancel to refresh the vehicle list, which
        /// depends on postCode and CarPlateNumber still being set.
        /// </summary>
        protected async Task SearchCarDetails()
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "SearchCarDetails";
                if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
                    return;
                }
                // A non-empty City is the sign that GetPostCodeDetails succeeded for the current
                // postcode.
                if (defaultPostalCodeModel == null || (defaultPostalCodeModel != null && string.IsNullOrEmpty(defaultPostalCodeModel.City)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterVelidPostcode"]));
                    return;
                }
                if (string.IsNullOrEmpty(CarPlateNumber) || string.IsNullOrEmpty(CarPlateNumber.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterCarPlateno"]));
                    return;
                }

                var carplateList = await CompanyVehicleService.GetVehicleList<CompanyVehicleModelList>(baseModel, CarPlateNumber.Trim(), AspNetUserId);
                // The list is replaced before Succeeded is checked, so markup shows exactly what
                // the service returned.
                companyVehicleModelLists = carplateList.Data;

                // Success with zero vehicles shows "no record"; a failed call instead shows the
                // service's first message, if any.
                if (carplateList.Succeeded && companyVehicleModelLists.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["noRecordFound"]));
                    return;
                }

                if (carplateList != null && !carplateList.Succeeded && carplateList.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(carplateList.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { CarPlateNumber = CarPlateNumber }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Runs when a vehicle row is picked; it is refused if no manager is assigned or the
        /// contract has ended.
        /// </summary>
        protected async Task bookServiceForCar(CompanyVehicleModelList model)
        {

            if (string.IsNullOrEmpty(model.ManagerName) || string.IsNullOrEmpty(model.ManagerName.Trim()))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["assignVehicle"]));
                return;
            }
            // A contract ending today is still accepted, since only dates before DateTime.Today
            // are refused; the end date is shown as dd-MM-yyyy.
            if (model.ContractEndDate != null && model.ContractEndDate < DateTime.Today)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["endedContractDate"] + model.ContractEndDate?.ToString("dd-MM-yyyy") + "."));
                return;
            }
            // Clears any mileage entered for a previously selected vehicle so startBooking can't
            // reuse it.
            RecordMileage = String.Empty;
            Mileage = 0;
            companyVehicleModelList = model;
            CarPlateNumber = companyVehicleModelList.LicensePlateNumber;
            // The "incart" status is compared case-insensitively; any other status leaves
            // BookingId as it was.
            if (companyVehicleModelList.BookingStatus != null && companyVehicleModelList.BookingStatus.StatusCode != null && companyVehicleModelList.BookingStatus.StatusCode.ToLower() == "incart")
            {
                BookingId = companyVehicleModelList.BookingStatus.BookingId;
            }
            // The plate is kept in session storage under "CarPlateNumber" for use outside this
            // component.
            await SessionStorage.SetItemAsync("CarPlateNumber", CarPlateNumber);
            // Swaps from the search step to the selected-vehicle step.
            displayOne = "none";
            displayTwo = "block";
        }
        /// <summary>
        /// Only opens the confirmation. BookingId is stored here because the dialog callback
        /// receives only a bool, and the real delete runs in DeleteBookingUserResponse.
        /// </summary>
        protected void DeleteBooking(int? bookingId)
        {
            try
            {
                Loader = true;
                BookingId = bookingId;
                IsDeleteConfirmDialogVisible = true;
                // The callback is built with this component as receiver so the dialog's answer
                // triggers a re-render here.
                UserResponse = EventCallback.Factory.Create<bool>(this, DeleteBookingUserResponse);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeleteBooking", JsonHelper.ToJson(new { BookingId = BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Hides the dialog for either answer; only a confirmed answer calls the service. BookingId
        /// is sent as a string, and on success it is cleared and the list reloaded before the info
        /// message shows.
        /// </summary>
        public async Task DeleteBookingUserResponse(bool isConfirmed)
        {
            try
            {
                IsDeleteConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    Loader = true;
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "Delete";
                    var res = await BookingService.DeleteBooking<int>(baseModel, Convert.ToString(BookingId));
                    if (res.Succeeded)
                    {
                        BookingId = null;
                        await SearchCarDetails();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["deletedBooking"]));
                    }
                    else if (res != null && !res.Succeeded && res.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(res.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeleteBookingUserResponse", JsonHelper.ToJson(new { BookingId = BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Cancel counterpart of DeleteBooking: stores the id, opens the cancel dialog and wires
        /// its answer to CancelBookingUserResponse.
        /// </summary>
        protected void CancelBooking(int? bookingId)
        {
            try
            {
                Loader = true;
                BookingId = bookingId;
                IsBookingCancelConfirmDialogVisible = true;
                CancelBookingResponse = EventCallback.Factory.Create<bool>(this, CancelBookingUserResponse);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CancelBooking", JsonHelper.ToJson(new { BookingId = BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Uses a local BaseModel carrying the booking id in Id, not the shared field.
        /// Convert.ToInt32 turns a null BookingId into 0.
        /// </summary>
        public async Task CancelBookingUserResponse(bool isConfirmed)
        {
            BaseModel baseModel = new();
            try
            {
                IsBookingCancelConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    Loader = true;
                    baseModel.Id = Convert.ToInt32(BookingId);
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "Cancel";
                    var res = await BookingService.CancleBooking<int>(baseModel);
                    if (res.Succeeded)
                    {
                        BookingId = null;
                        await SearchCarDetails();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["bookingCancelled"]));
                    }
                    else if (res != null && !res.Succeeded && res.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(res.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CancelBookingUserResponse", JsonHelper.ToJson(new { baseModel = baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Returns to the plate search with the postcode lookup kept; bookingServiceForCar and
        /// displaySelectCar are left as they are.
        /// </summary>
        protected void ChangeNewVehicle()
        {
            CarPlateNumber = string.Empty;
            companyVehicleModelLists = new List<CompanyVehicleModelList>();
            companyVehicleModelList = new CompanyVehicleModelList();
            displayOne = "block";
            displayTwo = "none";
        }

        /// <summary>
        /// The pattern only asks for at least one digit somewhere in the input, so "12a" passes it
        /// and int.TryParse makes the real check. When TryParse fails it also sets Mileage to 0,
        /// and startBooking then rejects it.
        /// </summary>
        protected void RecordMileageChangeHandler(string value)
        {
            Regex rx = new Regex(@"\d+");
            if (rx.Match(value).Success)
            {
                if (int.TryParse(value, out Mileage))
                    RecordMileage = value;
                else
                {
                    RecordMileage = string.Empty;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterValidMileage"]));
                }
            }
            else
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterValidMileage"]));
                RecordMileage = string.Empty;
            }

        }

        /// <summary>
        /// Leaves this page for the send-booking-link page.
        /// </summary>
        protected void SendbookingLink()
        {

            var uri = $"/sendbookinglink";
            NavigationManager?.NavigateTo(uri);
        }

        /// <summary>
        /// Called from the service-type choice; overrides the default chosen by GetPostCodeDetails.
        /// </summary>
        protected void selectServiceType(bool serviceSelectedType)
        {
            selectedServiceType = serviceSelectedType;
        }
        /// <summary>
        /// Checks the entered mileage against the selected vehicle, then hides all steps and sets
        /// bookingServiceForCar.
        /// </summary>
        protected void startBooking()
        {
            if (Mileage == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterMileage"]));
                return;
            }
            // Mileage must lie between the current and the contract total, both inclusive. With
            // CurrentMileage 42000 and TotalMileageInContract 60000, 50000 passes; 41000 fails
            // here, and 61000 fails the next check.
            if (companyVehicleModelList.CurrentMileage > Mileage)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["mileageLessThan"] + companyVehicleModelList.CurrentMileage.ToString() + " km."));
                return;
            }
            if (companyVehicleModelList.TotalMileageInContract < Mileage)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(@LocalizerComman["mileageGreaterThan"] + companyVehicleModelList.TotalMileageInContract.ToString() + " km."));
                return;
            }
            // Copies the postcode and mileage onto the selected vehicle, the model carried into
            // the booking step.
            companyVehicleModelList.Postcode = postCode;
            companyVehicleModelList.EnteredMileage = Mileage;
            displaySelectCar = "none";
            displayOne = "none";
            displayTwo = "none";
            bookingServiceForCar = true;
        }

        /// <summary>
        /// Full reset back to vehicle search from the booking step, also clearing
        /// bookingServiceForCar and showing the car selector again; the postcode lookup is kept.
        /// </summary>
        protected void ChangeVehicle()
        {
            bookingServiceForCar = false;
            CarPlateNumber = string.Empty;
            companyVehicleModelLists = new List<CompanyVehicleModelList>();
            companyVehicleModelList = new CompanyVehicleModelList();
            displaySelectCar = "block";
            displayOne = "block";
            displayTwo = "none";
        }
        #endregion Protected Events
    }
}
