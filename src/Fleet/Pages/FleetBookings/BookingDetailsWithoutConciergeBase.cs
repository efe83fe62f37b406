/*
 * Drives a booking details page for bookings handled without a concierge: it loads the booking,
 * its service summary, status timeline, delivery photos and delivery time slots, and lets a
 * manager approve or reject services and additional work. It also lets the manager edit the ERP
 * order number, the booked services and the garage with its appointment date. OnInitializedAsync
 * stores the booking id in session storage and calls Load, which fills the shared models that the
 * markup binds to. Each edit action follows the same pattern: open an edit flag, collect input,
 * call a service, show a notification, then refetch through GetBookingDetails or Load. Dispose
 * clears the stored booking id again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings
{
    public class BookingDetailsWithoutConciergeBase : ComponentBase, IDisposable
    {
        /// <summary>
        /// Loader flags are set true around server calls and reset in finally blocks so the markup
        /// can show spinners; only some of them are toggled in this class.
        /// </summary>
        protected bool TrackManagerLoader = false;
        protected bool loadingSlotsAddress = false;
        protected bool AuthLoader = false;
        protected bool wheelLoading = false;
        protected bool driverLoading = false;
        protected bool serviceLoader = false;
        protected bool mileageLoading = false;
        protected bool bookingDetailLoader = false;
        protected string ERPOrderNumber = string.Empty;
        protected int AddressId = 0;
        protected int TotalGarage = 0;
        /// <summary>
        /// Holds BookingId, AspNetUserId and CompanyLogo for this page; BookingId is written on
        /// init and blanked on Dispose.
        /// </summary>
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IBookingService BookingService { get; set; } = null!;
        [Inject] public IBookingRecommendationService BookingRecommendationService { get; set; } = null!;
        [Inject] private ISettingService SettingService { get; set; } = null!;
        [Inject] public IGarageBookingService GarageBookingService { get; set; } = null!;
        [Inject] private IMetaDataService MetaDataService { get; set; } = null!;
        [Inject] private IAddressService AddressService { get; set; } = null!;
        [Inject] private IGarageService GarageService { get; set; } = null!;
        [Inject] private ICollectionDeliveryTimeSlotService CollectionDeliveryTimeSlotService { get; set; } = null!;
        [Inject] private IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; } = null!;
        /// <summary>
        /// Numeric text parsed with Convert.ToInt32 wherever a service needs an int; a null value
        /// parses to 0, which skips loading in OnInitializedAsync.
        /// </summary>
        [Parameter] public string BookingId { get; set; } = null!;
        [Parameter] public string BookingType { get; set; } = null!;
        [Inject] private NavigationManager NavigationManager { get; set; } = null!;
        [Inject] public ILogger<BookingDetails> Logger { get; set; } = null!;
        [Inject] private IStringLocalizer<ResourceMainBookings> Localizer { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; } = null!;
        /// <summary>
        /// Maps the approve/reject choice to its localized label, filled in OnInitializedAsync.
        /// </summary>
        protected Dictionary<bool, string> ServiceApprove { get; set; } = null!;
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        private DisplayHelper DisplayHelper { get; set; } = null!;
        [CascadingParameter] public Task<AuthenticationState> AuthenticationState { get; set; } = null!;
        /// <summary>
        /// Reused across ApproveByService calls; its approval list is rebuilt on each submit that
        /// has services.
        /// </summary>
        public ApproveFleetBookingModel ApproveFleetBooking { get; set; } = new ApproveFleetBookingModel();
        public BookingModel BookingModel { get; set; } = new BookingModel();
        public RecommendationDetails RecommendationDetails { get; set; } = new RecommendationDetails();
        public BookingSaveRecommendation BookingSaveRecommendation { get; set; } = new BookingSaveRecommendation();
        public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
        public List<TimeSlotModel> GetAllTimeSlotsCollection { get; set; }
        public List<TimeSlotModel> GetAllTimeSlotsDelivery { get; set; }
        protected string EditTier { get; set; } = null!;
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        public EventCallback<bool> UserResponse { get; set; }
        private readonly string pageName = "BookingDetails";
        protected bool PageProcessing = true;
        protected string CompanyLogo = string.Empty;
        protected string postCode = string.Empty;
        protected string AspNetUserId = string.Empty;
        protected string ViewImageUrl = string.Empty;
        /// <summary>
        /// Shared request model: every method overwrites PageName and ActionName before its call,
        /// so the values always reflect the latest caller.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        private BookingDetailsByHistory bookingDetailsByHistory = new BookingDetailsByHistory();
        protected List<MetaDataModel> metaDataModel { get; set; } = new List<MetaDataModel> { };
        protected GetCarPicsModel getCarPicsModel = new GetCarPicsModel();
        public GetBookingServiceSummaryModel getServiceSummaryModel = new GetBookingServiceSummaryModel();
        protected string BookingInfoTab = string.Empty;
        protected string BookingSummaryTab = string.Empty;
        protected string BookingInfo = string.Empty;
        protected string BookingSummary = string.Empty;
        protected string DiscountEnabled = string.Empty;
        protected string DisplayFSLPriceToManagerEnabled = string.Empty;
        public List<TimeSlotModel> DropOffTime = new List<TimeSlotModel>(), PickupTime = new List<TimeSlotModel>();
        private string WerkStarsIds = string.Empty;
        private BookingSaveRecommendation bookingSaveRecommendation = new BookingSaveRecommendation();
        /// <summary>
        /// Media keys for the garage photos shown on the page.
        /// </summary>
        protected List<string> GaragePics = new List<string>
        {
            "LeftFrontTyrePic", "RearViewPic", "RightTotalPic", "RightFrontFenderPic"
        };
        /// <summary>
        /// overviewEdit, garageEdit and serviceBooking stay true while their section is only
        /// displayed; the edit methods below set them false to open the editor and back to true on
        /// close or successful save.
        /// </summary>
        protected bool overviewEdit = true, garageEdit = true, timeSlots = true, updateAddress = true, authUsers = true, DisplayAllUser = true, wheelColletion = true, viewAssignGarageDeriver = true, serviceBooking = true, mileageEdit = true;
        public bool DisplayAllAuthorizedUser { get; set; } = true;
        BookingAddressModel selectedPickupModel = new BookingAddressModel(), selectedDropoffModel = new BookingAddressModel();
        public CompanyVehicleCreateModel GetCustomerVehicleByIdResponse = new CompanyVehicleCreateModel();
        protected List<BookingAddressModel> addressesSortListModel = new List<BookingAddressModel>(), PickupAddressModel = new List<BookingAddressModel>(), DeliveryAddressModel = new List<BookingAddressModel>();
        protected string BookingBy = string.Empty;
        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new List<BookingAuthorizedUserModel>();
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
        /// <summary>
        /// Default dialling code used by the page; backgroundChange is cleared when the wheel popup
        /// closes.
        /// </summary>
        protected string contryCode = "49", backgroundChange = string.Empty;
        protected string noRecords = string.Empty;
        protected bool checkTierHotel = true;
        public List<MetaDataModel> TyreProfiles = new List<MetaDataModel>(), WheelLocation = new List<MetaDataModel>();
        protected List<WheelHotelModel> wheelHotelModels = new List<WheelHotelModel>();
        protected List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new List<GetCompanyServiceAndPriceModel>();
        protected TierHotelModel tierHotelModel = new TierHotelModel();
        public int PageNumber { get; set; } = 1;
        public SearchWheelHotelQuery searchWheelHotelQuery = new SearchWheelHotelQuery();
        protected Dictionary<string, string> contryCodes;
        public List<ServicePriceMatrixDetails> servicePriceMatrixDetails = new List<ServicePriceMatrixDetails>();
        /// <summary>
        /// Pending service selection built by onServiceChange and ChangeSelection and submitted by
        /// onServiceSave.
        /// </summary>
        public UpdateBookingServicesRequestModel updateBookingServices = new UpdateBookingServicesRequestModel();
        /// <summary>
        /// Its isUpdateBookingServicesWithoutRules flag selects which update endpoint onServiceSave
        /// calls and is reset after that call.
        /// </summary>
        public UpdateBookingServicesWithoutRules updateBookingServicesWithoutRules = new UpdateBookingServicesWithoutRules();
        protected bool changeWithoutRule = true;
        public BookingAuthorizedUserModel SelectedAuthorizedUser { get; set; } = new BookingAuthorizedUserModel();
        /// <summary>
        /// LoadGarage shows the garage spinner, garageIsAvailable says whether the last search
        /// returned garages, popupVisible controls the wheel popup.
        /// </summary>
        protected bool LoadGarage = false, garageIsAvailable, popupVisible;
        protected DefaultPostalCodeModel defaultPostalCodeModel = new DefaultPostalCodeModel();
        protected List<GarageListModel> garageListModels = new List<GarageListModel>() { };
        protected GarageListModel garageListModel = new GarageListModel();
        /// <summary>
        /// Appointment date for the garage search; seeded from the booking's pickup date and
        /// required by GetAllGarage and onGarageSave.
        /// </summary>
        protected DateTime? AppointmentDate = null;
        protected bool wheelServicePopup = true, loadingWheelPopup;
        public bool? IsReplacementMobilityServiceSelected { get; set; } = null;
        /// <summary>
        /// Sets up localized helpers and tab classes before any await so the first render already
        /// has them, then loads data only for a positive booking id.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            DisplayHelper = new DisplayHelper(LocalizerComman);
            contryCodes = new Dictionary<string, string> { { "+49", "49" } };
            ServiceApprove = new Dictionary<bool, string> { { true, Localizer["approve"] }, { false, Localizer["reject"] } };
            // The tab values are CSS class strings; exactly one tab and its pane get the active
            // classes.
            if (BookingType == "PendingApprovals" || BookingType == "ToDo")
            {
                BookingSummaryTab = "active";
                BookingSummary = "show active";
                BookingInfo = string.Empty;
                BookingInfoTab = string.Empty;
            }
            else
            {
                BookingSummaryTab = string.Empty;
                BookingSummary = string.Empty;
                BookingInfo = "show active";
                BookingInfoTab = "active";
            }
            try
            {
                // A non-numeric BookingId makes Convert.ToInt32 throw, which lands in the catch
                // below and shows the generic error message instead of loading.
                if (Convert.ToInt32(BookingId) > 0)
                {
                    await SessionStorage.SetItemAsync("BookingId", BookingId);
                    AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                    // The user id is read from session first; only when missing is it taken from
                    // the first claim whose type contains "nameidentifier" and cached back into
                    // session for later pages.
                    if (string.IsNullOrEmpty(AspNetUserId))
                    {
                        var user = (await AuthenticationState).User;
                        if (user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                        {
                            AspNetUserId = user.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
                            await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        }
                    }
                    CompanyLogo = await SessionStorage.GetItemAsync<string>("CompanyLogo");
                    // Load later replaces AspNetUserId with the booking's employee or manager id.
                    await Load();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"OnInitializedAsync", JsonHelper.ToJson(new {AspNetUserId,BookingId}));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Reloads the whole page state; it is also called after successful approvals so counts and
        /// statuses reflect the server.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true; ;
                MetaDataBaseModel metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "Load";
                metaDataBaseModel.MetaDataName = "MediaTaken";
                // The MediaTaken metadata must be loaded before BindEmployeePickupPics, because
                // that method writes image URLs into these entries.
                var getAllMetaData = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                metaDataModel = getAllMetaData.Data != null ? getAllMetaData.Data : new List<MetaDataModel>();
                // Entries are sorted by SortBy so photos render in a fixed order.
                metaDataModel = metaDataModel.OrderBy(m => m.SortBy).ToList();
                await SetGernalSetting();
                // GetBookingDetails catches its own errors, so Load continues with whatever
                // BookingModel then holds; the steps after it read BookingModel.
                await GetBookingDetails();
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                // The "ServiceAndPendingAdditionalWork" summary feeds both ApproveByService and
                // ApproveRecommendation.
                var CarServiceStatuslabel = await BookingService.GetBookingServiceSummary<GetBookingServiceSummaryModel>(baseModel, System.Convert.ToInt32(BookingId), "ServiceAndPendingAdditionalWork");
                getServiceSummaryModel = CarServiceStatuslabel.Data;
                var response = await BookingCallFlowTimelineMasterService.GetBookingCALLALIOTracker<BookingStatusModel>(baseModel, Convert.ToInt32(BookingId));
                bookingStatusModels = response.Data;
                bookingStatusModels = bookingStatusModels.OrderBy(b => b.SortBy).ToList();
                await BindEmployeePickupPics();
                // Prefers the employee's user id and falls back to the manager's when the booking
                // has no employee.
                AspNetUserId = string.IsNullOrEmpty(BookingModel.AspnetUserId) ? BookingModel.ManagerAspnetUserId : BookingModel.AspnetUserId;
                var response2 = await CollectionDeliveryTimeSlotService.GetByTimeSlotType<TimeSlotModel>(baseModel, "Delivery");
                GetAllTimeSlotsDelivery = response2.Data;
                // Needs BookingModel loaded, so it runs last.
                SetBookingAddressBy();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"Load", JsonHelper.ToJson(new {AspNetUserId, BookingId, BookingModel, getServiceSummaryModel, bookingStatusModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure so the page never stays in the processing state.
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Decides who booked the car from BookingModel in priority order: an employee id wins;
        /// otherwise a manager id with IsManagerOwnedCar true gives "Manager"; everything else,
        /// including a manager id on a car not owned by the manager, gives "AuthorizedUser".
        /// Example: AspnetUserId empty, ManagerAspnetUserId set, IsManagerOwnedCar false gives
        /// "AuthorizedUser".
        /// </summary>
        private void SetBookingAddressBy()
        {
            if (!string.IsNullOrEmpty(BookingModel.AspnetUserId))
            {
                BookingBy = "Employee";
                return;
            }
            if (!string.IsNullOrEmpty(BookingModel.ManagerAspnetUserId))
            {
                if (BookingModel.IsManagerOwnedCar == true)
                {
                    BookingBy = "Manager";
                    return;
                }
            }
            BookingBy = "AuthorizedUser";
        }
        /// <summary>
        /// Refetches the booking including its service history flag and replaces BookingModel; most
        /// edit actions call this after saving so the page shows server values.
        /// </summary>
        protected async Task GetBookingDetails()
        {
            try
            {
                AuthLoader = true;
                bookingDetailsByHistory.PageName = pageName;
                bookingDetailsByHistory.ActionName = "GetBookingDetails";
                var data = await BookingService.GetBookingDetailsIncludingServiceHistoryflag<BookingModel>(bookingDetailsByHistory, BookingId);
                BookingModel = data.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"GetBookingDetails", JsonHelper.ToJson(new {AspNetUserId, BookingId, BookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                AuthLoader = false;
            }
        }

        /// <summary>
        /// Reads two settings as strings; a null response leaves the previous value in place.
        /// </summary>
        private async Task SetGernalSetting()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "SetGernalSetting";
                var generalSetting = await SettingService.GetSettingValue<string>(baseModel, "DiscountEnabled");
                if (generalSetting != null)
                    DiscountEnabled = generalSetting.Data;
                generalSetting = await SettingService.GetSettingValue<string>(baseModel, "DisplayFSLPriceToManagerEnabled");
                if (generalSetting != null)
                    DisplayFSLPriceToManagerEnabled = generalSetting.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetGernalSetting", JsonHelper.ToJson(new { AspNetUserId, BookingId, DiscountEnabled, BookingModel, DisplayFSLPriceToManagerEnabled }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Fetches the "EmployeeDelivery" photos and copies each media URL onto the metadata entry
        /// whose MetadataValue equals the media key.
        /// </summary>
        protected async Task BindEmployeePickupPics()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "BindEmployeePickupPics";
                var cardetail = await BookingService.GetCarDeliveryDetails<GetCarPicsModel>(baseModel, Convert.ToInt32(BookingId), "EmployeeDelivery");
                // Keeps the previous model when the service returns no data.
                getCarPicsModel = cardetail.Data != null ? cardetail.Data : getCarPicsModel;
                if (getCarPicsModel.BookingMedias != null)
                {
                    // The signature entry is removed first so it never matches a metadata entry or
                    // shows as a photo.
                    getCarPicsModel.BookingMedias.Remove("SignatureTakenAtEmployeeDuringDelivery");
                    // When a key holds several media items, each overwrites ImageUrl in turn, so
                    // the last item wins; for example two RearViewPic items leave the second
                    // item's URL.
                    foreach (var bookingMedia in getCarPicsModel.BookingMedias)
                        foreach (BookingMedia item in bookingMedia.Value)
                            metaDataModel.Where(m => m.MetadataValue == bookingMedia.Key).ToList().ForEach(s => s.ImageUrl = item.MediaUrl);;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"BindEmployeePickupPics", JsonHelper.ToJson(new {AspNetUserId, BookingId, getCarPicsModel, metaDataModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Sets the URL of the image the page shows enlarged.
        /// </summary>
        protected async Task ViewImage(MetaDataModel item)
        {
            ViewImageUrl = item.ImageUrl;
        }
        /// <summary>
        /// Submits the manager's decisions on booked services as one request, then reports whether
        /// all, none or some were approved.
        /// </summary>
        protected async Task ApproveByService()
        {
            try
            {
                PageProcessing = true; ;
                var bookingServices = getServiceSummaryModel.ServiceDetails.BookingServiceDetails.ToList();
                if (bookingServices.Count > 0)
                {
                    ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections = new List<ServicePackagePriceApprovalRejections>();
                    foreach (var model in bookingServices)
                    {
                        // Only services whose buttons are enabled need a decision; the first
                        // undecided one aborts the whole submit before any request is sent.
                        if (!model.DisableApproveRejectButton && model.IsApproved == null)
                        {
                            ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["approveService"]));
                            PageProcessing = false;
                            return;
                        }
                        // A rejection must carry a comment; the first rejection without one aborts
                        // the submit.
                        if (!model.DisableApproveRejectButton && model.IsApproved == false && string.IsNullOrEmpty(model.ApproveRejectComment))
                        {
                            ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                            PageProcessing = false;
                            return;
                        }
                        // Services with disabled buttons are still sent; an undecided IsApproved
                        // is sent as false.
                        var servicePackagePrice = new ServicePackagePriceApprovalRejections { Id = model.BookingServiceId, IsApproved = model == null ? false : model.IsApproved == null ? false : model.IsApproved, ApproveRejectComment = model?.ApproveRejectComment };
                        ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections.Add(servicePackagePrice);
                    }
                }
                ApproveFleetBooking.BookingId = Convert.ToInt32(BookingId);
                ApproveFleetBooking.PageName = pageName;
                ApproveFleetBooking.ActionName = "Post";
                var response = await BookingService.ApproveByPackage<bool>(ApproveFleetBooking);
                PageProcessing = false;
                if (response.Succeeded)
                {
                    // countApprove is the total, countPendingApproveApi the approved count and
                    // countApprovedFalse the rejected count. Example: three items with two
                    // approved and one rejected match neither equality, so the partial message is
                    // shown; three approved show the approved message.
                    int? countApprove = ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Count(), countPendingApproveApi = ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == true).Count(), countApprovedFalse = ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == false).Count();
                    if (countApprove == countPendingApproveApi)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenapproved"]));
                    else if (countApprove == countApprovedFalse)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenrejected"]));
                    else
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenpartiallyapproved"]));
                    // Reloads the page so the summary shows the saved decisions.
                    await Load();
                }
                else
                {
                    // Only the first server message is shown.
                    if (response != null && !response.Succeeded && response.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"ApproveByService", JsonHelper.ToJson(new {AspNetUserId, BookingId, getServiceSummaryModel, ApproveFleetBooking }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Same flow as ApproveByService for pending additional work, except every item needs a
        /// decision because there is no disabled-button check.
        /// </summary>
        protected async Task ApproveRecommendation()
        {
            try
            {
                PageProcessing = true; ;
                BookingSaveRecommendation.BookingId = Convert.ToInt32(BookingId);
                BookingSaveRecommendation.PageName = pageName;
                BookingSaveRecommendation.ActionName = "Post";
                // The list is always recreated, so with no additional work items both counts below
                // are zero and the approved message is shown.
                BookingSaveRecommendation.BookingRecommendationItems = new List<BookingRecommendationItems>();
                foreach (var model in getServiceSummaryModel.CompanyPendingAdditionalWorkDetails.AdditionalWorkItemDetails)
                {
                    if (model.IsApproved == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["approveAdditionalWork"]));
                        PageProcessing = false;
                        return;
                    }
                    // Rejected items need a comment; the first without one stops the submit.
                    if (model.IsApproved == false && string.IsNullOrEmpty(model.ApproveRejectComment))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                        PageProcessing = false;
                        return;
                    }
                    BookingSaveRecommendation.BookingRecommendationItems.Add(new BookingRecommendationItems { Id = model.Id, IsApproved = model.IsApproved == null ? false : model.IsApproved, ApproveRejectComment = model.ApproveRejectComment });
                }
                BookingSaveRecommendation.BookingRecommendationItems = BookingSaveRecommendation.BookingRecommendationItems.ToList();
                var response = await BookingRecommendationService.ApproveRecommendationById<bool>(BookingSaveRecommendation);
                PageProcessing = false;
                if (response.Succeeded)
                {
                    // Same counting as in ApproveByService: total, approved and rejected items
                    // decide which of the three messages appears.
                    int? countApprove = BookingSaveRecommendation?.BookingRecommendationItems?.Count(), countPendingApproveApi = BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == true).Count(), countApprovedFalse = BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == false).Count();
                    if (countApprove == countPendingApproveApi)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenapproved"]));
                    else if (countApprove == countApprovedFalse)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenrejected"]));
                    else
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenpartiallyapproved"]));
                    await Load();
                }
                else
                {
                    if (response != null && !response.Succeeded && response.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"ApproveRecommendation", JsonHelper.ToJson(new {AspNetUserId, BookingId, getServiceSummaryModel, BookingSaveRecommendation }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Returns to the bookings list.
        /// </summary>
        protected async Task Cancel()
        {
            NavigationManager?.NavigateTo("/bookings", false, false);
        }
        /// <summary>
        /// Blanks the booking id stored in session during initialization.
        /// </summary>
        public async void Dispose()
        {
            await SessionStorage.SetItemAsync("BookingId", string.Empty);
        }

        /// <summary>
        /// Bound to the approve/reject control of a service: approving clears any reject comment
        /// and disables its input; rejecting or clearing the choice enables the comment input.
        /// </summary>
        public void OnChangeHandler(ServicesDetails model)
        {
            if (model.IsApproved == true)
            {
                model.ApproveRejectComment = null;
                model.ApproveRejectEnable = false;
            }
            else
            {
                model.ApproveRejectEnable = true;
            }
        }
        /// <summary>
        /// Same rule as OnChangeHandler for additional work items.
        /// </summary>
        public void AdditionalOnChangeHandler(AdditionalWorkItemDetails model)
        {
            if (model.IsApproved == true)
            {
                model.ApproveRejectComment = null;
                model.ApproveRejectEnable = false;
            }
            else
            {
                model.ApproveRejectEnable = true;
            }
        }

        /// <summary>
        /// Copies the current ERP order id into the editable field and opens the overview editor,
        /// so cancelling leaves BookingModel unchanged.
        /// </summary>
        protected void onOverivewChange()
        {
            ERPOrderNumber = BookingModel.ERPOrderId;
            overviewEdit = false;
        }
        /// <summary>
        /// Sends a JSON Patch with a single replace operation on ERPOrderId, serialized with
        /// Newtonsoft.Json, and updates the local model only when the server accepts it.
        /// </summary>
        protected async Task onOverivewSave()
        {
            PatchBaseModel patchBaseModel = new PatchBaseModel();
            try
            {
                bookingDetailLoader = true;
                var booking = new JsonPatchDocument<BookingModel>();
                booking.Replace(e => e.ERPOrderId, ERPOrderNumber);
                var value = Newtonsoft.Json.JsonConvert.SerializeObject(booking);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = value;
                // The encoded section name "Booking Details" is passed along with the patch.
                var response = await BookingService.PatchBookedService<int>(patchBaseModel, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Booking Details"));
                if (response.Succeeded)
                {
                    // The local model is updated directly rather than refetched.
                    BookingModel.ERPOrderId = ERPOrderNumber;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["updateerpOrderNumber"]));
                }
                else
                {
                    if (response != null && !response.Succeeded && response.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(response, response.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"onOverivewSave", JsonHelper.ToJson(new {AspNetUserId, BookingId, patchBaseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // The editor closes whether the save succeeded, failed or threw.
                overviewEdit = true;
                bookingDetailLoader = false;
            }
        }
        protected void onOverivewClose()
        {
            overviewEdit = true;
        }
        /// <summary>
        /// Opens the service editor: loads the services offered for the booking's mileage and
        /// rebuilds the pending selection from the currently booked services.
        /// </summary>
        protected async Task onServiceChange()
        {
            try
            {
                serviceLoader = true;
                serviceBooking = false;
                wheelServicePopup = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "onServiceChange";
                var booking = await BookingService.getBookedServices<GetCompanyServiceAndPriceModel>(baseModel, Convert.ToInt32(BookingId), Convert.ToInt32(BookingModel.MileageSelectedForBooking));
                getCompanyServiceAndPriceModels = booking.Data;
                var service = new GetCompanyServiceAndPriceModel();
                // The pending selection is cleared first so repeated opens do not duplicate
                // entries.
                updateBookingServices?.ServicePriceMatrixDetails?.Clear();
                // Each booked service found in the offered list is marked AddToCart and added
                // through ChangeSelection; booked services not offered are left out of the pending
                // selection.
                foreach (var selectedService in BookingModel?.ServicePriceMatrixDetails)
                {
                    service = getCompanyServiceAndPriceModels?.Where(s => s.ServiceId == selectedService.ServiceId).FirstOrDefault();
                    if (service != null)
                    {
                        service.AddToCart = true;
                        ChangeSelection(service);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"onServiceChange", JsonHelper.ToJson(new { AspNetUserId, BookingId, BookingModel, getCompanyServiceAndPriceModels, updateBookingServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                serviceLoader = false;
            }
        }

        /// <summary>
        /// Adds or removes one service in the pending selection according to its AddToCart flag,
        /// and stamps the booking id and mileage onto the request.
        /// </summary>
        protected void ChangeSelection(GetCompanyServiceAndPriceModel model)
        {
            try
            {
                wheelServicePopup = true;
                updateBookingServices.BookingId = Convert.ToInt32(BookingId);
                updateBookingServices.MileageSelectedForBooking = Convert.ToInt32(BookingModel.MileageSelectedForBooking);
                if (model.AddToCart)
                {
                    // Adding appends without checking for an existing entry with the same
                    // ServiceId.
                    updateBookingServices?.ServicePriceMatrixDetails?.Add(new ServicePriceMatrixDetails()
                    {
                        PriceMatrixId = model.Id,
                        ServiceId = model.ServiceId,
                        ServiceName = model.ServiceName,
                        Price = model.Price,
                        IsTyreChangeService = model.IsTyreChangeService
                    });
                }
                else
                {
                    // Removal deletes the first entry with the same ServiceId; if none exists
                    // FindIndex returns -1, RemoveAt throws and the catch shows the generic error.
                    updateBookingServices?.ServicePriceMatrixDetails?.RemoveAt(updateBookingServices.ServicePriceMatrixDetails.FindIndex(s => s.ServiceId == model.ServiceId));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"ChangeSelection", JsonHelper.ToJson(new { AspNetUserId, BookingId, model, updateBookingServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Saves the pending service selection through one of two endpoints, chosen by the
        /// without-rules flag.
        /// </summary>
        protected async Task onServiceSave()
        {
            try
            {
                // An empty selection shows a warning and sends nothing.
                if (updateBookingServices?.ServicePriceMatrixDetails?.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectService"]));
                    return;
                }
                serviceLoader = true;
                updateBookingServices.SendUpdateNotification = true;
                updateBookingServices.SectionName = CommonMethod.EnCodeString("Booked Service");
                // Normal path: the rules-based update; on success the booking is refetched and the
                // editor closed.
                if(!updateBookingServicesWithoutRules.isUpdateBookingServicesWithoutRules)
                {
                    var response = await BookingService.UpdateBookedServices<int>(updateBookingServices);
                    if (response.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["serviceUpdated"]));
                        await GetBookingDetails();
                        serviceBooking = true;
                    }
                    else
                    {
                        if (response != null && !response.Succeeded && response.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(response.Messages[0]));
                    }
                }
                else
                {
                    // Without-rules path: the flag object is filled with booking id, mileage as
                    // text and the pending services before UpdateBookingServiceWithoutRules is
                    // called.
                    updateBookingServicesWithoutRules.BookingId = Convert.ToInt32(BookingId);
                    updateBookingServicesWithoutRules.mileageSelectedForBooking = BookingModel.MileageSelectedForBooking.ToString();
                    updateBookingServicesWithoutRules.ServicePriceMatrixDetails = updateBookingServices.ServicePriceMatrixDetails;
                    var response = await BookingService.UpdateBookingServiceWithoutRules<int>(updateBookingServices);
                    if (response.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["serviceUpdated"]));
                        await GetBookingDetails();
                        serviceBooking = true;
                    }
                    else
                    {
                        if (response != null && !response.Succeeded && response.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(response.Messages[0]));
                    }
                    // The flag is reset after this path whether the call succeeded or not, unless
                    // the call threw.
                    updateBookingServicesWithoutRules.isUpdateBookingServicesWithoutRules = false;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"onServiceSave", JsonHelper.ToJson(new { AspNetUserId, BookingId, updateBookingServicesWithoutRules, updateBookingServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                serviceLoader = false;
            }
        }
        /// <summary>
        /// Closes the service editor without saving; the pending selection is rebuilt the next time
        /// it opens.
        /// </summary>
        protected void onServiceClose()
        {
            serviceBooking = true;
        }

        /// <summary>
        /// Validates the wheel fields edited in the popup and closes it; no request is sent here.
        /// </summary>
        protected async Task popupWheelColletionSave()
        {
            try
            {
                loadingWheelPopup = true;
                // Checks run in order and stop at the first failure: tyre profile, location type,
                // then location-specific data.
                if (string.IsNullOrEmpty(BookingModel.TyreProfile))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectWheel"]));
                    return;
                }
                if (string.IsNullOrEmpty(BookingModel.WheelLocationType))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectWheelLocation"]));
                    return;
                }
                // Location types are compared in lower case, so any casing of these names matches.
                if (BookingModel.WheelLocationType.ToLower() == "ronyahotel" && !BookingModel.WheelLocationId.HasValue)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["wheelNotFound"]));
                    return;

                }
                if (BookingModel.WheelLocationType.ToLower() == "tirehotel" && tierHotelModel == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["addWheelHotel"]));
                    return;
                }
                popupVisible = false;
                backgroundChange = string.Empty;
                wheelServicePopup = false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"popupWheelColletionSave", JsonHelper.ToJson(new {AspNetUserId, BookingId, BookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on early returns too, so the popup spinner always stops.
                loadingWheelPopup = false;
            }
        }
        /// <summary>
        /// Closes the wheel popup and refetches the booking so wheel fields edited in the popup are
        /// replaced by server values.
        /// </summary>
        protected async Task popupWheelColletionClose()
        {
            popupVisible = false;
            backgroundChange = string.Empty;
            wheelServicePopup = false;
            await GetBookingDetails();
        }
        /// <summary>
        /// Opens the authorized user form for an existing entry after recording whether replacement
        /// mobility is booked.
        /// </summary>
        protected void EditAuthorizedUser(BookingAuthorizedUserModel authorizedUser)
        {
            CheckReplacementMobilityServiceSelected();
            SelectedAuthorizedUser = authorizedUser;
            DisplayAllAuthorizedUser = false;
        }
        /// <summary>
        /// Opens the authorized user form with an empty model.
        /// </summary>
        protected void AddAuthorizedUser()
        {
            CheckReplacementMobilityServiceSelected();
            SelectedAuthorizedUser = new BookingAuthorizedUserModel();
            DisplayAllAuthorizedUser = false;
        }
        /// <summary>
        /// Returns to the user list and refetches the booking so the list reflects any change.
        /// </summary>
        protected async Task CloseAuthorizedUser()
        {
            DisplayAllAuthorizedUser = true;
            await GetBookingDetails();
        }
        /// <summary>
        /// Null when BookingModel or its service list is null; otherwise true when any booked
        /// service has SubComponentName "ReplacementMobility".
        /// </summary>
        private void CheckReplacementMobilityServiceSelected()
        {
            IsReplacementMobilityServiceSelected = BookingModel?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");
        }
        /// <summary>
        /// Opens the garage editor seeded with the booking's postcode and pickup date, validates
        /// the postcode, lists garages and preselects the current garage.
        /// </summary>
        protected async Task onGarageChange()
        {
            garageEdit = false;
            LoadGarage = true;
            postCode = BookingModel.PostCode;
            AppointmentDate = BookingModel.PickupDate;
            await GetPostCodeDetails();
            garageListModel = new GarageListModel();
            await GetAllGarage();
            // Set after GetAllGarage because that method resets garageListModel; this lets
            // onGarageSave succeed without choosing a garage again.
            garageListModel.GarageAspNetId = BookingModel.GarageDetail.AspnetUserId;
            LoadGarage = false;
        }
        /// <summary>
        /// A new postcode discards the previous lookup result, so garage search and save are
        /// refused until GetPostCodeDetails succeeds again.
        /// </summary>
        protected void clearPostcodeDetails(string value)
        {
            postCode = value;
            defaultPostalCodeModel = new DefaultPostalCodeModel();
        }
        /// <summary>
        /// Looks up a B2B postcode and accepts it only when the result is marked for bookings
        /// without concierge.
        /// </summary>
        protected async Task GetPostCodeDetails()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetPostCodeDetails";
                // Empty or whitespace-only postcodes are rejected before any call.
                if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
                    return;
                }
                var response = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, postCode.Trim(), "B2B");
                // Otherwise the first server message is shown, or a generic "service not
                // available" message when there is none.
                if (response != null && response.Data != null && ((response.Data.IswithoutConcierge != null && response.Data.IswithoutConcierge == true)))
                    defaultPostalCodeModel = response.Data;
                else if (response != null && response.Messages.Any())
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                else
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"OnInitializedAsync", JsonHelper.ToJson(new { postCode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Garage availability depends on the date, so the list and selection are cleared when the
        /// date changes.
        /// </summary>
        protected void GetAppointmentDate(DateTime? appointmentDate)
        {
            AppointmentDate = appointmentDate;
            garageListModels = new List<GarageListModel>();
            garageListModel = new GarageListModel();
        }
        /// <summary>
        /// Searches garages for the postcode, date and the booking's WerkStars service ids, then
        /// styles the list so the booking's current garage appears selected.
        /// </summary>
        protected async Task GetAllGarage()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetAllGarage";
                // Preconditions in order: non-blank postcode, a postcode lookup with a city, and
                // an appointment date.
                if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
                    return;
                }
                if (defaultPostalCodeModel == null || (defaultPostalCodeModel != null && string.IsNullOrEmpty(defaultPostalCodeModel.City)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterVelidPostcode"]));
                    return;
                }
                if (!AppointmentDate.HasValue)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
                    return;
                }
                LoadGarage = true;
                WerkStarsIds = string.Empty;
                // Builds a comma list of positive WerkStars ids by prefixing each id. Example: ids
                // 5 then 7 give "5," then "7,5,", and removing the trailing comma gives "7,5".
                foreach (var item in BookingModel.ServicePriceMatrixDetails)
                {
                    if (item.WerkStarsServiceId != null)
                    {
                        if (item.WerkStarsServiceId > 0)
                        {
                            WerkStarsIds = string.Concat(item.WerkStarsServiceId, ",", WerkStarsIds);
                        }
                    }
                }
                if (WerkStarsIds.Length > 0)
                    WerkStarsIds = WerkStarsIds.Remove(WerkStarsIds.Length - 1, 1);
                garageListModel = new GarageListModel();
                // The date is sent as yyyy-MM-dd and the booking id as text.
                var response = await GarageService.GetByPostCode<GarageListModel>(baseModel, postCode, AppointmentDate?.ToString("yyyy-MM-dd"), WerkStarsIds, Convert.ToString(BookingId));
                garageListModels = response.Data;
                TotalGarage = response.TotalCount;
                // Any server message is treated as "no garages" and kept in noRecords for display.
                if (response != null && response.Messages != null && response.Messages.Any())
                {
                    noRecords = response.Messages[0];
                    garageIsAvailable = false;
                    return;
                }
                if (garageListModels.Count() > 0)
                {
                    garageIsAvailable = true;
                    // All garages get the unselected style first; the one matching the booking's
                    // garage then gets the selected style and label.
                    garageListModels.ToList().ForEach(s => s.SelectedGarage = "border-btn-default");
                    garageListModels.ToList().ForEach(s => s.SelectionText = LocalizerComman["selectText"]);
                    garageListModels.Where(g => g.GarageAspNetId == BookingModel.GarageDetail.AspnetUserId).ToList().ForEach(g => {
                        g.SelectedGarage = "btn-default";
                        g.SelectionText = LocalizerComman["selected"];
                    });
                }
                else
                    garageIsAvailable = false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"SetRemark", JsonHelper.ToJson(new { postCode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoadGarage = false;
            }
        }
        /// <summary>
        /// Resets every garage to the unselected style, then marks the clicked one and makes it the
        /// garage that onGarageSave will assign.
        /// </summary>
        protected void selectedGarage(GarageListModel model)
        {
            garageListModels.ToList().ForEach(s =>
            {
                s.SelectedGarage = "border-btn-default";
                s.SelectionText = LocalizerComman["selectText"];
            });
            model.SelectedGarage = "btn-default";
            model.SelectionText = LocalizerComman["selected"];
            garageListModel = model;
        }
        /// <summary>
        /// Saves in two steps: patches the pickup date and postcode, and only if that succeeds
        /// posts the chosen garage for the booking.
        /// </summary>
        protected async Task onGarageSave()
        {
            GarageRequestModel garageRequestModel = new GarageRequestModel();
            PatchBaseModel patchBaseModel = new PatchBaseModel();
            try
            {
                // Same postcode and date preconditions as GetAllGarage, plus a garage must be
                // selected.
                if (defaultPostalCodeModel == null || (defaultPostalCodeModel != null && string.IsNullOrEmpty(defaultPostalCodeModel.City)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterVelidPostcode"]));
                    return;
                }
                if (!AppointmentDate.HasValue)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
                    return;
                }
                if (garageListModel == null || (garageListModel != null && string.IsNullOrEmpty(garageListModel.GarageAspNetId)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectGarage"]));
                    return;
                }
                LoadGarage = true;
                var booking = new JsonPatchDocument<BookingModel>();
                // Pickup date passes through ConvertUtcToLocalDateOnly before being patched.
                booking.Replace(e => e.PickupDate, ConvertToDatetime.ConvertUtcToLocalDateOnly(AppointmentDate));
                booking.Replace(e => e.PostCode, postCode);
                var value = Newtonsoft.Json.JsonConvert.SerializeObject(booking);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = value;
                var response = await BookingService.PatchBookedService<int>(patchBaseModel, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Booking Details"));
                // A failed patch stops here and the garage request is never sent.
                if (!response.Succeeded)
                {
                    if (response.Messages != null && response.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                    return;
                }
                garageRequestModel.AspnetUserId = garageListModel.GarageAspNetId;
                garageRequestModel.BookingId = Convert.ToInt32(BookingId);
                garageRequestModel.PageName = pageName;
                garageRequestModel.ActionName = "Post";
                var responseGarage = await GarageBookingService.PostBooking<int>(garageRequestModel);
                if (responseGarage.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["UpdateGarage"]));
                    // Refetches the booking so the new garage and date show, then closes the
                    // editor.
                    await GetBookingDetails();
                    garageEdit = true;
                }
                else
                {
                    if (responseGarage != null && !responseGarage.Succeeded && responseGarage.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(responseGarage.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,"SetERPOrder", JsonHelper.ToJson(new { patchBaseModel, garageRequestModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoadGarage = false;
            }
        }
        /// <summary>
        /// Closes the garage editor without saving.
        /// </summary>
        protected void onGarageClose()
        {
            garageEdit = true;
        }
    }
}
