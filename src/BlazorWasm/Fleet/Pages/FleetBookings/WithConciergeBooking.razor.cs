using AntDesign;
using Application.Helpers;
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary;
using CoreLibrary.Authorization;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Pages.Bookings;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Fleet.ViewModels;
using Infrastructure.Constants;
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
using static Fleet.Constants.CommonConstants;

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
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] public IOrderService OrderService { get; set; }
        [Inject] private IEmployeeService EmployeeService { get; set; }
        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        DisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }


        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        public EventCallback<bool> UserResponse { get; set; }

        #region "Parameters"

        protected bool Loader = false;
        protected int CompanyId = 0;
        protected int VehicleId = 0;
        protected int Mileage = 0;
        protected DateTime? PickUpDate = null;
        protected string SelectDropOffDate = null;
        protected int AddressId { get; set; } = 0;
        protected int PickUpTimeId { get; set; } = 0;
        protected int DropOffTimeId { get; set; } = 0;
        protected string UnassigedAspnetUserId = null;
        protected List<BindDropDateModel> BindDropDate { get; set; } = null;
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
        protected override async Task OnInitializedAsync()
        {
            await Load();
        }
        protected async Task Load()
        {
            try
            {
                if (ValueStateManagement.SelectedVehicleModelListData != null)
                {
                    CompanyId = (int)ValueStateManagement.SelectedVehicleModelListData.CompanyId;
                    VehicleId = ValueStateManagement.SelectedVehicleModelListData.VehicleId;
                    if (ValueStateManagement.SelectedVehicleModelListData.IsReplacementMobilityServiceSelected.HasValue)
                    {
                        IsReplacementMobilityServiceSelected = (bool)ValueStateManagement.SelectedVehicleModelListData.IsReplacementMobilityServiceSelected;
                    }
                    if (CompanyId > 0 && VehicleId > 0)
                    {
                        ResponseModel response = await MetaDataService.AuthorizedUserAsync(VehicleId, CompanyId);
                        UnassigedAspnetUserId = response.UnassignedUserId;
                    }
                    Mileage = ValueStateManagement.SelectedVehicleModelListData.Mileage;
                }
                var responseToken = await SessionStorage.GetItemAsync<KeyValuePair<string, string>>("responseToken");
                if (responseToken.Key != null && responseToken.Value != null)
                {
                    string Token = responseToken.Key;
                    string ValidateCode = responseToken.Value;
                    GetBookingByIdResponse = await BookingService.GetBookingByIdWithTokenAsync(Token, ValidateCode);
                    BookingId = GetBookingByIdResponse.BookingId ?? 0;

                }
                else
                {
                    await GetExistBookingDetails();
                }
              
                await SetGernalSetting();
                await GetEnableDates();
                await BindServices();
                contryCodes = MetaDataService.GetCountryCode(CoreLibrary.Constants.CountryCode);
                await SetService();

                await SetRemark();

                await SetSlot();

                //Bind Authorized Users
                await BindAuthorizedUsers();
                await SetPickupDropOffAddress();
                await SetPickupDeliveryUser();
                Loader = false;
                StateHasChanged();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { CompanyId, VehicleId, Mileage, PickUpDate, BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        private async Task SetGernalSetting()
        {
            var setting = await SettingService.GetGeneralSettingAsync();
            createBookingModel.CollectionDeliverySpeed = setting.CollectionDeliverySpeed;
        }
        protected async Task GetExistBookingDetails()
        {
            GetBookingByIdResponse = await OrderService.GetOrderDetailsById();
            BookingId = GetBookingByIdResponse.BookingId ?? 0;
        }
        protected async Task changeVehicle()
        {
            await ChangeVehicle.InvokeAsync();
        }
        protected async Task BindServices()
        {
            GetCompanyServiceAndPriceModelResponse = await CompanySettingService.GetServicesPricesAsync(CompanyId);
        }

        protected void ChangeSelection(GetCompanyServiceAndPriceModel model)
        {
            try
            {
                if (model.AddToCart)
                {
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
        protected async Task SetService()
        {
            int SelectedServiceCount = GetCompanyServiceAndPriceModelResponse.Count(s => s.AddToCart == true);
            if (SelectedServiceCount == 0)
            {
                ListOfServices = null;
                changeServices();
            }
            else
            {
                var SelectedService = GetCompanyServiceAndPriceModelResponse.Where(s => s.AddToCart == true).Select(x => x.ServiceName).ToArray();
                ListOfServices = SelectedService;
            }
        }
        protected void changeServices()
        {
            displayTwo = "block"; displayThree = "none"; displayFour = "none";
            displayFive = "none"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "none"; changeThree = "none"; changeFour = "none";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        protected async Task SetRemark()
        {
            if (string.IsNullOrEmpty(GetBookingByIdResponse.Remarks))
            {
                return;
            }
            createBookingModel.Remarks = GetBookingByIdResponse.Remarks;
            changeRemarks();
        }
        protected void changeRemarks()
        {
            displayTwo = "none"; displayThree = "block"; displayFour = "none";
            displayFive = "none"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "none"; changeFour = "none";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        protected async Task GetEnableDates()
        {
            string vehilceId = ValueStateManagement.SelectedVehicleModelListData.VehicleId.ToString();
            if (vehilceId != null)
            {
                eabledDates = new List<DateTime>();
                var dates = await OrderService.GetEnableDates(vehilceId, (int)VehicleServiceProviderServiceTypeId.MobilityService);
                if (dates != null)
                {
                    foreach (var sites in dates)
                    {
                        if (sites.MobilityServiceDate != null)
                        {
                            eabledDates.Add(sites.MobilityServiceDate);
                        }
                    }
                }
                StateHasChanged();
            }
        }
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
        public async Task BindCollectionTimeSlot()
        {

            await Task.Run(() =>
            {
                try
                {
                    ValueState.FleetBookingAddressModel = null;
                    NewBooking = false;
                    LoaderSixth = false;
                    LoaderFirst = true;
                    LoaderThird = false;
                    LoaderFifth = false;
                    LoaderSeventh = false;
                    StateHasChanged();
                    switch (ValueStateManagement.VehicleListCallBack)
                    {
                        case "vehicleEdit":
                            createBookingModel.PickupDate = ValueStateManagement.SelectedVehicleModelListData.EditPickupDateTime;
                            createBookingModel.DropOffDate = ValueStateManagement.SelectedVehicleModelListData.EditDropOffDate;
                            createBookingModel.Mileage = ValueStateManagement.SelectedVehicleModelListData.Mileage;
                            createBookingModel.UnassignedAspnetUserId = UnassigedAspnetUserId;

                            break;
                        default:
                            if (ValueStateManagement?.SelectedVehicleModelListData?.IsAllUserSelected != null)
                            {
                                createBookingModel.UnassignedAspnetUserId = (bool)ValueStateManagement.SelectedVehicleModelListData.IsAllUserSelected ? UnassigedAspnetUserId : null;
                            }

                            CompanyVehicleModelList model = GetBookingByIdResponse.VehicleDetail;
                            if (ValueStateManagement.SelectedVehicleModelListData == null)
                            {
                                ValueStateManagement.SelectedVehicleModelListData = model;
                                ValueStateManagement.SelectedVehicleModelListData.IsAllUserSelected = createBookingModel.UnassignedAspnetUserId == null ? false : true;
                                ValueStateManagement.SelectedVehicleModelListData.Mileage = model.Mileage;
                                ValueStateManagement.SelectedVehicleModelListData.EditPickupDateTime = model.MobilityDate;
                                ValueStateManagement.SelectedVehicleModelListData.EditDropOffDate = model.DropOffDate;
                                IsReplacementMobilityServiceSelected = model.IsReplacementMobilityServiceSelected;
                            }
                            createBookingModel.Mileage = model.Mileage;
                            createBookingModel.PickupDate = model.MobilityDate;
                            createBookingModel.DropOffDate = model.DropOffDate;
                            createBookingModel.IsReplacementMobilityServiceSelected = IsReplacementMobilityServiceSelected;
                            break;
                    }
                    SelectPickUpDate();

                    LoaderSixth = false;
                    LoaderFirst = false;
                    LoaderThird = true;
                    LoaderFifth = true;
                    LoaderSeventh = true;
                    StateHasChanged();
                }
                catch (Exception ex)
                {
                    LoaderSixth = false;
                    LoaderFirst = false;
                    LoaderThird = true;
                    LoaderFifth = true;
                    LoaderSeventh = true;
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindCollectionTimeSlot), JsonHelper.ToJson(new { createBookingModel, bookingAuthorizedUserModels }));
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                }
            });
        }

        protected async Task SelectPickUpDateChangedAsync(DateTime? dateChanged)
        {
            try
            {
                createBookingModel.PickupDate = createBookingModel.DropOffDate = null;
                SelectDropDateChanged(null);
                PickUpTimeId = 0;
                if (dateChanged == null)
                {
                    PickUpDate = dateChanged;

                }
                else if (dateChanged != null)
                {
                    PickUpDate = ((DateTime)dateChanged).Date;
                    createBookingModel.PickupDate = PickUpDate;
                    if (ValueStateManagement.SelectedVehicleModelListData.VehicleId > 0)
                    {
                        ResponseModel response = await OrderService.GetMobilityDropOffDate((int)ValueStateManagement.SelectedVehicleModelListData.VehicleId, (DateTime)PickUpDate, (int)VehicleServiceProviderServiceTypeId.MobilityService, ValueStateManagement.SelectedVehicleModelListData.IsReplacementMobilityServiceSelected.GetValueOrDefault(), ValueStateManagement.SelectedVehicleModelListData.VehicleHandOverTowMethodTypeId);

                        if (response.Status == (int)HttpStatusCode.OK)
                        {
                            BindDropDate = new List<BindDropDateModel>();
                            getDropOffDateTimeModel = response.DataList.ToObject<List<GetDropOffDateTimeModel>>();

                            foreach (var item in getDropOffDateTimeModel)
                            {
                                BindDropDate.Add(new BindDropDateModel
                                {
                                    MobilityServiceDate = item.DropOffDate,
                                    DateOfWeek = item.DayOfWeek,
                                    MobilityServiceDateString = TimeZoneInfo.ConvertTimeFromUtc((DateTime)item.DropOffDate, TimeZoneInfo.FindSystemTimeZoneById(ValueState.SubUsersResponse.TimeZoneRegion)).ToString("dd MMM yyyy"),
                                });
                            }

                        }

                    }
                    if (PickUpDate != null)
                    {
                        if (ValueStateManagement.SelectedVehicleModelListData.VehicleSizeId > 0)
                        {
                            var getCollectionDeliveryTimeSlotResponse = await CollectionDeliveryTimeSlotService.GetTimeSlots((int)ValueStateManagement.SelectedVehicleModelListData.VehicleSizeId, (int)VehicleServiceProviderServiceTypeId.MobilityService, (DateTime)PickUpDate, ValueState.SubUsersResponse.TimeZoneRegion);
                            if (getCollectionDeliveryTimeSlotResponse.Status == (int)HttpStatusCode.OK)
                            {
                                getPickUpTimeSlotsModel = getCollectionDeliveryTimeSlotResponse.DataList.ToObject<List<GetPickOffDateTimeSlotsModel>>();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectPickUpDateChangedAsync), JsonHelper.ToJson(new { dateChanged }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task SelectPickupTimeChangedAsync(int pickupTimeId)
        {
            var selectedTimeSlot = getPickUpTimeSlotsModel.Where(x => x.Id == pickupTimeId).First();
            createBookingModel.PickupSlotId = selectedTimeSlot.CollectionDeliveryTimeSlotId;

            PickUpTimeId = pickupTimeId;
            if (createBookingModel.PickupDate != null)
            {
                ToBindDropDate(((DateTime)createBookingModel.PickupDate).ToString("dd-MM-yyyy"));
            }
            await FindDropOffDateTime();
        }
        protected async Task FindDropOffDateTime()
        {
            LoaderForth = true;
            if (createBookingModel.DropOffDate.HasValue && createBookingModel.PickupDate != null)
            {
                SelectDropOffDate = ((DateTime)createBookingModel.DropOffDate).ToString("dd-MM-yyyy"); SelectDropDateChanged(((DateTime)createBookingModel.DropOffDate).ToString("dd-MM-yyyy"));
                if (createBookingModel.DropOffSlotId.HasValue)
                {
                    DropOffTimeId = (int)createBookingModel.DropOffSlotId; await SelectDropTimeChanged(DropOffTimeId);
                }
            }
            LoaderForth = false;
        }
        protected void SelectDropDateChanged(string dateChanged)
        {
            try
            {
                LoaderForth = true;
                createBookingModel.DropOffTime = null;
                BindDropTime = new List<DropOffTimeSlots>();
                DropOffTimeId = 0;
                if (string.IsNullOrEmpty(dateChanged))
                {
                    SelectDropOffDate = dateChanged;
                }
                else
                {
                    DateTime mobilityDate = DateTime.ParseExact(dateChanged, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                    SelectDropOffDate = dateChanged;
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
                BindDropTime = BindDropTime.ToList();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ToBindDropTime), JsonHelper.ToJson(new { BindDropTime, getDropOffDateTimeModel, dateChanged }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task SelectDropTimeChanged(int TimeId)
        {
            if ((TimeId == 0 || TimeId == null) && BindDropTime != null && BindDropTime.Count > 0)
            {
                TimeId = BindDropTime.OrderBy(x => x.SortBy).Select(s => s.Id).FirstOrDefault();
            }
            if (TimeId > 0)
            {
                var selectedTimeSlot = BindDropTime.Where(x => x.Id == TimeId).First();
                createBookingModel.DropOffSlotId = selectedTimeSlot.CollectionDeliveryTimeSlotId;
                createBookingModel.DropOffTime = selectedTimeSlot.TimeSlot;
                DropOffTimeId = TimeId;
                changeSlots();
            }
            StateHasChanged();
        }
        protected async Task SetSlot()
        {
            bool? CheckUnassignedAspnetUserId = ValueStateManagement.SelectedVehicleModelListData.IsAllUserSelected;
            string _OrderDisplayId = ValueStateManagement.SelectedVehicleModelListData.EditBookingDisplayId;

            int BookinId = BookingId;
            if (CheckUnassignedAspnetUserId == true)
            {
                UnassigedAspnetUserId = createBookingModel.UnassignedAspnetUserId;
            }
            else
            {
                UnassigedAspnetUserId = null;
                createBookingModel.UnassignedAspnetUserId = null;
            }
            if (ValueStateManagement.VehicleListCallBack == "vehicleEdit")
            {
                if (_OrderDisplayId == null)
                {
                    _OrderDisplayId = BookinId.ToString();
                }
                SelectPickUpDateChangedAsync((DateTime)createBookingModel.PickupDate);
                FindDropOffDateTime();
                var getOrderDetailResponse = await OrderService.GetBookingDetailsById(Convert.ToInt32(_OrderDisplayId), BookinId);
                if (getOrderDetailResponse.Status == (int)HttpStatusCode.OK)
                {
                    BookingModel detail = getOrderDetailResponse.Data.ToObject<BookingModel>();
                    createBookingModel.Remarks = detail.Remarks;
                    changeRemarks();
                }
            }
        }
        protected void changeSlots()
        {
            displayTwo = "none"; displayThree = "none"; displayFour = "block";
            displayFive = "none"; displaySix = "none"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "block"; changeFour = "none";
            changeFive = "none"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        protected async Task BindAuthorizedUsers()
        {
            GetListResponseModel getListResponse = await BookingAuthorizedUserService.GetAllByBookingIdAsync(BookingId);
            bookingAuthorizedUserModels = getListResponse.DataList.ToObject<List<BookingAuthorizedUserModel>>();
            await MetaDataService.BindAuthorizedUsers(bookingAuthorizedUserModels, createBookingModel.UnassignedAspnetUserId == null ? false : true, CompanyId, VehicleId, createBookingModel?.UnassignedAspnetUserId);
        }
        protected async Task UpdateAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                UpdateBookingAuthorizedUserModel updateBookingAuthorizedUserModel = new()
                {
                    Pickup = _bookingAuthorizedUserModel.PickUp,
                    Delivery = _bookingAuthorizedUserModel.Delivery,
                    AspnetUserId = _bookingAuthorizedUserModel.AspnetUserId,
                    BookingId = BookingId
                };
                checkConfirmWheel = true;
                BookingAuthorizedUserModelResponse = await BookingAuthorizedUserService.UpdateBookingAuthorizedUserAsync(_bookingAuthorizedUserModel.Id, (JsonPatchDocument<UpdateBookingAuthorizedUserModel>)updateBookingAuthorizedUserModel.CreatePatch());
            }
            catch (Exception ex)
            {
                checkConfirmWheel = false;
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateAuthorizedUser), JsonHelper.ToJson(new { _bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected void AddAuthorizedUser()
        {
            bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
            DisplayAllUser = false;
        }
        protected async Task SaveUpdateAuthorizedUser()
        {
            try
            {
                if (checkConfirmWheel == true)
                {
                    checkConfirmWheel = false;
                    DisplayAllUser = true;
                    await BindAuthorizedUsers();
                    return;
                }
                if (bookingAuthorizedUserModel.AspnetUserId == null)
                {
                    DisplayAllUser = true;
                    return;
                }
                var setting = ValueState.ManagerCompanySettingsResponse;
                if (setting != null)
                {
                    if (setting.IsUserDetailRequired != true)
                    {
                        DisplayAllUser = false;
                    }
                    else
                    {
                        await SessionStorage.RemoveItemAsync(AuthorizedUserCallBack.UserListintering);
                        await SessionStorage.SetItemAsync(AuthorizedUserCallBack.UserListintering, AuthorizedUserCallBack.UserListintering);
                        if (bookingAuthorizedUserModels.Count > 1)
                        {
                            NavigationManager.NavigateTo("/FleetBookings/SummaryConcierge");
                        }
                        else
                        {
                            DisplayAllUser = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveUpdateAuthorizedUser), JsonHelper.ToJson(new { bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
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
        public async Task CancelAuthorizeUser(bool isConfirmed)
        {
            if (isConfirmed == true)
            {
                try
                {
                    GenericResponse<ValidateCodeAuthenticationRs> response = await BookingAuthorizedUserService.Delete(ValueStateManagement.SelectedVehicleModelListData.FleetId ?? 0, ValueStateManagement.SelectedVehicleModelListData.VehicleId, deleteAuthorizedUserModel.Id, BookingId);

                    if (response.Status != (int)HttpStatusCode.BadRequest)
                    {

                        ValueStateManagement.NotificationComponent.Show(new NotificationModel { Message = _localizer["deleteSuccessMessage"], NotificationType = NotificationType.Success });
                        await BindAuthorizedUsers();
                    }
                    else
                    {
                        ValueStateManagement.NotificationComponent.Show(new NotificationModel { Message = _localizer["deleteFailedMessage"], NotificationType = NotificationType.Warning });
                    }
                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteAuthorizedUser), JsonHelper.ToJson(new { withConcierge = this }));
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                }
                finally
                {
                    LoaderFifth = false;
                }
            }
            IsDeleteConfirmDialogVisible = false;
            LoaderFifth = false;
            StateHasChanged();
        }
        protected async Task CancelUpdate()
        {
            await BindAuthorizedUsers();
            DisplayAllUser = true;
        }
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
        protected async Task BindAddress()
        {
            await MetaDataService.BindManagerAddressLocalization((int)ValueStateManagement.SelectedVehicleModelListData.FleetId, (int)ValueStateManagement.SelectedVehicleModelListData.CompanyId);
            string aspNetUserId = ValueStateManagement.SelectedVehicleModelListData.AspnetUserId;
            string _OrderDisplayId = ValueStateManagement.SelectedVehicleModelListData.EditBookingDisplayId;

            int CompanyId = (int)ValueStateManagement.SelectedVehicleModelListData.CompanyId;
            PickupAddressModel = ValueState.ManagerAddresses.ToList();
            DeliveryAddressModel = ValueState.ManagerAddresses.ToList();
            if (ValueStateManagement.VehicleListCallBack == "vehicleEdit")
            {
                List<ManagerAddressModel> result = new();
                if (string.IsNullOrEmpty(_OrderDisplayId))
                {
                    _OrderDisplayId = GetBookingByIdResponse.BookingId.ToString();
                }
                int orderDisplayId = Convert.ToInt32(_OrderDisplayId);

                BookingModel result2 = GetBookingByIdResponse;
                if (result2 != null)
                {
                    if (!string.IsNullOrEmpty(aspNetUserId) && result2.ManagerAspnetUserId != aspNetUserId || !result2.PickupAddressId.HasValue && result2.PickupAddress == null)
                    {
                        ManagerAddressModel pikUpModel = new()
                        {
                            StreetAddress = result2.PickupAddress
                        };
                        result.Add(new ManagerAddressModel
                        {
                            StreetAddress = result2.PickupAddress,
                            PickupSiteContactTel = result2.PickupContactTel,
                            PickupSiteContactName = result2.PickupContactName,
                            ManagerAspnetUserId = null,
                            IsManagersOwnedCar = result2.IsManagerOwnedCar,
                            IsPickUpDefault = true,
                            IsDeliveryDefault = false,
                            Id = 0
                        });
                        selectedPickupModel = pikUpModel;
                        createBookingModel.PickupAddressId = selectedPickupModel.Id;
                    }
                    else
                    {
                        if (result2.PickupAddressId.HasValue && result.Count > 0)
                        {
                            selectedPickupModel = result.Where(r => r.Id == result2.PickupAddressId).First();
                            createBookingModel.PickupAddressId = result2.PickupAddressId;
                        }
                    }
                    if (!string.IsNullOrEmpty(aspNetUserId) && result2.ManagerAspnetUserId != aspNetUserId || !result2.DropOffAddressId.HasValue && result2.DropOffAddressId == null)
                    {
                        ManagerAddressModel dropOffModel = new()
                        {
                            StreetAddress = result2.DropOffAddress
                        };
                        result.Add(new ManagerAddressModel
                        {
                            StreetAddress = result2.DropOffAddress,
                            DeliverySiteContactTel = result2.DropOffContactTel,
                            DeliverySiteContactName = result2.DropOffContactName,
                            ManagerAspnetUserId = null,
                            IsManagersOwnedCar = result2.IsManagerOwnedCar,
                            IsPickUpDefault = false,
                            IsDeliveryDefault = true,
                            Id = 0
                        });
                        this.selectedDropoffModel = dropOffModel;
                        createBookingModel.DeliveryAddressId = this.selectedDropoffModel.Id;
                    }
                    else
                    {
                        if (result2.DropOffAddressId.HasValue && result.Count > 0)
                        {
                            selectedDropoffModel = result.Where(r => r.Id == result2.DropOffAddressId).First();
                            createBookingModel.DeliveryAddressId = result2.DropOffAddressId;
                        }
                    }
                    PickupAddressModel = result;
                    DeliveryAddressModel = result;
                }
            }
            else
            {
                ManagerAddressModel pickupModel = PickupAddressModel.Where(m => m.ManagerAspnetUserId == aspNetUserId && m.CompanyId == CompanyId || (m.ManagerAspnetUserId == null && m.CompanyId == CompanyId)).FirstOrDefault();
                ManagerAddressModel deliveryModel = DeliveryAddressModel.Where(m => m.ManagerAspnetUserId == aspNetUserId && m.CompanyId == CompanyId || (m.ManagerAspnetUserId == null && m.CompanyId == CompanyId)).FirstOrDefault();
                createBookingModel.PickupAddressId = pickupModel != null ? pickupModel.Id : null;
                createBookingModel.DeliveryAddressId = deliveryModel != null ? deliveryModel.Id : null;
                PickupAddressModel.ForEach(m => { m.IsPickUpDefault = false; });
                DeliveryAddressModel.ForEach(m => { m.IsDeliveryDefault = false; });
                SelectPickUpAddress(pickupModel);
                SelectDeliveryAddress(deliveryModel);
            }
            await MetaDataService.BindAddresses(CompanyId, VehicleId, createBookingModel?.UnassignedAspnetUserId);
        }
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
        protected void Edit(int Id)
        {
            AddressId = Id;
            DisplayAddress = false;
        }
        protected async Task Close()
        {
            await BindAddress();
            DisplayAddress = true;
        }
        protected async Task SetPickupDropOffAddress()
        {
            switch (ValueStateManagement.VehicleListCallBack)
            {
                case "vehicleEdit":
                    break;
                default:
                    break;
            }
        }
        protected void changePikupDropAddress()
        {
            displayTwo = "none"; displayThree = "none"; displayFour = "none";
            displayFive = "none"; displaySix = "block"; displaySeven = "none";
            displayEight = "none"; displayNine = "none";
            changeTwo = "block"; changeThree = "block"; changeFour = "block";
            changeFive = "block"; changeSix = "none"; changeSeven = "none";
            changeEight = "none"; changeNine = "none";
        }
        protected async Task GetTyreProfiles()
        {
            if (ValueState.TyreProfileModels == null)
            {
                GetListResponseModel getListResponse = await EmployeeService.GetTyreProfileAsync();
                List<TyreProfileModel> _tyreProfileModels = getListResponse.DataList.ToObject<List<TyreProfileModel>>();
                ValueState.TyreProfileModels = _tyreProfileModels ?? new List<TyreProfileModel>();
            }
        }
        protected async Task GetWheelLocation()
        {
            if (ValueState.TyreDriveModels == null)
            {
                GetListResponseModel getlistresponse = await EmployeeService.GetWheelLocationAsync();
                List<TyreDriveTypeModel> tyreDriveTypeModels = getlistresponse.DataList.ToObject<List<TyreDriveTypeModel>>();
                ValueState.TyreDriveModels = tyreDriveTypeModels ?? new List<TyreDriveTypeModel>();
            }
        }
        #endregion
    }
}
