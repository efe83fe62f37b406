/*
 * Drives the concierge step of a vehicle service booking: the user picks an appointment date,
 * pickup and drop-off slots, pickup and delivery addresses and authorized users, then submits. On
 * load it reads wizard state from session storage, marks it incart, loads the booking, and derives
 * the service id list, the users, the addresses and the earliest date. A chosen date first needs a
 * garage for the postcode before pickup slots are fetched, and a pickup slot then yields same-day
 * drop-off slots. Handlers share state through the fields, and SubmitCart saves the slot, the
 * nearest garage and the addresses in that order, stopping at the first failure.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Resources.Common;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using Infrastructure.Managers;
using Telerik.Blazor.Components;

namespace Fleet.Pages.CreateBooking
{
    /// <summary>
    /// Holds the page state and the handlers the component calls. Handlers that talk to services
    /// mostly follow one pattern: set a loader flag, build a request model carrying PageName and an
    /// action name, await the service, and on an exception log it and show a generic notification,
    /// clearing the loader in finally.
    /// </summary>
    public class CALLALIODynamicBookingGarageForConciergeBase : ComponentBase
    {
        /// <summary>
        /// Booking loaded in OnInitializedAsync. Its EmployeeDetail, ManagerDetail and
        /// IsManagerOwnedCar decide whose addresses and user records are used, and SaveRemark edits
        /// and patches its Remarks in place.
        /// </summary>
        protected BookingModel bookingModel { get; set; } = new BookingModel();

        /// <summary>
        /// Supplies the garage list, the pickup slots and the drop-off slots for the concierge
        /// flow.
        /// </summary>
        [Inject]
        public IVehicleServiceBooking vehicleServiceBooking { get; set; } = default!;

        /// <summary>
        /// Posts the chosen garage against the booking in AssignedGarage.
        /// </summary>
        [Inject]
        public IGarageBookingService GarageBookingService { get; set; } = default!;

        [Inject]
        private IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; } = default!;

        [Inject]
        private IManagerAddressService ManagerAddressService { get; set; } = default!;

        [Inject]
        private IEmployeeAddressService EmployeeAddressService { get; set; } = default!;

        [Inject]
        private IAuthorizedAddressService AuthorizedAddressService { get; set; } = default!;

        [Inject]
        public ISettingService SettingService { get; set; } = default!;

        [Inject]
        private IAddressService AddressService { get; set; } = default!;

        [Inject]
        public IOrderService OrderService { get; set; } = default!;

        /// <summary>
        /// Loads the booking, carries the slot, address and remark patches through
        /// GarageAppointmentDateTime, and is handed to CommonAPIServiceCallMethod for the in-cart
        /// status updates.
        /// </summary>
        [Inject]
        public IBookingService BookingService { get; set; } = default!;

        [Inject]
        private IManagerService ManagerService { get; set; } = default!;

        [Inject]
        private IEmployeeService EmployeeService { get; set; } = default!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = default!;

        [Inject]
        private ILogger<CALLALIODynamicBookingReviewBase> Logger { get; set; } = default!;

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; } = default!;

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;

        [Inject]
        public IMetaDataService metaDataService { get; set; } = default!;
        /// <summary>
        /// Wizard state read from the session key DynamicBookingProperty. It supplies the booking
        /// id, postcode, city, company id, license plate id and the selected services used
        /// throughout the page.
        /// </summary>
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();

        [Inject]
        private ILocalStorageService LocalStorage { get; set; } = default!;

        [Inject]
        private ISessionStorageService SessionStorage { get; set; } = default!;

        /// <summary>
        /// Use to initialize member of DisplayHelper
        /// </summary>
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; } = default!;

        [Inject]
        private ICompanySettingService CompanySettingService { get; set; } = default!;

        /// <summary>
        /// Generic API client, used here only for the ERP order patch in SetERPOrder.
        /// </summary>
        [Inject]
        private IServices ApiServices { get; set; } = default!;

        /// <summary>
        /// Boolean variable to indicate that delete confrim authorize user dialog visible or not.
        /// </summary>
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;

        /// <summary>
        /// Property for using callback event of confirm authorise user delete confirmation dialog.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }

        /// <summary>
        /// Sent as PageName on the request models built in this class.
        /// </summary>
        string PageName = "CALLALIODynamicBookingReview";
        /// <summary>
        /// Page-wide busy flag, raised during initialization, date change, pickup slot change and
        /// cart submission, and cleared in each of their finally blocks.
        /// </summary>
        protected bool Loader = false;
        /// <summary>
        /// True while the remark is editable. OnInitializedAsync turns it off when the booking
        /// already has a remark, SaveRemark turns it off after saving or on an empty remark, and
        /// EditRemark turns it back on.
        /// </summary>
        protected bool EnableRemark = true;
        protected bool RemarkLoader = false;
        /// <summary>
        /// Busy flag for the authorized-user requests; each user handler clears it in finally.
        /// </summary>
        protected bool LoaderForAuthUser = false;
        protected bool LoaderAddrss = false;
        /// <summary>
        /// True shows the full user list. It goes false when a single user is being added or
        /// edited, and also when the loaded list is empty; a successful save or a cancel sets it
        /// back to true.
        /// </summary>
        protected bool DisplayAllUser = true;
        /// <summary>
        /// Two-character prefix put in front of the mobile number before an authorized user is
        /// saved, and stripped again by Substring(2) in UpdateAuthorizedUser. For example, input
        /// 151234567 is stored as 49151234567.
        /// </summary>
        protected string contryCode = "49";
        /// <summary>
        /// Postcode from the session state. It is used for the garage and slot lookups and is
        /// written into the booking by confirmAppointmentSlot.
        /// </summary>
        protected string postCode = string.Empty;
        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new List<BookingAuthorizedUserModel>();
        /// <summary>
        /// User shown in the add/edit form. SaveUpdateAuthorizedUser treats Id 0 as an insert and
        /// any other Id as an update.
        /// </summary>
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
        /// <summary>
        /// Held between DeleteAuthorizedUser opening the confirmation dialog and
        /// CancelAuthorizeUser acting on the answer.
        /// </summary>
        protected BookingAuthorizedUserModel deleteAuthorizedUserModel = new BookingAuthorizedUserModel();
        /// <summary>
        /// Filled by nothing in this class; kept as a bindable list.
        /// </summary>
        protected List<MetaDataModel> DiagnosisService = new List<MetaDataModel>();
        /// <summary>
        /// Owner user id chosen by CallAddAddress for a new address. It is empty when the booking
        /// belongs neither to an employee nor to a manager-owned car.
        /// </summary>
        protected string NewAddressAspNetUserId = string.Empty;
        /// <summary>
        /// Display values toggled as a pair with the next field. SetPickupDeliveryUser switches
        /// them to none/block once pickup and delivery users exist, and changeUser switches them
        /// back.
        /// </summary>
        protected string displayChangeAuthUser = "block";
        protected string displayAuthUser = "none";
        /// <summary>
        /// BindAddress assigns one fetched list object to the pickup, delivery and full address
        /// fields, so a flag changed through one of them shows through the others. The sorted list
        /// is a new list holding those same address objects.
        /// </summary>
        protected List<ManagerAddressModel> PickupAddressModel = new List<ManagerAddressModel>();
        protected List<ManagerAddressModel> DeliveryAddressModel = new List<ManagerAddressModel>();
        protected List<ManagerAddressModel> addressesListModel = new List<ManagerAddressModel>();
        protected List<ManagerAddressModel> addressesSortListModel = new List<ManagerAddressModel>();
        /// <summary>
        /// Last chosen pickup address. Its PostCode is what CheckPostCode validates in
        /// SetPickupDropOffAddress and SubmitCart.
        /// </summary>
        protected ManagerAddressModel selectedPickupModel = new ManagerAddressModel();
        /// <summary>
        /// Last chosen delivery address, validated the same way as the pickup address.
        /// </summary>
        protected ManagerAddressModel selectedDropoffModel = new ManagerAddressModel();
        /// <summary>
        /// Display pair for the address picker. SetPickupDropOffAddress switches it to none/block
        /// after validation, and changePikupDropAddress switches it back.
        /// </summary>
        protected string displayAddresses = "block";
        protected string changeAddress = "none";
        /// <summary>
        /// Display pair for the ERP order input, switched by changeERPOrder and back by
        /// SetERPOrder.
        /// </summary>
        protected string displayOrderNumber = "none";
        protected string changeDisplayOrderNumber = "block";
        /// <summary>
        /// False while an address is being added or edited; Close sets it back after rebinding.
        /// </summary>
        protected bool DisplayAddress = true;
        protected string AspNetUserId = string.Empty;
        protected bool isReplacementService = false;
        protected bool isDiagnosticService = false;
        /// <summary>
        /// Read from session storage key CompanyId in GetToDisplayPrice to fetch the company
        /// settings.
        /// </summary>
        private int CompanyId;
        /// <summary>
        /// Read from local storage key IsClientManager; it decides, together with the company
        /// setting, whether prices are shown.
        /// </summary>
        protected bool IsClientManager = false;
        /// <summary>
        /// Copied from the session state only after the booking loads. Before that it is null, and
        /// Convert.ToInt32 turns it into 0 in the service calls.
        /// </summary>
        protected System.Nullable<int> BookingId;
        /// <summary>
        /// Set by BindAddress to Employee, Manager or AuthorizedUser, matching the branch that
        /// supplied the addresses.
        /// </summary>
        protected string BookingBy = string.Empty;
        /// <summary>
        /// Carries the chosen PickupAddressId and DeliveryAddressId, where null or 0 means none,
        /// plus the ERP order id. Only these fields are patched to the booking.
        /// </summary>
        protected CreateBookingModel createBookingModel = new CreateBookingModel();

        /// <summary>
        /// Local boolean field which will decide if price should be project to concerige or not
        /// </summary>
        protected bool gridColumnDisplay = false;

        /// <summary>
        /// Pickup slots for the chosen date. GetAppointmentDate empties its PickUpTimeSlots before
        /// each new lookup.
        /// </summary>
        protected ConceirgeServiceAvailableResponceModel conceirgeServiceAvailableResponceModel = new ConceirgeServiceAvailableResponceModel();
        /// <summary>
        /// Drop-off slots for the chosen pickup slot, taken only from the drop-off entry whose date
        /// equals AppointmentDate.
        /// </summary>
        protected List<DropOffTimeSlots> BindDropTime = new List<DropOffTimeSlots>();
        /// <summary>
        /// 0 means a new address is being added; Edit sets it to the id being edited.
        /// </summary>
        protected int AddressId { get; set; }
        /// <summary>
        /// 0 means no pickup slot is selected, and SubmitCart refuses to proceed while it is 0.
        /// </summary>
        protected int PickUpTimeId { get; set; }
        /// <summary>
        /// 0 means no drop-off slot is selected; it is checked by SubmitCart after the pickup slot.
        /// </summary>
        protected int DropOffTimeId { get; set; }
        /// <summary>
        /// Slot text of the chosen drop-off time, patched into the booking as DropOffTime.
        /// </summary>
        protected string SelectedDropOffTime = string.Empty;

        /// <summary>
        /// local dateselect
        /// </summary>
        protected Nullable<DateTime> AppointmentDate = null;
        /// <summary>
        /// Company settings loaded in GetToDisplayPrice; only IfShowPricesToClientManager is read
        /// here.
        /// </summary>
        protected CompanySettingResponseModel CompanySettingResponse = new CompanySettingResponseModel();

        /// <summary>
        /// local datetime
        /// </summary>
        private string SelectedDateTime;

        // Date range selector
        protected DateTime minDate = DateTime.Now;
        /// <summary>
        /// Last selectable date: 31 December of the year three years after the current year.
        /// </summary>
        protected DateTime maxDate = new DateTime(DateTime.Now.Year + 3, 12, 31);
        /// <summary>
        /// Filled in OnInitializedAsync with every weekend day between startDate and endDate, so
        /// weekends cannot be chosen as appointment dates.
        /// </summary>
        protected List<DateTime> DisabledDates = new List<DateTime>();
        
        /// <summary>
        /// To Check start date
        /// </summary>
        private DateTime startDate = DateTime.Now.AddDays(-1);

        /// <summary>
        /// To Check end date
        /// </summary>
        private DateTime endDate = new DateTime(DateTime.Now.Year + 3, 12, 31);

        /// <summary>
        /// Local field for time slots
        /// </summary>
        private string SelectedSlotTime = string.Empty;

        /// <summary>
        /// Local string variable for Garage aspNetId
        /// </summary>
        private string GarageAspNetId = string.Empty;

        /// <summary>
        /// Local model which contains drop off time slots
        /// </summary>
        protected List<ConceirgeServiceDropOffResponceModel> conceirgeServiceDropOffResponceModel = new List<ConceirgeServiceDropOffResponceModel>();

        /// <summary>
        /// Local field for list of available garages
        /// </summary>
        protected List<GarageListModel> garageListModels = new List<GarageListModel>();

        /// <summary>
        /// Local field for drop off date time
        /// </summary>
        private DateTime? SelectedDropOffDate;

        /// <summary>
        /// Local string variable for Vehicle serviceId which selected from Previous UI
        /// </summary>
        private string WerkStarsId;

        /// <summary>
        /// Local field which tells if the appointment slot was saved
        /// </summary>
        private bool IsAppointmentSlotSaved;

        /// <summary>
        /// Local field which tells if the garage could not be assigned
        /// </summary>
        private bool IsGarageAssignFailed;

        /// <summary>
        /// Local field which tells if the pickup and delivery addresses were saved
        /// </summary>
        private bool IsAddressSaved;

        /// <summary>
        /// Decalre and Get All Dates Between Start and End
        /// </summary>
        private IEnumerable<DateTime> GetDaysBetween(DateTime start, DateTime end)
        {
            // The end is exclusive and each value keeps the start's time of day. For example, a
            // start on Monday at 10:00 and an end on the following Thursday at 00:00 yields
            // Monday, Tuesday and Wednesday, each at 10:00.
            for (var i = start; i < end; i = i.AddDays(1))
                yield return i;
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                // startDate lies one day back, so today falls inside the range scanned for
                // Saturdays and Sundays.
                DisabledDates = new List<DateTime>(GetDaysBetween(startDate, endDate).Where(d => d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday));
                dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                // The stored wizard state is marked incart and written back before the booking is
                // loaded, so this happens even if the load below fails.
                dynamicBookingPropertyModel.StatusCode = "incart";
                await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);
                BaseModel baseModel = new BaseModel();
                // Convert.ToInt32 on a null booking id gives 0.
                baseModel.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                baseModel.PageName = PageName;
                baseModel.ActionName = "Load";
                postCode = dynamicBookingPropertyModel.Postcode;
                IResult<BookingModel> resultBookingModel = await BookingService.GetByBookingId<BookingModel>(baseModel);
                // Only on success are the booking, booking id, service ids, users, addresses and
                // minimum date set. Otherwise the page keeps its defaults, and only the price
                // setting below runs.
                if (resultBookingModel.Succeeded && resultBookingModel != null)
                {
                    bookingModel = resultBookingModel.Data;
                    // BookingId must be set before BindAuthorizedUsers and BindAddress, which send
                    // it to the server.
                    BookingId = dynamicBookingPropertyModel.BookingId;

                    // Builds a comma-separated id list by prepending each positive id. For
                    // example, ids 5 then 7 give "5," and then "7,5,", because concatenating with
                    // the still-null field adds nothing after the comma.
                    foreach (var item in dynamicBookingPropertyModel.ServiceList)
                    {
                        if (item.WerkStarsId > 0 && item.WerkStarsId is not null)
                        {
                            WerkStarsId = item.WerkStarsId + "," + WerkStarsId;
                        }
                    }
                    // Drops the trailing comma, so "7,5," becomes "7,5". If no service had a
                    // positive id, the field stays null and the garage lookup receives null.
                    if (!string.IsNullOrEmpty(WerkStarsId))
                    {
                        WerkStarsId = WerkStarsId.Remove(WerkStarsId.Length - 1, 1);
                    }

                    // Users are loaded before addresses; both rely on the bookingModel and
                    // BookingId set just above.
                    await BindAuthorizedUsers();
                    await BindAddress();
                    // An existing remark starts in read mode.
                    if (!string.IsNullOrEmpty(bookingModel.Remarks))
                    {
                        EnableRemark = false;
                    }

                    // The earliest appointment offset is the larger of the two settings, and
                    // minDate is that many days minus one from now. For example, 3 and 5 give
                    // DisableDate 5 and a minDate four days from now; equal values take the
                    // concierge setting, which is the same number.
                    IResult<int> result = await SettingService.GetSettingValue<int>(baseModel, "WithConciergeAppointmentdateAfter");
                    int minimumClosingBefore = result.Data;
                    IResult<int> result1 = await SettingService.GetSettingValue<int>(baseModel, "AppointmentdateAfter");
                    int DisableDate = 0;
                    if (result1.Data > minimumClosingBefore)
                    {
                        DisableDate = result1.Data;
                    }
                    else
                    {
                        DisableDate = minimumClosingBefore;
                    }
                    minDate = DateTime.Now.AddDays(DisableDate - 1);
                }
                // Runs outside the success branch, so the price-column decision is made even when
                // the booking could not be loaded.
                await GetToDisplayPrice();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Bind AvailableTimeSlot
        /// </summary>
        /// <returns></returns>
        protected async Task BindPickupTimeSlot()
        {
            // Any slot choice is reset because the slots belong to the previous date.
            PickUpTimeId = 0;
            DropOffTimeId = 0;
            ConceirgeServiceAvailableRequestModel model = new ConceirgeServiceAvailableRequestModel();
            try
            {
                model.PostCode = postCode;
                // The date is sent as yyyy-MM-dd; a null AppointmentDate sends null.
                model.AppointmentDate = AppointmentDate?.ToString("yyyy-MM-dd");
                model.CompanyVehicleId = dynamicBookingPropertyModel.LicensePlateId;
                model.PageName = PageName;
                model.ActionName = "Post";
                var result = await vehicleServiceBooking.GetDriverAvailableConceirgeService<ConceirgeServiceAvailableResponceModel>(model);
                // When the call returns no data, the previous response object stays. After
                // GetAppointmentDate its pickup slots are an empty list rather than null, so no
                // message is shown in that case.
                if (result != null && result.Data != null)
                {
                    this.conceirgeServiceAvailableResponceModel = result.Data;
                }
                // A response whose PickUpTimeSlots is null means there are no slots for that date,
                // and the user is told so.
                if (this.conceirgeServiceAvailableResponceModel != null && this.conceirgeServiceAvailableResponceModel.PickUpTimeSlots == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["appointmentNotAvailable"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindPickupTimeSlot), JsonHelper.ToJson(new { model = model }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        protected async Task GetAppointmentDate(DateTime? appointmentDate)
        {
            try
            {
                Loader = true;
                // Old slots are cleared first, so nothing from the previous date remains listed
                // while the new lookup runs or if it fails.
                this.conceirgeServiceAvailableResponceModel.PickUpTimeSlots = new List<DropOffTimeSlots>();
                this.BindDropTime = new List<DropOffTimeSlots>();
                AppointmentDate = appointmentDate;
                // Booking status update to incart to release previous date slot
                await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(PageName, Convert.ToInt32(BookingId), "PostcodeAndAppointmentDate");
                // Garages are fetched first. Pickup slots are requested only when
                // GetAllConceirgeGarage reports at least one garage; it returns false both for an
                // empty list and for any exception.
                var AppointmentDateResult = await GetAllConceirgeGarage();
                if (!AppointmentDateResult)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["appointmentNotAvailable"]));
                }
                else
                {
                    await BindPickupTimeSlot();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAppointmentDate));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        protected async Task GetToDisplayPrice()
        {
            #region Intitialization
            BaseModel baseModel = new BaseModel();
            #endregion

            // IsClientManager comes from local storage and CompanyId from session storage, and
            // both feed the settings request below.
            IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
            CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
            baseModel.PageName = PageName;
            baseModel.ActionName = "Get";

            //Get CompanySetting
            var companySetting = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(baseModel, CompanyId);
            if (companySetting.Succeeded && companySetting.Data != null)
            {
                CompanySettingResponse = companySetting.Data;
                // If Concierge show all column either show columns based on consierge settingSetting
                if (!IsClientManager || CompanySettingResponse != null && CompanySettingResponse.IfShowPricesToClientManager == true)
                {
                    gridColumnDisplay = true;
                }
            }
        }

        protected async Task SelectPickupTimeChangedAsync(int pickupTimeId)
        {
            try
            {
                Loader = true;
                // The drop-off list, drop-off id and pickup slot text are reset because drop-off
                // slots depend on the pickup slot.
                this.BindDropTime = new List<DropOffTimeSlots>();
                this.PickUpTimeId = pickupTimeId;
                this.DropOffTimeId = 0;
                this.SelectedSlotTime = string.Empty;
                // 0 means the pickup selection was cleared: nothing is fetched, and the drop-off
                // list stays empty.
                if (pickupTimeId != 0)
                {
                    // An id missing from the current slot list makes FirstOrDefault return null
                    // and the member access throw, which the catch reports.
                    this.SelectedSlotTime = this.conceirgeServiceAvailableResponceModel.PickUpTimeSlots.Where(x => x.Id == this.PickUpTimeId).FirstOrDefault()!.TimeSlot!;
                    var model = new ConceirgeServiceDropOffRequestModel();
                    model.PickUpTimeSlotId = pickupTimeId;
                    // The request carries the pickup slot id and the appointment date as
                    // yyyy-MM-dd.
                    model.PickUpDate = AppointmentDate?.ToString("yyyy-MM-dd");
                    model.PageName = PageName;
                    model.ActionName = "Post";
                    var result = await vehicleServiceBooking.GetDropOffDateForConcerigeService<ConceirgeServiceDropOffResponceModel>(model);
                    if (result != null)
                    {
                        if (result.Data != null)
                        {
                            //Bind Drop Time Slote
                            this.conceirgeServiceDropOffResponceModel = result.Data;
                            // To Get desable date
                            if (this.conceirgeServiceDropOffResponceModel.Where(x => x.DropOffDate == AppointmentDate).Count() > 0)
                            {
                                this.SelectedDropOffDate = this.conceirgeServiceDropOffResponceModel.Where(x => x.DropOffDate == AppointmentDate).FirstOrDefault().DropOffDate;
                                this.BindDropTime = this.conceirgeServiceDropOffResponceModel.Where(x => x.DropOffDate == AppointmentDate).FirstOrDefault().DropOffTimeSlots;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectPickupTimeChangedAsync), JsonHelper.ToJson(new { pickupTimeId = pickupTimeId }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        protected void SelectDropOffTimeChangedAsync(int dropOffTimeId)
        {
            try
            {
                // 0 clears the id but leaves SelectedDropOffTime as it was; SubmitCart checks
                // DropOffTimeId, not the text.
                this.DropOffTimeId = dropOffTimeId;
                if (dropOffTimeId != 0)
                {
                    // Looks up the slot text in the list bound from the last pickup change; an
                    // unknown id throws into the catch.
                    SelectedDropOffTime = BindDropTime.Where(x => x.Id == dropOffTimeId).FirstOrDefault()!.TimeSlot!;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectPickupTimeChangedAsync), JsonHelper.ToJson(new { dropOffTimeId = dropOffTimeId }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        #region Authorized User

        /// <summary>
        /// Method to bind All Customers
        /// </summary>
        /// <returns></returns>
        protected async Task BindAuthorizedUsers()
        {
            try
            {
                LoaderForAuthUser = true;
                BaseModel baseModel = new BaseModel();
                baseModel.PageName = PageName;
                baseModel.ActionName = "BindAuthorizedUsers";
                // A null BookingId is sent as 0.
                var result = await BookingAuthorizedUserService.GetByBookingId<BookingAuthorizedUserModel>(baseModel, Convert.ToInt32(BookingId));
                bookingAuthorizedUserModels = result.Data;
                // Users flagged for pickup come first, then those flagged for delivery, and null
                // flags count as false. A null Data makes the sort throw into the catch.
                bookingAuthorizedUserModels = bookingAuthorizedUserModels.OrderByDescending(b => b.PickUp.GetValueOrDefault()).ThenByDescending(b => b.Delivery.GetValueOrDefault()).ToList();
                // An empty list switches DisplayAllUser off; a non-empty one does not switch it
                // back on here.
                if (bookingAuthorizedUserModels.Count() == 0)
                {
                    DisplayAllUser = false;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindAuthorizedUsers), JsonHelper.ToJson(new { BookingId = BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }

        /// <summary>
        /// Method to Update AuthorizedUser
        /// </summary>
        /// <param name="_bookingAuthorizedUserModel"></param>
        /// <returns></returns>
        protected async Task UpdateAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                LoaderForAuthUser = true;
                BaseModel baseModel = new BaseModel();
                baseModel.PageName = PageName;
                baseModel.ActionName = "UpdateAuthorizedUser";
                IResult<BookingAuthorizedUserModel> result;
                // Each user type loads its full record from a different source. Employees and
                // managers are loaded by the booking's own employee or manager user id, not by the
                // row passed in; every other type is loaded by the row's Id.
                if (_bookingAuthorizedUserModel?.UserType == "EMPLOYEE")
                {
                    result = await EmployeeService.ById<BookingAuthorizedUserModel>(baseModel, bookingModel.EmployeeDetail.AspnetUserId);
                }
                else if (_bookingAuthorizedUserModel?.UserType == "MANAGER")
                {
                    result = await ManagerService.GetById<BookingAuthorizedUserModel>(baseModel, bookingModel.ManagerDetail.AspnetUserId);
                }
                else
                {
                    result = await BookingAuthorizedUserService.GetById<BookingAuthorizedUserModel>(baseModel, _bookingAuthorizedUserModel.Id);
                }
                // The fetched record supplies the contact details, while type, name, id and the
                // pickup/delivery flags are copied from the row, so the row's identity and choices
                // carry over into the form.
                if (result.Data != null && result.Succeeded)
                {
                    bookingAuthorizedUserModel = result.Data;
                    bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                    bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                    bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                    bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                    bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                }
                // Strips the first two characters, the prefix that SaveUpdateAuthorizedUser adds;
                // for example, 49151234567 becomes 151234567. If the fetch failed, this runs on
                // the previously held model. A mobile shorter than two characters makes Substring
                // throw, and the catch reports it.
                bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel?.Mobile?.Trim()?.Substring(2);
                DisplayAllUser = false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateAuthorizedUser), JsonHelper.ToJson(new { _bookingAuthorizedUserModel = _bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }

        /// <summary>
        /// Method to Save Authorized User
        /// </summary>
        /// <returns></returns>
        protected void AddAuthorizedUser()
        {
            // A fresh model goes into the form; its Id decides insert or update when it is saved.
            bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
            DisplayAllUser = false;
        }

        /// <summary>
        /// Method for Save and Update Authorized User
        /// </summary>
        /// <returns></returns>
        protected async Task SaveUpdateAuthorizedUser()
        {
            try
            {
                LoaderForAuthUser = true;
                Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
                // BookingId is set before either branch, so inserts and updates both carry the
                // current booking.
                bookingAuthorizedUserModel.BookingId = BookingId;
                // Id 0 inserts a new user after every check. Any other Id updates, running the
                // field checks only for authorized and guest authorized user types.
                if (bookingAuthorizedUserModel.Id == 0)
                {
                    #region Validations
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel?.UserName))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterName"]));
                        return;
                    }
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Mobile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterMobile"]));
                        return;
                    }
                    // The digit check runs on the untrimmed value, so any space fails it; the
                    // min-length message is reused for this case.
                    if (!IsDigitsOnly(bookingAuthorizedUserModel.Mobile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                        return;
                    }
                    // At least 9 digits are required before the prefix is added.
                    if (bookingAuthorizedUserModel.Mobile.Length < 9)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                        return;
                    }
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Email))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterEmail"]));
                        return;
                    }
                    if (!regex.IsMatch(bookingAuthorizedUserModel.Email.Trim()))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["validEmail"]));
                        return;
                    }
                    DateTime? DateOfIssue = bookingAuthorizedUserModel.DateOfIdissue;
                    DateTime? IDValidUntilDate = bookingAuthorizedUserModel.IDvalidUntilDate;
                    // An issue date later than the valid-until date is rejected; if either date is
                    // missing the check is skipped.
                    if (DateOfIssue.HasValue && IDValidUntilDate.HasValue && DateOfIssue.GetValueOrDefault() > IDValidUntilDate.GetValueOrDefault())
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["idDateValidation"]));
                        return;
                    }
                    // The same two locals are reused for the license dates: a DateOfLicenseIssue
                    // later than LicenseControlDate is rejected, and a missing date again skips
                    // the check.
                    IDValidUntilDate = bookingAuthorizedUserModel.DateOfLicenseIssue;
                    DateOfIssue = bookingAuthorizedUserModel.LicenseControlDate;
                    if (IDValidUntilDate.HasValue && DateOfIssue.HasValue && IDValidUntilDate.GetValueOrDefault() > DateOfIssue.GetValueOrDefault())
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["licenseDateValidation"]));
                        return;
                    }
                    #endregion
                    // The prefix is added only after validation; for example, 151234567 is sent as
                    // 49151234567.
                    string enteredMobile = bookingAuthorizedUserModel.Mobile.Trim();
                    bookingAuthorizedUserModel.Mobile = contryCode + enteredMobile;
                    bookingAuthorizedUserModel.UserType = "AUTHORIZEDUSER";
                    // The helper returns the trimmed model, which replaces the field.
                    bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                    var result = await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                    // The Id is taken from the result before success is checked.
                    bookingAuthorizedUserModel.Id = result.Data;
                    if (result.Succeeded)
                    {
                        // Reloads the list from the server and returns to the list view.
                        await BindAuthorizedUsers();
                        DisplayAllUser = true;
                    }
                    else
                    {
                        // On failure the mobile goes back to what the user typed, without the
                        // prefix, so a retry does not prefix it twice.
                        bookingAuthorizedUserModel.Mobile = enteredMobile;
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
                else
                {
                    #region Validations
                    // Employee and manager rows skip field validation on update.
                    if (bookingAuthorizedUserModel.UserType == "AUTHORIZEDUSER" || bookingAuthorizedUserModel.UserType == "GUESTAUTHORIZEDUSER")
                    {
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.UserName))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterName"]));
                            return;
                        }
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Mobile))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterMobile"]));
                            return;
                        }
                        if (!IsDigitsOnly(bookingAuthorizedUserModel.Mobile))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                            return;
                        }
                        if (bookingAuthorizedUserModel.Mobile.Length < 9)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                            return;
                        }
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Email))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterEmail"]));
                            return;
                        }
                        if (!regex.IsMatch(bookingAuthorizedUserModel.Email.Trim()))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["validEmail"]));
                            return;
                        }
                    }
                    #endregion
                    // The update path expects a bare number, as left by Substring(2) in
                    // UpdateAuthorizedUser, and prefixes it again.
                    string enteredMobile = bookingAuthorizedUserModel.Mobile.Trim();
                    bookingAuthorizedUserModel.Mobile = contryCode + enteredMobile;
                    bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                    var result = await BookingAuthorizedUserService.Put<int>(bookingAuthorizedUserModel);
                    if (result.Succeeded)
                    {
                        // The Id is taken from the result only on success.
                        bookingAuthorizedUserModel.Id = result.Data;
                        await BindAuthorizedUsers();
                        DisplayAllUser = true;
                    }
                    else
                    {
                        // Restores the typed number for the same retry reason as in the insert
                        // branch.
                        bookingAuthorizedUserModel.Mobile = enteredMobile;
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveUpdateAuthorizedUser), JsonHelper.ToJson(new { bookingAuthorizedUserModel = bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }

        /// <summary>
        /// Method to check mobilenumber has only digits
        /// </summary>
        /// <returns></returns>
        private bool IsDigitsOnly(string str)
        {
            // Only ASCII 0 to 9 pass. An empty string returns true, but callers reject empty
            // values before calling.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        /// <summary>
        ///Method To Delete Authorize User
        /// </summary>
        /// <param name="_bookingAuthorizedUserModel"></param>
        /// <returns></returns>
        protected void DeleteAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                // The row is kept in a field because the dialog answers later through
                // UserResponse.
                deleteAuthorizedUserModel = _bookingAuthorizedUserModel;
                LoaderForAuthUser = true;
                IsDeleteConfirmDialogVisible = true;
                // The dialog's answer is routed to CancelAuthorizeUser, which performs the delete
                // when confirmed.
                UserResponse = EventCallback.Factory.Create<bool>(this, CancelAuthorizeUser);
                // Requests a render so the dialog flag and callback reach the markup.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteAuthorizedUser), JsonHelper.ToJson(new { deleteAuthorizedUserModel = deleteAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }

        /// <summary>
        /// async method to delete a record
        /// </summary>
        /// <returns></returns>
        public async Task CancelAuthorizeUser(bool isConfirmed)
        {
            try
            {
                // A declined dialog does nothing except hide the dialog, through the finally
                // block.
                if (!isConfirmed)
                {
                    return;
                }
                LoaderForAuthUser = true;
                // The delete request carries the page and action names on the user model itself.
                deleteAuthorizedUserModel.PageName = PageName;
                deleteAuthorizedUserModel.ActionName = "Delete";
                var result = await BookingAuthorizedUserService.Delete<int>(deleteAuthorizedUserModel);
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["deleteAuthorized"]));
                    // Reloads the list so the deleted user disappears.
                    await BindAuthorizedUsers();
                }
                else
                {
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelAuthorizeUser), JsonHelper.ToJson(new { deleteAuthorizedUserModel = deleteAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
                // The dialog is hidden in every outcome, including errors.
                IsDeleteConfirmDialogVisible = false;
            }
        }

        /// <summary>
        /// Method to Cancel Update Authorize User
        /// </summary>
        /// <returns></returns>
        protected async Task CancelUpdate()
        {
            // Reloads the list from the server before returning to the list view.
            await BindAuthorizedUsers();
            DisplayAllUser = true;
        }
        /// <summary>
        /// Method to Set Pickup & Delivery User.
        /// </summary>
        /// <returns></returns>
        protected void SetPickupDeliveryUser()
        {
            // At least one user must be flagged for pickup and one for delivery. Pickup is checked
            // first, so only one message shows at a time.
            if (bookingAuthorizedUserModels.Where(b => b.PickUp.GetValueOrDefault()).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));
            }
            else if (bookingAuthorizedUserModels.Where(b => b.Delivery.GetValueOrDefault()).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));
            }
            else
            {
                displayChangeAuthUser = "none";
                displayAuthUser = "block";
            }
        }

        protected void changeUser()
        {
            displayChangeAuthUser = "block";
            displayAuthUser = "none";
        }
        #endregion

        #region AddressForDynamic
        protected void CallAddAddress()
        {
            // AddressId 0 marks a new address.
            AddressId = 0;
            // Same owner precedence as BindAddress: the employee first, then the manager only when
            // the car is manager-owned, else no owner id.
            if (bookingModel is not null && bookingModel.EmployeeDetail is not null && !string.IsNullOrEmpty(bookingModel.EmployeeDetail.AspnetUserId))
            {
                NewAddressAspNetUserId = bookingModel.EmployeeDetail.AspnetUserId;
            }
            else if (bookingModel is not null && bookingModel.ManagerDetail is not null && !string.IsNullOrEmpty(bookingModel.ManagerDetail.AspnetUserId) && bookingModel.IsManagerOwnedCar.HasValue && bookingModel.IsManagerOwnedCar.GetValueOrDefault())

            {

                NewAddressAspNetUserId = bookingModel.ManagerDetail.AspnetUserId;

            }
            else
            {
                NewAddressAspNetUserId = string.Empty;
            }
            DisplayAddress = false;
        }
        protected async Task AddUpdateAddressForDynamic()
        {
            // Reset first, so a thrown exception leaves it false and SubmitCart stops.
            IsAddressSaved = false;
            try
            {
                PatchBaseModel patchModel = new PatchBaseModel();
                var jsonPatch = new JsonPatchDocument<BookingModel>();
                // The patch replaces only the two address ids on the booking.
                jsonPatch.Replace(e => e.PickupAddressId, createBookingModel.PickupAddressId);
                jsonPatch.Replace(e => e.DeliveryAddressId, createBookingModel.DeliveryAddressId);
                string jsonBody = Newtonsoft.Json.JsonConvert.SerializeObject(jsonPatch);
                patchModel.ActionName = "Patch";
                patchModel.PageName = PageName;
                patchModel.PatchRequestBody = jsonBody;
                // Sent through the same GarageAppointmentDateTime call used for the slot and the
                // remark.
                IResult<int> result = await BookingService.GarageAppointmentDateTime<int>(patchModel, Convert.ToInt32(BookingId));
                if (result != null && result.Succeeded)
                    IsAddressSaved = true;
                else if (result != null && result.Messages.Count > 0)
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddUpdateAddressForDynamic), JsonHelper.ToJson(new { createBookingModel = createBookingModel }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Assign the nearest available garage to the booking
        /// </summary>
        /// <returns></returns>
        protected async Task AssignedGarage()
        {
            GarageRequestModel model = new GarageRequestModel();
            try
            {
                // Reset at the start of every attempt; SubmitCart reads it right after this call.
                IsGarageAssignFailed = false;
                // With no garages in the list nothing is posted and the flag stays false, so
                // SubmitCart continues.
                if (garageListModels != null && garageListModels.Count() > 0)
                {
                    var garageListModel = new GarageListModel();
                    // Picks the nearest garage by Distance; ties keep list order because OrderBy
                    // is stable.
                    garageListModel = garageListModels.OrderBy(g => g.Distance).FirstOrDefault();
                    model.AspnetUserId = garageListModel?.GarageAspNetId;
                    model.BookingId = BookingId;
                    model.PageName = PageName;
                    model.ActionName = "Post";
                    var result = await GarageBookingService.PostBooking<int>(model);
                    if (result == null || !result.Succeeded)
                    {
                        IsGarageAssignFailed = true;
                        if (result != null && result.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                        else
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
                        return;
                    }
                    // The chosen garage is stored in session under TempGarageDetails only after a
                    // successful post.
                    await SessionStorage.SetItemAsync("TempGarageDetails", garageListModel);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAllConceirgeGarage), JsonHelper.ToJson(new { postCode = postCode, AppointmentDate = AppointmentDate, BookingId = BookingId, model = model }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Bind AvailableGaragesConceirge
        /// </summary>
        /// <returns></returns>
        protected async Task<bool> GetAllConceirgeGarage()
        {
            try
            {
                // Cleared first, so a failed call leaves an empty list rather than the previous
                // date's garages.
                garageListModels = new List<GarageListModel>();
                BaseModel model = new BaseModel();
                model.PageName = PageName;
                model.ActionName = "Get";
                // Sends the postcode, the date as yyyy-MM-dd, the comma-separated service ids and
                // the booking id as a string, which Convert.ToString makes empty for a null id.
                var result = await vehicleServiceBooking.GetGarageDetails<GarageListModel>(model, postCode, AppointmentDate?.ToString("yyyy-MM-dd"), this.WerkStarsId, Convert.ToString(BookingId));
                if (result != null && result.Data != null)
                {
                    garageListModels = result.Data;
                }
                // True only when at least one garage came back.
                if (garageListModels != null && garageListModels.Count() > 0)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAllConceirgeGarage), JsonHelper.ToJson(new { postCode = postCode, AppointmentDate = AppointmentDate, BookingId = BookingId }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
                // Any exception counts as no garages, so GetAppointmentDate also shows the
                // not-available message.
                return false;
            }
        }

        /// <summary>
        /// Bind All Addresses
        /// </summary>
        /// <returns></returns>
        protected async Task BindAddress()
        {
            try
            {
                LoaderAddrss = true;
                // Both selections are cleared so they are rebuilt from the default flags below; if
                // no address carries a default flag, the id stays null.
                createBookingModel.PickupAddressId = null;
                createBookingModel.DeliveryAddressId = null;
                BaseModel baseModel = new BaseModel();
                baseModel.PageName = PageName;
                baseModel.ActionName = "BindAddress";
                // The address source depends on the booking's owner: employee, manager with a
                // manager-owned car, or else the booking's authorized-user addresses.
                if (bookingModel.EmployeeDetail is not null && !string.IsNullOrEmpty(bookingModel.EmployeeDetail.AspnetUserId))
                {
                    BookingBy = "Employee";
                    var results = await EmployeeAddressService.ByCustomerId<ManagerAddressModel>(baseModel, bookingModel.EmployeeDetail.AspnetUserId);
                    // All three fields point at the same list. The sorted copy puts the pickup
                    // default first, then the delivery default, and holds the same objects.
                    PickupAddressModel = results.Data;
                    DeliveryAddressModel = results.Data;
                    addressesListModel = results.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault.GetValueOrDefault()).ToList();

                }
                else if (bookingModel is not null && bookingModel.ManagerDetail is not null && !string.IsNullOrEmpty(bookingModel.ManagerDetail.AspnetUserId) && bookingModel.IsManagerOwnedCar.HasValue && bookingModel.IsManagerOwnedCar.GetValueOrDefault())
                {
                    BookingBy = "Manager";
                    var results = await ManagerAddressService.GetByManagerId<ManagerAddressModel>(baseModel, bookingModel.ManagerDetail.AspnetUserId);
                    PickupAddressModel = results.Data;
                    DeliveryAddressModel = results.Data;
                    addressesListModel = results.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault.GetValueOrDefault()).ToList();

                }
                else
                {
                    BookingBy = "AuthorizedUser";
                    var results = await AuthorizedAddressService.GetByBookingId<ManagerAddressModel>(baseModel, Convert.ToInt32(BookingId));
                    PickupAddressModel = results.Data;
                    DeliveryAddressModel = results.Data;
                    addressesListModel = results.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault.GetValueOrDefault()).ToList();

                }
                // Re-selects the addresses already flagged as pickup and delivery defaults, which
                // fills createBookingModel and the selected models.
                SelectPickUpAddress(PickupAddressModel?.Where(m => m.IsPickUpDefault.GetValueOrDefault()).FirstOrDefault());
                SelectDeliveryAddress(DeliveryAddressModel?.Where(m => m.IsDeliveryDefault.GetValueOrDefault()).FirstOrDefault());
                // When there are no addresses at all, the page goes straight into adding one.
                if (addressesListModel.Count() == 0)
                {
                    CallAddAddress();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindAddress), JsonHelper.ToJson(new { BookingId = BookingId, AspNetUserId = AspNetUserId, createBookingModel = createBookingModel }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderAddrss = false;
            }
        }

        /// <summary>
        /// Method to Select PickUp Address
        /// </summary>
        /// <param name="pickupModel"></param>
        /// <returns></returns>
        protected void SelectPickUpAddress(ManagerAddressModel pickupModel)
        {
            try
            {
                // Clears every pickup flag first, so at most one address, the chosen one, ends up
                // flagged.
                PickupAddressModel.ForEach(m => m.IsPickUpDefault = false);
                // null, or an Id of 0 or below, only clears the flags and leaves PickupAddressId
                // unchanged.
                if (pickupModel != null && pickupModel.Id > 0)
                {
                    createBookingModel.PickupAddressId = pickupModel.Id;
                    selectedPickupModel = pickupModel;
                    // Because the list is shared, this flag is also seen through
                    // DeliveryAddressModel and addressesListModel.
                    pickupModel.IsPickUpDefault = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectPickUpAddress), JsonHelper.ToJson(new { BookingId = BookingId, AspNetUserId = AspNetUserId, createBookingModel = createBookingModel, pickupModel = pickupModel, selectedPickupModel= selectedPickupModel }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Method to Select Delivery Address
        /// </summary>
        /// <param name="deliveryModel"></param>
        /// <returns></returns>
        protected void SelectDeliveryAddress(ManagerAddressModel deliveryModel)
        {
            try
            {
                // Same scheme as the pickup side: clear all delivery flags, then mark the valid
                // choice.
                DeliveryAddressModel.ForEach(m => m.IsDeliveryDefault = false);
                if (deliveryModel != null && deliveryModel.Id > 0)
                {
                    createBookingModel.DeliveryAddressId = deliveryModel.Id;
                    selectedDropoffModel = deliveryModel;
                    deliveryModel.IsDeliveryDefault = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectDeliveryAddress), JsonHelper.ToJson(new { deliveryModel=deliveryModel }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Method to Edit Address
        /// </summary>
        /// <param name="Id"></param>
        /// <returns></returns>
        protected void Edit(int Id)
        {
            // A non-zero AddressId marks an edit of that address.
            AddressId = Id;
            DisplayAddress = false;
        }

        protected async Task Close()
        {
            // Rebinding resets both selections to the server defaults.
            await BindAddress();
            DisplayAddress = true;
        }

        /// <summary>
        /// Method to check for Postcode city is on not 
        /// </summary>
        /// <param name="DestinationPostCode"></param>
        /// <returns></returns> 

        private async Task<bool> CheckPostCode(string DestinationPostCode)
        {
            BaseModel model = new BaseModel();
            try
            {
                LoaderAddrss = true;
                model.PageName = PageName;
                model.ActionName = "CheckPostCode";
                // Uses the company id from the session state, not CompanyId read in
                // GetToDisplayPrice.
                var result = await AddressService.GetPostCodeByConciergeCompany<DefaultPostalCodeModel>(model, DestinationPostCode,Convert.ToInt32(dynamicBookingPropertyModel.CompanyId));
                if (result != null && result.Succeeded && result.Data != null)
                {
                    // Valid only when the concierge company serves the postcode and its city
                    // equals the booking's city, ignoring case; for example, Bonn and bonn match.
                    // A null City on either side throws, and the catch returns false.
                    if (result.Data.IsConciergeAvailable == true && result.Data.City.ToLower() == dynamicBookingPropertyModel.City.ToLower())
                        return true;

                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                // Errors are logged but not shown; the caller shows the wrong-postcode message
                // instead.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCityStateCountryFromPostCode", JsonHelper.ToJson(new { postCode = postCode }));
                return false;
            }
            finally
            {
                LoaderAddrss = false;
            }
        }
        protected async Task SetPickupDropOffAddress()
        {
            try
            {
                // The checks run in order and stop at the first failure: pickup chosen, delivery
                // chosen, pickup postcode, delivery postcode.
                if (createBookingModel.PickupAddressId == null || createBookingModel.PickupAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                }
                else if (createBookingModel.DeliveryAddressId == null || createBookingModel.DeliveryAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                }
                else if (!await CheckPostCode(selectedPickupModel.PostCode))
                {
                    // A rejected postcode clears that address id, so the user has to choose again.
                    createBookingModel.PickupAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongPickupPostcode"]));
                }
                else if (!await CheckPostCode(selectedDropoffModel.PostCode))
                {
                    createBookingModel.DeliveryAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongDropoffPostcode"]));
                }
                else
                {
                    // Switches from the picker to the summary view.
                    displayAddresses = "none";
                    changeAddress = "block";
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetPickupDropOffAddress), JsonHelper.ToJson(new { createBookingModel = createBookingModel }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }

        }

        protected void changePikupDropAddress()
        {
            displayAddresses = "block";
            changeAddress = "none";
        }
        #endregion

        #region SaveRemark
        /// <summary>
        /// Method for SaveRemark
        /// </summary>
        /// <returns></returns>
        protected async Task SaveRemark()
        {
            PatchBaseModel patchApiModel = new PatchBaseModel();
            try
            {
                // An empty remark just leaves edit mode without sending a request.
                if (string.IsNullOrEmpty(bookingModel.Remarks))
                {
                    EnableRemark = false;
                    return;
                }
                RemarkLoader = true;
                var jsonPatch = new JsonPatchDocument<BookingModel>();
                // The patch replaces only Remarks.
                jsonPatch.Replace(e => e.Remarks, bookingModel.Remarks);
                
                string jsonBody = JsonConvert.SerializeObject(jsonPatch);
                patchApiModel.ActionName = "Patch";
                patchApiModel.PageName = PageName;
                patchApiModel.PatchRequestBody = jsonBody;
                IResult<int> result = await BookingService.GarageAppointmentDateTime<int>(patchApiModel, Convert.ToInt32(BookingId));
                if (result.Succeeded)
                {
                    // After the remark is saved, the booking status is updated with
                    // AddedAdditionalInfo; the message below is shown whatever that update
                    // returns.
                    var updateBookingResult = await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(PageName, Convert.ToInt32(BookingId), "AddedAdditionalInfo");
                    EnableRemark = false;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["addtionalInfo"]));
                }
                else
                {
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveRemark), JsonHelper.ToJson(new { patchApiModel = patchApiModel }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                RemarkLoader = false;
            }
        }

        protected void EditRemark()
        {
            EnableRemark = true;
        }
        #endregion

        #region SubmitCart 
        protected async Task SubmitCart()
        {
            try
            {
                Loader = true;
                // Local checks run first, in order: date, pickup slot, drop-off slot, pickup
                // address and delivery address, then the two postcode checks against the server.
                if (AppointmentDate == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
                }
                else if (PickUpTimeId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectSlots"]));
                }
                else if (DropOffTimeId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliverySlot"]));
                }
                else if (createBookingModel.PickupAddressId == null || createBookingModel.PickupAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                }
                else if (createBookingModel.DeliveryAddressId == null || createBookingModel.DeliveryAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                }
                else if (!await CheckPostCode(selectedPickupModel.PostCode))
                {
                    createBookingModel.PickupAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongPickupPostcode"]));
                }
                else if (!await CheckPostCode(selectedDropoffModel.PostCode))
                {
                    createBookingModel.DeliveryAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongDropoffPostcode"]));
                }
                else
                {
                    // Then come three writes in a fixed order, each stopping the submit on
                    // failure: the slot and postcode, the nearest garage, and the addresses.
                    await confirmAppointmentSlot();
                    if (!IsAppointmentSlotSaved)
                        return;
                    await AssignedGarage();
                    if (IsGarageAssignFailed)
                        return;
                    await AddUpdateAddressForDynamic();
                    if (!IsAddressSaved)
                        return;
                    // The user checks run after the writes, so a missing pickup or delivery user
                    // leaves the slot, garage and addresses already saved.
                    if (bookingAuthorizedUserModels.Where(b => b.PickUp.GetValueOrDefault()).Count() == 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));
                    }
                    else if (bookingAuthorizedUserModels.Where(b => b.Delivery.GetValueOrDefault()).Count() == 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));
                    }
                    else
                    {
                        // Reached only when every check and write above passed.
                        NavigationManager?.NavigateTo("/booking-review-concierge");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveRemark));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        #endregion

        #region ERPOrder
        protected async Task SetERPOrder()
        {
            PatchBaseModel patchModel = new PatchBaseModel();
            try
            {
                createBookingModel.ERPOrderId = createBookingModel.ERPOrderId;
                var jsonPatch = new JsonPatchDocument<BookingModel>();
                // Trims the model's strings through the helper and keeps the returned model.
                createBookingModel = WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                jsonPatch.Replace(e => e.ERPOrderId, createBookingModel.ERPOrderId);
                string jsonBody = Newtonsoft.Json.JsonConvert.SerializeObject(jsonPatch);
                patchModel.ActionName = "Patch";
                patchModel.PageName = PageName;
                patchModel.PatchRequestBody = jsonBody;
                // Patches only ERPOrderId through the generic client. The result is not inspected,
                // and the display switches back either way.
                var result = await ApiServices.Patch<int>(ApiConstants.Booking.PatchBooking, patchModel, BookingId.ToString(), null, null);
                displayOrderNumber = "none";
                changeDisplayOrderNumber = "block";
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetERPOrder), JsonHelper.ToJson(new { patchModel = patchModel }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected void changeERPOrder()
        {
            displayOrderNumber = "block";
            changeDisplayOrderNumber = "none";
        }
        #endregion

        protected async Task confirmAppointmentSlot()
        {
            try
            {
                // Reset first, so an exception leaves it false and SubmitCart stops.
                IsAppointmentSlotSaved = false;
                PatchBaseModel patchModel = new PatchBaseModel();
                var jsonPatch = new JsonPatchDocument<BookingModel>();
                // PickupDate goes through ConvertUtcToLocalDateOnly, while DropOffDate is sent as
                // found in the drop-off list.
                jsonPatch.Replace(e => e.PickupDate, ConvertToDatetime.ConvertUtcToLocalDateOnly(AppointmentDate));
                // The pickup and drop-off times are sent as the slot texts chosen earlier.
                jsonPatch.Replace(e => e.PickupTime, SelectedSlotTime);
                jsonPatch.Replace(e => e.DropOffDate, SelectedDropOffDate);
                jsonPatch.Replace(e => e.DropOffTime, SelectedDropOffTime);
                jsonPatch.Replace(e => e.PostCode, postCode);
                // False records that this booking uses the concierge service.
                jsonPatch.Replace(e => e.WithOutConcierge, false);
                string jsonBody = Newtonsoft.Json.JsonConvert.SerializeObject(jsonPatch);
                patchModel.ActionName = "Patch";
                patchModel.PageName = PageName;
                patchModel.PatchRequestBody = jsonBody;
                IResult<int> result = await BookingService.GarageAppointmentDateTime<int>(patchModel, Convert.ToInt32(BookingId));
                // Success needs a non-null, succeeded result; otherwise the server's first
                // message, or a generic one, is shown.
                IsAppointmentSlotSaved = result != null && result.Succeeded;
                if (!IsAppointmentSlotSaved)
                {
                    if (result != null && result.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    else
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(confirmAppointmentSlot), JsonHelper.ToJson(new { postCode = postCode, AppointmentDate = AppointmentDate, BookingId = BookingId }));
                // Show Notification For Exception.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }

        }

    }

}
