#region using directive
#pragma warning disable 1591

using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Application.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Application.ModelValidation.FleetBookingValidation;
using Fleet.Services.Interface;
using Azure;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.StateManagement;
using Domain.Enums;
using CoreLibrary.Enums;
using Application.Enums;
using static Fleet.Constants.ActionProgressTag;
using Blazored.LocalStorage;

#endregion using directive


namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        private string pageName = "Create booking";

        protected CreatedBookingModel createdBookingModel = new();

        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new();

        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new();
        protected BookingAuthorizedUserModel deleteAuthorizedUserModel = new();

        protected List<ManagerAddressModel> PickupAddressModel = new();
        protected List<ManagerAddressModel> DeliveryAddressModel = new();

        protected List<ManagerAddressModel> addressesListModel = new();
        protected List<ManagerAddressModel> addressesSortListModel = new();

        protected ManagerAddressModel selectedPickupModel = new();
        protected ManagerAddressModel selectedDropoffModel = new();
        public List<MetaDataModel> TyreProfiles = new();
        public List<MetaDataModel> WheelLocation = new();
        protected List<WheelHotelModel> wheelHotelModels = new();
        protected TierHotelModel tierHotelModel = new();
        public int PageNumber { get; set; } = 1;
        protected bool checkTierHotel = true;
        protected string contryCode = "49";
        protected CollectionDeliveryTimeSlotModel CollectionTimeSlots { get; set; } = new CollectionDeliveryTimeSlotModel();
        public List<GetDropOffDateTimeModel> getDropOffDateTimeModel { get; set; } = new List<GetDropOffDateTimeModel>();

        protected List<string> BookingStatus = new();

        protected string AspNetUserId = string.Empty;

        protected bool ExistingBooking = true;
        protected string BookingBy = string.Empty;
        protected bool DisplayAllUser = true;
        protected bool TotalUserAdded = true;
        protected bool DisplayAddress = true;
        protected string NewAddressAspNetUserId = string.Empty;
        public SearchVehiclesDetailsQuery searchVehiclesDetailsQuery = new();

        protected List<DateTime> DisabledDates = new();
        private List<DateTime> eabledDates = new();

        protected bool DisableBookinglink = true;
        protected string SendBookinglinkDisplay = "none";

        public List<MetaDataModel> IDTypes = new();
        public List<MetaDataModel> DriverLicenseClasses = new();
        private DateTime min = new DateTime(DateTime.Now.Year - 3, 1, 1);
        private DateTime max = new DateTime(DateTime.Now.Year + 25, 12, 31);
        public SearchWheelHotelQuery searchWheelHotelQuery = new();
        protected bool LoaderSecond = true;

        protected string displayTwo = "block";
        protected string displayThree = "none";
        protected string displayFour = "none";
        protected string displayFive = "none";
        protected string displaySix = "none";
        protected string displaySeven = "none";
        protected string displayEight = "none";
        protected string displayNine = "none";

        protected string changeTwo = "none";
        protected string changeThree = "none";
        protected string changeFour = "none";
        protected string changeFive = "none";
        protected string changeSix = "none";
        protected string changeSeven = "none";
        protected string changeEight = "none";
        protected string changeNine = "none";
        protected List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new();

        protected BookingModel GetBookingByIdResponse = new();
        protected BookingModel BookingDetailsToDisplay = new();
        protected CreateBookingModel createBookingModel = new();
        protected string DiscountEnabled = string.Empty;
        private BaseModel baseModel = new();

        #region Bind Address When BookingTab Changes
        protected async Task BindAddress()
        {
            try
            {
                LoaderSixth = true;

                createBookingModel.PickupAddressId = null;
                createBookingModel.DeliveryAddressId = null;

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(BindAddress);
                if (!string.IsNullOrEmpty(GetBookingByIdResponse.AspnetUserId))
                {
                    BookingBy = "Employee";
                    var requestResult = await EmployeeAddressService.ByCustomerId<ManagerAddressModel>(baseModel, GetBookingByIdResponse.AspnetUserId);
                    PickupAddressModel = requestResult.Data;
                    DeliveryAddressModel = requestResult.Data;
                    addressesListModel = requestResult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                }
                else if (!string.IsNullOrEmpty(GetBookingByIdResponse.ManagerAspnetUserId) && GetBookingByIdResponse.IsManagerOwnedCar != null && GetBookingByIdResponse.IsManagerOwnedCar == true)
                {
                    BookingBy = "Manager";
                    var requestResult = await ManagerAddressService.GetByManagerId<ManagerAddressModel>(baseModel, GetBookingByIdResponse.ManagerAspnetUserId);
                    PickupAddressModel = requestResult.Data;
                    DeliveryAddressModel = requestResult.Data;
                    addressesListModel = requestResult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                }
                else
                {
                    BookingBy = "AuthorizedUser";
                    var requestResult = await AuthorizedAddressService.GetByBookingId<ManagerAddressModel>(baseModel, BookingId);
                    PickupAddressModel = requestResult.Data;
                    DeliveryAddressModel = requestResult.Data;
                    addressesListModel = requestResult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                }

                SelectPickUpAddress(PickupAddressModel?.Where(m => m.IsPickUpDefault == true)?.FirstOrDefault());
                SelectDeliveryAddress(DeliveryAddressModel?.Where(m => m.IsDeliveryDefault == true)?.FirstOrDefault());

                if (addressesListModel.Count()==0)
                {
                    CallAddAddress();

                }
            }
            catch (Exception e)
            {
                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindAddress), JsonHelper.ToJson(new { BookingId, Mileage, VehicleId, CompanyId, AspNetUserId, createBookingModel }));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                LoaderSixth = false;
            }
        }
        #endregion

 

        #region Wheel Location
        protected async Task GetWheelLocationAddress()
        {
            IsReplacementMobilityServiceSelected = GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");

        }
        private void CheckReplacementMobilityServiceSelected()
        {
            IsReplacementMobilityServiceSelected = GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");

        }
        protected async Task GetTierLocationAddress()
        {
        }

        protected async void OnWheeLocationChange(string WheelLocationType)
        {
            createBookingModel.WheelLocationType = WheelLocationType;
            GetBookingByIdResponse.WheelLocationType = (WheelLocationNeededTypes)Enum.Parse(typeof(WheelLocationNeededTypes), WheelLocationType);
            await GetWheelLocationAddress();
            if (GetBookingByIdResponse.WheelLocationType == WheelLocationNeededTypes.AtPartner)
            {
                checkTierHotel = true;
            }
            StateHasChanged();

        }
        protected void AddTierAddress()
        {
            EditTier = string.Empty;
            checkTierHotel = false;
        }
        protected void UpdateTierHotel()
        {
            EditTier = "Update";
            checkTierHotel = false;
        }


        protected void DeleteTierHotel()
        {
            try
            {
                IsDeleteConfirmDialogVisible = true;
                UserResponse = EventCallback.Factory.Create<bool>(this, CancelTierHotel);
                StateHasChanged();
            }
            catch (Exception e)
            {
                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteTierHotel), JsonHelper.ToJson(new { BookingId }));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
        }
        public async Task CancelTierHotel(bool isConfirmed)
        {
            try
            {

                if (isConfirmed == true)
                {
                    IsDeleteConfirmDialogVisible = false;
                    UserResponse = EventCallback.Factory.Create<bool>(this, CancelTierHotel);
                    baseModel.PageName = pageName;
                    baseModel.ActionName = nameof(CancelTierHotel);
                    var tierReq = await WheelStorageHotelRequestService.EditStatus<WheelHotelModel>(baseModel, GetBookingByIdResponse.TierHotelId.GetValueOrDefault());
                    if (tierReq.Succeeded)
                    {
                        var getTier = tierReq.Data;
                        if (getTier.WheelStorageHotelActionStatus == WheelHotelActionStatusTypes.Canceled.ToString())
                        {
                            GetBookingByIdResponse.TierHotelAddress = string.Empty;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage("WheelStorageHotelActionType", "TierHotel", "InCanceled", isSingular: false), NotificationValueType.Success);

                        }
                    }
                }
                else
                {
                    IsDeleteConfirmDialogVisible = false;
                    UserResponse = EventCallback.Factory.Create<bool>(this, CancelTierHotel);
                    StateHasChanged();
                }
            }
            catch (Exception e)
            {
                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelTierHotel));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
        }
        protected async Task CloseTeir()
        {
            checkTierHotel = true;
            await GetTierLocationAddress();
        }
        protected void selecedHotelAddress(int dranerixHotelId)
        {
            GetBookingByIdResponse.WheelLocationId = dranerixHotelId;
            createBookingModel.WheelLocationId = dranerixHotelId;
        }
        protected async Task SetWheelDetails()
        {
            await GetWheelLocationAddress();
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
        }

        protected void changeWheelDetails()
        {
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
        }
        #endregion

        #region Erp Order
        protected async Task SetERPOrder()
        {
            await UpdateDisplay();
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
            changeSeven = "block";
            changeEight = "block";
            changeNine = "none";
        }

        protected void changeERPOrder()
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
            changeSeven = "block";
            changeEight = "block";
            changeNine = "none";
        }
        #endregion

        protected async Task ConfirmBooking()
        {
            IsReplacementMobilityServiceSelected = GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");

        }



        public async Task CreateOrder()
        {
            try
            {
                await PopUpHelper.ShowLoaderAsync(JSRuntime);
                LoaderSecond = true;
                createBookingModel.BookingId = BookingId;
                createdBookingModel.AspNetUserId = AspNetUserId;

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(CreateOrder);
                var checkValidation = OrderCheckValidationExtension.CheckValidation(createBookingModel);

                if (!checkValidation)
                {
                    return;
                }
                if (CurrentStatus == BookingStatuTypes.Created.ToString())
                {
                    await PopUpHelper.ShowLoaderAsync(JSRuntime);
                    if (createBookingModel != null && createBookingModel.PickupAddressId == null)
                    {
                        createBookingModel.PickupAddressId = PickupAddressModel.FirstOrDefault(x => x.IsPickUpDefault == true)?.AddressId;
                    }
                    if (createBookingModel != null && createBookingModel.DeliveryAddressId == null)
                    {
                        createBookingModel.DeliveryAddressId = DeliveryAddressModel.FirstOrDefault(x => x.IsDeliveryDefault == true)?.AddressId;
                    }

                    var createBookingResponse = await bookingViewModel.CreateBooking(nameof(CreateOrder), createBookingModel: createBookingModel);

                    await ComponentStateChanged();

                    if (createBookingResponse != null && createBookingResponse.Succeeded)
                    {
                        ValueStateManagement.IsBookingCompleteWithoutStatusChange = false;
                        if (createdBookingModel != null && GetBookingByIdResponse != null && GetBookingByIdResponse.Company != null && GetBookingByIdResponse.Company.SMSSendOnJobBooked == true && !string.IsNullOrEmpty(GetBookingByIdResponse.Customer.CustomerPhoneNumber) && string.IsNullOrEmpty(createBookingModel.PickupDate))
                        {
                            var messageToDisplay = $"";
                            string firstTimeCompanyNote = $"";
                            normalizeBarrierMessage = $"";

                            if (GetBookingByIdResponse.ServiceDate == null)
                            {
                                messageToDisplay = "Hello {user}, your booking no {bookingNumber} {companyNoteBeforeServiceDate}{firstTimeCompanyNote}Please add a time for wheels to be brought in or come pick wheels up from the booking details and any location changes needed.{companyNoteAfterServiceDate}";

                            }
                            if (GetBookingByIdResponse.PickUpAddress.Fleet.FleetMasterId == 3)
                            {
                                if (GetBookingByIdResponse.NormalizeBarrierRide == true)
                                {
                                    normalizeBarrierMessage = $"The vehicle {GetBookingByIdResponse.VehicleUniqueNo} has a Normalized Barrier. Please be on time so that the customers booked time of {GetBookingByIdResponse.ServiceTime.GetValueOrDefault().ToString("hh:mm tt")} is maintained-";
                                }
                                else
                                {
                                    normalizeBarrierMessage = "";
                                }
                            }
                            if (GetBookingByIdResponse.ServiceDate != null)
                            {
                                if (GetBookingByIdResponse.PickUpAddress.Fleet.FleetMasterId == 3)
                                {
                                    if (GetBookingByIdResponse.NormalizeBarrierRide == true)
                                    {
                                        normalizeBarrierMessage = $"The vehicle {GetBookingByIdResponse.VehicleUniqueNo} has a Normalized Barrier. Please be on time so that the customers booked time of {GetBookingByIdResponse.ServiceTime.GetValueOrDefault().ToString("hh:mm tt")} is maintained-";
                                    }
                                    else
                                    {
                                        normalizeBarrierMessage = "";
                                    }
                                }
                                messageToDisplay = "Hello {user}, your booking no {bookingNumber} {companyNoteBeforeServiceDate}{firstTimeCompanyNote}Our mobile service team will be on location at {serviceDateTime} to collect the replacement wheels from the pickup location and take you to your replacement vehicle. Please note that our response times may vary from the time listed above and is dependent on the level of demand for roadside assistance at the time of your breakdown. This is the vendor responsible for collection from your existing Wheel storage supplier{normalizeBarrierMessage}{companyNoteAfterServiceDate}";
                            }
                            if (!string.IsNullOrEmpty(GetBookingByIdResponse.Company.CompanyNote) && GetBookingByIdResponse.Company.CompanyNote.ToLower().Contains("pickup point barrier may be closed".ToLower()))
                            {
                                firstTimeCompanyNote = " " + GetBookingByIdResponse.Company.CompanyNote + ". ";
                            }
                            var bookingLink = $"{apiSettingOptions.ClientURL}/{AccountUrls.CreateBookingPlusCONo}?userId={encryptionHelper.Encrypt(GetBookingByIdResponse.ERPOrderAspNetUserId)}&bookingId={encryptionHelper.Encrypt(GetBookingByIdResponse.BookingId.ToString())}";
                            if (GetBookingByIdResponse.PickUpAddress.Fleet.FleetMasterId == 7)
                            {
                                bookingLink = $"{apiSettingOptions.ClientURL}/{AccountUrls.CreateMinibusBookingPlusCONo}?userId={encryptionHelper.Encrypt(GetBookingByIdResponse.ERPOrderAspNetUserId)}&bookingId={encryptionHelper.Encrypt(GetBookingByIdResponse.BookingId.ToString())}";
                            }
                            messageToDisplay = messageToDisplay.Replace("{bookingNumber}", GetBookingByIdResponse.BookingId.ToString()).Replace("{user}", GetBookingByIdResponse.Customer.FullName).Replace("{companyNoteBeforeServiceDate}", string.IsNullOrEmpty(GetBookingByIdResponse.Company.CompanyNote) ? "" : GetBookingByIdResponse.Company.CompanyNote + " . ").Replace("{companyNoteAfterServiceDate}", string.IsNullOrEmpty(TableServiceHelper.ServiceMessageForJobBooked(GetBookingByIdResponse.JsonData)) ? "" : TableServiceHelper.ServiceMessageForJobBooked(GetBookingByIdResponse.JsonData)).Replace("{firstTimeCompanyNote}", firstTimeCompanyNote).Replace("{normalizeBarrierMessage}", normalizeBarrierMessage).Replace("{serviceDateTime}", Convert.ToDateTime($"{GetBookingByIdResponse.ServiceDate.GetValueOrDefault().ToString("dd/MM/yyyy")} {GetBookingByIdResponse.ServiceTime.GetValueOrDefault().ToString("hh:mm tt")}").ToLocalTime().ToString("ddd, dd MMM yyyy HH:mm tt"));
                            if (messageToDisplay.Contains('\''))
                            {
                                messageToDisplay = messageToDisplay.Replace("\'", "\\'");
                            }
                            var mobileNumber = contryCode + GetBookingByIdResponse.Customer.CustomerPhoneNumber;
                            _ = JSRuntime.InvokeAsync<string>("SendWhatsAppMessageAsync", "sendWhatsAppCloudMessage", mobileNumber, GetBookingByIdResponse.Customer.FullName, messageToDisplay, apiSettingOptions.WhatsAppCloudAccessToken, bookingLink,GetBookingByIdResponse.BookingId);

                        }
                        GetBookingByIdResponse.NormalizeBarrierRide = BarrierTypes.NormalizeBarrierRideTypes.Yes == (BarrierTypes.NormalizeBarrierRideTypes)createBookingModel.HasNormalizedBarrier;
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(ComponentTypes.Booking.Value(), updateType: UpdateTypes.BookingCreated.Value(), isSingular: false), NotificationValueType.Success);
                        CurrentStatus = BookingStatuTypes.Created.ToString();
                        await ProvideStateChange();
                    }
                    else
                    {
                        ValueStateManagement?.NotificationComponent?.Show(createBookingResponse.Messages.FirstOrDefault(), NotificationValueType.Error);

                    }
                }
            }
            catch (Exception e)
            {

                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CreateOrder), JsonHelper.ToJson(new {Mileage, VehicleId, CompanyId, AspNetUserId, createBookingModel }));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                await PopUpHelper.HideLoaderAsync(JSRuntime);
            }
        }
                 
        public async Task IDCardTypes()
        {
            try
            {
                LoaderSecond = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(IDCardTypes);
                var requestResult = await IdTypeService.ByEntityTypeId(baseModel, (int)EntityTypes.CustomerIdType);

                if (requestResult.Succeeded)
                {
                    if (requestResult.Data != null)
                    {
                        IDTypes = requestResult.Data;
                    }

                }
            }
            catch (Exception e)
            {

                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(IDCardTypes));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                LoaderSecond = false;
            }

        }

        private async Task<bool> CheckPostCode(string postCode)
        {
            try
            {
                LoaderSixth = true;

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(CheckPostCode);
                var requestResult = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, postCode, "B2B");
                if (requestResult != null && requestResult.Succeeded && requestResult.Data != null)
                {
                    if (requestResult.Data.IswithConcierge != null)
                    {
                        if (requestResult.Data.IswithConcierge == true)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {

                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCityStateCountryFromPostCode), JsonHelper.ToJson(new {  postCode }));

                return false;
            }
            finally
            {
                LoaderSixth = false;
            }
        }
    }
}
