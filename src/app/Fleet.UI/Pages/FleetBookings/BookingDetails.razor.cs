/*
 * Code-behind for a Blazor booking details page: it loads one booking by its route id, shows its
 * service summary, status tracker and pickup photos, and lets the user approve services and
 * additional work or edit the ERP order number, time slots and addresses, authorized users, wheel
 * storage and booked services. OnInitializedAsync stores the id in session storage and calls Load,
 * which fetches metadata, settings, the booking, the summary and the tracker in sequence. Each
 * edit section flips a bool between view and edit mode, loads its lookup data when opened, and on
 * save sends a JSON Patch or update request through BookingService before refreshing
 * ViewModel.BookingModel. Results and errors are shown through ViewModel.NotificationComponent,
 * and most methods log and show failures instead of throwing them to the caller. The shared
 * baseModel field gets its PageName and ActionName rewritten before each call that uses it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Application.Models;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.JsonPatch;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Blazored.SessionStorage;
using Telerik.SvgIcons;
using Fleet.Resources;
using Fleet.Services;
using Fleet.Services.Interface;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// All page state lives in fields, so handlers pass data to each other through them: for
    /// example BindAddress fills the address lists that SelectPickUpAddress, onTimeSlotSave and
    /// onTimeSlotClose later read.
    /// </summary>
    public class BookingDetailsBase : ComponentBase, IDisposable
    {
        [Inject]
        public ILogger<BookingDetails> Logger { get; set; }
        [Inject] private IStringLocalizer<Fleet.Resources.Bookings.ResourceMainBookings> Localizer { get; set; }
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        /// <summary>
        /// Built in OnInitializedAsync from the common localizer; every notification message below
        /// is produced through it.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }
        protected bool TrackManagerLoader;
        protected bool loadingSlotsAddress;
        [Inject] private NavigationManager NavigationManager { get; set; }
        
        /// <summary>
        /// Maps the approve/reject choice to its localized label, filled in OnInitializedAsync.
        /// </summary>
        protected Dictionary<bool, string> ServiceApprove { get; set; }
        [Inject] ISessionStorageService SessionStorage { get; set; }
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Inject] public IBookingRecommendationService BookingRecommendationService { get; set; }
        [Inject] private ISettingService SettingService { get; set; }
        [Inject] private IManagerAddressService ManagerAddressService { get; set; }
        [Inject] private IWheelHotelService WheelHotelService { get; set; }
        [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; }
        [Inject] private IEmployeeAddressService EmployeeAddressService { get; set; }
        [Inject] private IAuthorizedAddressService AuthorizedAddressService { get; set; }
        [Inject] private IBookingWheelHotelAddressService BookingWheelHotelAddressService { get; set; }
        [Inject] private ICollectionDeliveryTimeSlotService CollectionDeliveryTimeSlotService { get; set; }
        [Inject] private IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; }

        [CascadingParameter] public Task<AuthenticationState> AuthenticationState { get; set; }

        /// <summary>
        /// Collection and delivery slot lists, loaded by GetSlots when the time slot editor opens.
        /// </summary>
        public List<TimeSlotModel> GetAllTimeSlotsCollection { get; set; }
        public List<TimeSlotModel> GetAllTimeSlotsDelivery { get; set; }
        protected string EditTier { get; set; }
        /// <summary>
        /// Drives the delete confirmation dialog; DeleteTierHotel sets it and points UserResponse
        /// at CancelTierHotel, which hides it again.
        /// </summary>
        public bool IsDeleteConfirmDialogVisible { get; set; }
        public EventCallback<bool> UserResponse { get; set; }

        /// <summary>
        /// Shared container for the booking, service summary, tracker, approval payloads and the
        /// notification component; it is readonly, so its members are replaced but the instance
        /// itself stays the same for the page's lifetime.
        /// </summary>
        protected readonly DetailsView ViewModel = new();
        /// <summary>
        /// Sent as PageName with every request so the server side can tell which page made the
        /// call.
        /// </summary>
        private readonly string pageName = "BookingDetails";

        [Parameter] public string BookingId { get; set; }
        [Parameter] public string BookingType { get; set; }

        /// <summary>
        /// Starts true so the page shows as loading until the finally block in Load clears it; the
        /// approval handlers set it again while they post.
        /// </summary>
        protected bool PageProcessing = true;

        protected string CompanyLogo = string.Empty;
        protected string AspNetUserId = string.Empty;
        /// <summary>
        /// One request model reused by most calls: each method rewrites PageName and ActionName
        /// before using it, so no call may rely on values left behind by an earlier one.
        /// </summary>
        private BaseModel baseModel = new();
        private BookingDetailsByHistory bookingDetailsByHistory = new();

        protected string ViewImageUrl = string.Empty;
        protected List<MetaDataModel> metaDataModel { get; set; } = new();
        private BookingSaveRecommendation bookingSaveRecommendation = new();
        protected GetCarPicsModel getCarPicsModel = new();

        /// <summary>
        /// CSS class strings for the info and summary tabs; OnInitializedAsync decides which pair
        /// receives the active classes.
        /// </summary>
        protected string BookingInfoTab = string.Empty;
        protected string BookingSummaryTab = string.Empty;
        protected string BookingInfo = string.Empty;
        protected string BookingSummary = string.Empty;
        /// <summary>
        /// Setting values read as strings by SetGernalSetting; they stay empty when the setting
        /// service returns no result.
        /// </summary>
        protected string DiscountEnabled = string.Empty;
        protected string DisplayFSLPriceToManagerEnabled = string.Empty;

        /// <summary>
        /// The authorized users chosen for pickup and for delivery, taken from the booking in Load;
        /// empty models are used when none match.
        /// </summary>
        protected BookingAuthorizedUserModel pickupAuthorizedUser = new();
        protected BookingAuthorizedUserModel dropoffAuthorizedUser = new();
        /// <summary>
        /// Editable copy of the ERP order id; the booking itself keeps its old value until the
        /// patch succeeds.
        /// </summary>
        protected string ERPOrderNumber;
        /// <summary>
        /// Id of the address open in the address form; 0 means a new address (set by
        /// CallAddAddress) and any other value is the id passed to Edit.
        /// </summary>
        protected int AddressId;

        /// <summary>
        /// Section mode flags: true shows the read-only view and false opens that section's editor,
        /// as the overview, time slot, address, wheel and service handlers below set them.
        /// </summary>
        protected bool overviewEdit = true;
        protected bool timeSlots = true;
        protected bool updateAddress = true;
        protected bool authUsers = true;
        protected bool DisplayAllUser = true;
        protected bool wheelColletion = true;
        protected bool viewAssignGarageDeriver = true;
        protected bool serviceBooking = true;
        protected bool mileageEdit = true;

        /// <summary>
        /// Address chosen in the time slot editor; onTimeSlotSave sends its Id in the patch and
        /// copies its fields into the booking on success.
        /// </summary>
        private BookingAddressModel selectedPickupModel = new();

        private BookingAddressModel selectedDropoffModel = new();

        public CompanyVehicleCreateModel GetCustomerVehicleByIdResponse = new();

        /// <summary>
        /// addressesSortListModel holds the same address objects sorted for display;
        /// PickupAddressModel and DeliveryAddressModel are both set to the one list BindAddress
        /// receives.
        /// </summary>
        protected List<BookingAddressModel> addressesSortListModel = new();
        protected List<BookingAddressModel> PickupAddressModel = new();
        protected List<BookingAddressModel> DeliveryAddressModel = new();
        /// <summary>
        /// Names which address source applies to this booking; set by SetBookingAddressBy and read
        /// by BindAddress.
        /// </summary>
        protected string BookingBy = string.Empty;

        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new();
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new();
        /// <summary>
        /// Dial code choices keyed by display label; contryCode starts at the value of the only
        /// entry.
        /// </summary>
        protected Dictionary<string, string> contryCodes;
        protected string contryCode = "49";

        /// <summary>
        /// backgroundChange holds the class applied behind the tyre popup and popupVisible shows
        /// it; onServiceSave sets both and the popup handlers clear them.
        /// </summary>
        protected string backgroundChange = string.Empty;
        protected bool popupVisible;
        /// <summary>
        /// True while the tire hotel form is hidden; AddTierAddress and UpdateTierHotel set it
        /// false and CloseTeir resets it.
        /// </summary>
        protected bool checkTierHotel = true;

        public List<MetaDataModel> TyreProfiles = new();
        public List<MetaDataModel> WheelLocation = new();
        protected List<WheelHotelModel> wheelHotelModels = new();
        protected List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new();
        /// <summary>
        /// The tire hotel address saved for this booking; it becomes null after a successful delete
        /// or when the service returns no data, and the wheel save checks treat null as no hotel.
        /// </summary>
        protected TierHotelModel tierHotelModel = new();
        public SearchWheelHotelQuery searchWheelHotelQuery = new();
        /// <summary>
        /// Page requested from the wheel hotel list, sent together with ConstantVariables.PageSize
        /// by GetWheelLocationAddress.
        /// </summary>
        public int PageNumber { get; set; } = 1;

        public List<ServicePriceMatrixDetails> servicePriceMatrixDetails = new();
        /// <summary>
        /// Pending service selection, built by onServiceChange and ChangeSelection and sent by
        /// onServiceSave.
        /// </summary>
        public UpdateBookingServicesRequestModel updateBookingServices = new();
        /// <summary>
        /// Its isUpdateBookingServicesWithoutRules flag picks the update call in onServiceSave and
        /// is cleared after that call.
        /// </summary>
        public UpdateBookingServicesWithoutRules updateBookingServicesWithoutRules = new();

        protected bool loadingWheelPopup;
        protected bool wheelLoading;
        protected bool driverLoading;
        protected bool serviceLoader;
        protected bool mileageLoading;
        protected bool changeWithoutRule = true;
        /// <summary>
        /// True means the tyre popup must still be shown before services are saved; the popup save
        /// and close handlers set it false so the next save goes through.
        /// </summary>
        protected bool wheelServicePopup = true;
        protected bool bookingDetailLoader;
        protected bool AuthLoader;

        /// <summary>
        /// Runs once when the component starts. DisplayHelper is created first so that any later
        /// failure can still be shown, and the tab classes are set before the id check so they
        /// apply even when no booking loads.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                contryCodes = new Dictionary<string, string>() { { "+49", "49" } };
                ServiceApprove = new Dictionary<bool, string>()
                {
                    { true, Localizer["approve"] },
                    { false, Localizer["reject"] }
                };
                // Bookings opened from the pending approvals or to-do lists start on the summary
                // tab, where approvals are made; any other BookingType, including null, starts on
                // the info tab.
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
                // Convert.ToInt32 returns 0 for a null string, so a missing id skips loading; a
                // non-numeric id throws FormatException, which the catch below logs and shows.
                if (Convert.ToInt32(BookingId) > 0)
                {
                    // Storing the id makes the current booking readable from session storage;
                    // Dispose clears it again.
                    await SessionStorage.SetItemAsync("BookingId", BookingId);
                    AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");

                    // When the session has no user id, falls back to the signed-in user's name
                    // identifier claim and caches it in the session for later reads. If no such
                    // claim exists the id stays empty.
                    if (string.IsNullOrEmpty(AspNetUserId))
                    {
                        var authState = await AuthenticationState;
                        var user = authState.User;

                        if (user.Claims.Any(claim => claim.Type.Contains("nameidentifier")))
                        {
                            AspNetUserId = user.Claims.First(claim => claim.Type.Contains("nameidentifier")).Value;
                            await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        }
                    }

                    CompanyLogo = await SessionStorage.GetItemAsync<string>("CompanyLogo");
                    await Load();
                }
            }
            catch (Exception ex)
            {
                // Logs the user and booking id with the error and shows the generic exception
                // message.
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId, BookingId }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads everything the page shows in a fixed order. The media metadata comes first because
        /// BindEmployeePickupPics writes image URLs into those entries; GetBookingDetails must
        /// finish before the authorized users, the user id and BookingBy are read from
        /// ViewModel.BookingModel. Any exception stops the remaining steps and is logged and shown,
        /// and PageProcessing is cleared in finally either way.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;

                MetaDataBaseModel baseModelmetaData = new()
                {
                    PageName = pageName,
                    ActionName = "Load",
                    MetaDataName = "MediaTaken"
                };
                var getResultmetaData = await MetaDataService.GetByMetadataName<MetaDataModel>(baseModelmetaData);
                // A null result becomes an empty list, so the sort and the photo matching below
                // work on no items instead of failing.
                metaDataModel = getResultmetaData.Data is not null ? getResultmetaData.Data : new List<MetaDataModel>();
                metaDataModel = metaDataModel.OrderBy(m => m.SortBy).ToList();

                await SetGernalSetting();
                await GetBookingDetails();

                // SetGernalSetting and GetBookingDetails ran just before, so PageName and
                // ActionName are rewritten before the shared model is reused.
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                // This summary is read later by ApproveByService and ApproveRecommendation, which
                // walk its service and additional work lists.
                var bookingServiceSummary = await BookingService.GetBookingServiceSummary<GetBookingServiceSummaryModel>(baseModel, Convert.ToInt32(BookingId), CoreLibrary.Constants.CommonProperty.ConstantVariables.ServiceAndPendingAdditionalWork);
                ViewModel.getServiceSummaryModel = bookingServiceSummary.Data;

                var getBookingStatusHistory = await BookingCallFlowTimelineMasterService.GetBookingTracker<BookingStatusModel>(baseModel, Convert.ToInt32(BookingId));
                ViewModel.bookingStatusModels = getBookingStatusHistory.Data;
                // Sorted by SortBy so the tracker shows steps in their defined order whatever
                // order the service returns.
                ViewModel.bookingStatusModels = ViewModel.bookingStatusModels.OrderBy(b => b.SortBy).ToList();

                // Takes the first authorized or guest authorized user flagged for pickup and the
                // first flagged for delivery; one user can fill both. When the booking has no
                // authorized users both fields keep their previous values.
                if (ViewModel.BookingModel.AuthorizedUser.Count() > 0)
                {
                    pickupAuthorizedUser = ViewModel.BookingModel.AuthorizedUser.Where(a => (a.UserType == "AUTHORIZEDUSER" || a.UserType == "GUESTAUTHORIZEDUSER") && a.PickUp == true).FirstOrDefault() ?? new BookingAuthorizedUserModel();
                    dropoffAuthorizedUser = ViewModel.BookingModel.AuthorizedUser.Where(a => (a.UserType == "AUTHORIZEDUSER" || a.UserType == "GUESTAUTHORIZEDUSER") && a.Delivery == true).FirstOrDefault() ?? new BookingAuthorizedUserModel();
                }

                // Must run after the metadata load at the top of this method, since it fills
                // ImageUrl on those entries.
                await BindEmployeePickupPics();
                // Replaces the signed-in user's id with the booking owner's: the employee id when
                // set, otherwise the manager id. BindAddress later uses this value for employee
                // address lookups.
                AspNetUserId = string.IsNullOrEmpty(ViewModel.BookingModel.AspnetUserId) ? ViewModel.BookingModel.ManagerAspnetUserId : ViewModel.BookingModel.AspnetUserId;
                SetBookingAddressBy();
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, ViewModel.getServiceSummaryModel, ViewModel.bookingStatusModels }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Decides where addresses come from, checking in order: an employee id on the booking
        /// wins; a manager id counts only when IsManagerOwnedCar is true; everything else falls to
        /// authorized user. Example: no employee id, a manager id and IsManagerOwnedCar false
        /// yields AuthorizedUser.
        /// </summary>
        private void SetBookingAddressBy()
        {
            if (!string.IsNullOrEmpty(ViewModel.BookingModel.AspnetUserId))
            {
                BookingBy = BookingAddressBy.Employee.ToString();
            }
            else if (!string.IsNullOrEmpty(ViewModel.BookingModel.ManagerAspnetUserId) && ViewModel.BookingModel.IsManagerOwnedCar == true)
            {
                BookingBy = BookingAddressBy.Manager.ToString();
            }
            else
            {
                BookingBy = BookingAddressBy.AuthorizedUser.ToString();
            }
        }

        /// <summary>
        /// Replaces ViewModel.BookingModel with a fresh copy from the server, so any unsaved edits
        /// held in it are lost; several save and close handlers call it to show the stored state.
        /// AuthLoader marks the request as running.
        /// </summary>
        protected async Task GetBookingDetails()
        {
            try
            {
                AuthLoader = true;
                bookingDetailsByHistory.ActionName = "GetBookingDetails";
                bookingDetailsByHistory.PageName = pageName;
                var bookingDetails = await BookingService.GetBookingDetailsIncludingServiceHistoryflag<BookingModel>(bookingDetailsByHistory, BookingId);
                ViewModel.BookingModel = bookingDetails.Data;
                // Recomputed after each reload because the booked services may have changed.
                CheckReplacementMobilityServiceSelected();
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetBookingDetails", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                AuthLoader = false;
            }
        }

        /// <summary>
        /// Reads two settings as strings. Failures are logged and shown here rather than thrown, so
        /// Load goes on to fetch the booking even when the settings call fails.
        /// </summary>
        private async Task SetGernalSetting()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "SetGernalSetting";
                var Discount = await SettingService.GetSettingValue<string>(baseModel, "DiscountEnabled");
                if (Discount is not null)
                {
                    DiscountEnabled = Discount.Data;
                }
                var DisplayPrice = await SettingService.GetSettingValue<string>(baseModel, "DisplayFSLPriceToManagerEnabled");
                if (DisplayPrice is not null)
                {
                    DisplayFSLPriceToManagerEnabled = DisplayPrice.Data;
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetGernalSetting", JsonHelper.ToJson(new { AspNetUserId, BookingId, DiscountEnabled, ViewModel.BookingModel, DisplayFSLPriceToManagerEnabled }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Fetches the photos taken at employee delivery and puts each one onto the metadata
        /// entries whose MetadataValue equals its media key. If the service returns no data the
        /// previous getCarPicsModel is kept.
        /// </summary>
        protected async Task BindEmployeePickupPics()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "BindEmployeePickupPics";
                var result = await BookingService.GetCarDeliveryDetails<GetCarPicsModel>(baseModel, Convert.ToInt32(BookingId), CoreLibrary.Constants.CommonProperty.ConstantVariables.EmployeeDelivery);
                getCarPicsModel = result.Data != null ? result.Data : getCarPicsModel;

                if (getCarPicsModel.BookingMedias != null)
                {
                    // The signature entry is dropped before matching so it never becomes a shown
                    // image.
                    getCarPicsModel.BookingMedias.Remove("SignatureTakenAtEmployeeDuringDelivery");
                    foreach (var bookingMedia in getCarPicsModel.BookingMedias)
                    {
                        // Every item in a group writes the same metadata entries, so the last URL
                        // wins: a key with three media items ends with the third item's MediaUrl.
                        // Metadata with no matching key keeps its previous ImageUrl.
                        foreach (var item in bookingMedia.Value)
                        {
                            var metaData = metaDataModel.Where(m => m.MetadataValue == bookingMedia.Key).ToList();
                            metaData.ForEach(s =>
                            {
                                s.ImageUrl = item.MediaUrl;
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "BindEmployeePickupPics", JsonHelper.ToJson(new { AspNetUserId, BookingId, getCarPicsModel, metaDataModel }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Sets the URL of the image to show in full.
        /// </summary>
        protected async Task ViewImage(MetaDataModel item)
        {
            ViewImageUrl = item.ImageUrl;
        }

        /// <summary>
        /// Builds one approval entry per booked service and posts them together. A service whose
        /// approve/reject buttons are enabled must have a decision, and a rejection needs a
        /// comment; the first service that fails stops the whole submit with a warning and nothing
        /// is sent. Services with disabled buttons are still sent, with a null decision sent as
        /// false.
        /// </summary>
        protected async Task ApproveByService()
        {
            try
            {
                PageProcessing = true;

                // Starts a fresh list so entries from an earlier attempt are not sent again.
                ViewModel.ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections = new();

                if (ViewModel.getServiceSummaryModel.ServiceDetails.BookingServiceDetails.ToList().Count > 0)
                {
                    foreach (ServicesDetails service in ViewModel.getServiceSummaryModel.ServiceDetails.BookingServiceDetails.ToList())
                    {
                        if (!service.DisableApproveRejectButton && service.IsApproved == null)
                        {
                            ViewModel.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["approveService"]));
                            PageProcessing = false;
                            return;
                        }

                        if (!service.DisableApproveRejectButton && service.IsApproved == false && string.IsNullOrEmpty(service.ApproveRejectComment))
                        {
                            ViewModel.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                            PageProcessing = false;
                            return;
                        }

                        ServicePackagePriceApprovalRejections servicePackagePriceApprovalRejection = new()
                        {
                            Id = service.BookingServiceId,
                            IsApproved = (service == null || service.IsApproved == null) ? false : service.IsApproved,
                            ApproveRejectComment = service?.ApproveRejectComment
                        };

                        ViewModel.ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections.Add(servicePackagePriceApprovalRejection);
                    }
                }

                ViewModel.ApproveFleetBooking.BookingId = Convert.ToInt32(BookingId);
                ViewModel.ApproveFleetBooking.PageName = pageName;
                ViewModel.ApproveFleetBooking.ActionName = CommonPropertyValue.ActionPost;

                var apiResult = await BookingService.ApproveByPackage<bool>(ViewModel.ApproveFleetBooking);
                PageProcessing = false;

                if (apiResult.Succeeded)
                {
                    // Picks the message by comparing counts. Example: three entries with two
                    // approved and one rejected match neither total, so the partial message shows.
                    // With no services all three counts are 0, so the approved message shows.
                    int? approved = ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Count();
                    int? NoOfApprove = ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == true).Count();
                    int? NoOfRejects = ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == false).Count();

                    if (approved == NoOfApprove)
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenapproved"]));
                    else if (approved == NoOfRejects)
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenrejected"]));
                    else
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenpartiallyapproved"]));

                    // Reloads the whole page so the summary and tracker reflect the new state.
                    await Load();
                }
                else
                {
                    // A failed result with no messages shows nothing.
                    if (apiResult is not null && !apiResult.Succeeded && apiResult.Messages.Count > 0)
                    {
                        ViewModel?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(apiResult.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ApproveByService", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.getServiceSummaryModel, ViewModel.ApproveFleetBooking }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Posts the decisions on pending additional work items. Unlike ApproveByService, every
        /// item must be decided, with no exemption for disabled buttons, and each rejection needs a
        /// comment; the first missing value stops the submit with a warning and nothing is sent.
        /// </summary>
        protected async Task ApproveRecommendation()
        {
            try
            {
                PageProcessing = true;

                ViewModel.BookingSaveRecommendation.BookingId = Convert.ToInt32(BookingId);
                ViewModel.BookingSaveRecommendation.PageName = pageName;
                ViewModel.BookingSaveRecommendation.ActionName = CommonPropertyValue.ActionPost;
                ViewModel.BookingSaveRecommendation.BookingRecommendationItems = new();

                foreach (AdditionalWorkItemDetails c in ViewModel.getServiceSummaryModel.CompanyPendingAdditionalWorkDetails.AdditionalWorkItemDetails)
                {
                    if (c.IsApproved == null)
                    {
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["approveAdditionalWork"]));

                        PageProcessing = false;
                        return;
                    }

                    if (c.IsApproved == false && string.IsNullOrEmpty(c.ApproveRejectComment))
                    {
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));

                        PageProcessing = false;
                        return;
                    }

                    ViewModel.BookingSaveRecommendation.BookingRecommendationItems.Add(new BookingRecommendationItems { Id = c.Id, IsApproved = (c.IsApproved == null) ? false : c.IsApproved, ApproveRejectComment = c.ApproveRejectComment });
                }

                ViewModel.BookingSaveRecommendation.BookingRecommendationItems = ViewModel.BookingSaveRecommendation.BookingRecommendationItems.ToList();

                var result = await BookingRecommendationService.ApproveRecommendationById<bool>(ViewModel.BookingSaveRecommendation);
                PageProcessing = false;

                if (result.Succeeded)
                {
                    // Same count rule as ApproveByService: all approved, all rejected, otherwise
                    // partial; an empty item list reports all approved.
                    int? AddCount = ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Count();
                    int? ApproveCount = ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == true).Count();
                    int? RejectCount = ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == false).Count();

                    if (AddCount == ApproveCount)
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenapproved"]));
                    else if (AddCount == RejectCount)
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenrejected"]));
                    else
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenpartiallyapproved"]));

                    await Load();
                }
                else
                {
                    if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ViewModel?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ApproveRecommendation", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.getServiceSummaryModel, ViewModel.BookingSaveRecommendation }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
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
            NavigationManager?.NavigateTo("/bookings");
        }

        /// <summary>
        /// Clears the session BookingId stored in OnInitializedAsync when the page is torn down.
        /// </summary>
        public async void Dispose()
        {
            await SessionStorage.SetItemAsync("BookingId", string.Empty);
        }

        /// <summary>
        /// Called when a service's approve/reject choice changes. Approving clears any rejection
        /// comment and disables the comment field; rejecting or clearing the choice enables it,
        /// which ApproveByService relies on since a rejection must carry a comment.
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
        /// Same rule as OnChangeHandler, for the additional work items that ApproveRecommendation
        /// checks.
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
        /// Copies the current ERP order id into the edit buffer and opens the editor, so closing
        /// without saving leaves the booking unchanged.
        /// </summary>
        protected void onOverivewChange()
        {
            ERPOrderNumber = ViewModel.BookingModel.ERPOrderId;
            overviewEdit = false;
        }

        /// <summary>
        /// Sends a JSON Patch with one replace operation for ERPOrderId and updates the local
        /// booking only when the server reports success. The editor closes in finally, so it also
        /// closes after a failed save or an exception, still showing the old value.
        /// </summary>
        protected async Task onOverivewSave()
        {
            PatchBaseModel patchBaseModel = new();
            try
            {
                bookingDetailLoader = true;
                var bookingSavedModel = new JsonPatchDocument<BookingModel>();
                bookingSavedModel.Replace(e => e.ERPOrderId, ERPOrderNumber);

                // The patch document is serialized with Newtonsoft and sent as a string in
                // PatchRequestBody; the section name is passed through CommonMethod.EnCodeString.
                string patchBook = JsonConvert.SerializeObject(bookingSavedModel);

                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = patchBook;

                var result = await BookingService.PatchBookedService<int>(patchBaseModel, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Booking Details"));
                if (result.Succeeded)
                {
                    ViewModel.BookingModel.ERPOrderId = ERPOrderNumber;
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["updateerpOrderNumber"]));

                }
                else if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                {

                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, result.Messages[0]));

                }

            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "onOverivewSave", JsonHelper.ToJson(new { AspNetUserId, BookingId, patchBaseModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                overviewEdit = true;
                bookingDetailLoader = false;
            }
        }

        /// <summary>
        /// Closes the editor; ERPOrderNumber is refilled the next time it opens.
        /// </summary>
        protected void onOverivewClose()
        {
            overviewEdit = true;
        }

        /// <summary>
        /// Opens the time slot editor. GetSlots must run first because it loads the vehicle into
        /// GetCustomerVehicleByIdResponse, which BindAddress then reads for the user or manager id.
        /// </summary>
        protected async Task onTimeSlotChange()
        {
            try
            {
                timeSlots = false;
                loadingSlotsAddress = true;
                await GetSlots();
                await BindAddress();
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "onTimeSlotChange", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                loadingSlotsAddress = false;
            }
        }

        /// <summary>
        /// Validates the edited dates, times and chosen addresses, then patches all six fields in
        /// one request. Any failed check returns before the request and keeps the editor open;
        /// loadingSlotsAddress is still cleared in finally.
        /// </summary>
        protected async Task onTimeSlotSave()
        {
            PatchBaseModel patchBaseModel = new();
            try
            {
                loadingSlotsAddress = true;
                DateTime? startDate = ViewModel.BookingModel.DropOffDate;
                DateTime? endDate = ViewModel.BookingModel.PickupDate;
                // Delivery may not be before pickup. Example: pickup on the 10th and delivery on
                // the 9th warns, while equal dates pass. The check is skipped when either date is
                // null.
                if (startDate < endDate && startDate != null && endDate != null)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["Deliverydateshouldnotbelessthenpickupdate"]));
                    return;
                }
                if (string.IsNullOrEmpty(ViewModel.BookingModel.PickupTime))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectPickupTime"]));
                    return;
                }
                if (string.IsNullOrEmpty(ViewModel.BookingModel.DropOffTime))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectDeliveryTime"]));
                    return;
                }
                // An address counts as chosen through its IsPickUpDefault or IsDeliveryDefault
                // flag, which SelectPickUpAddress and SelectDeliveryAddress keep to at most one
                // per kind.
                if (!PickupAddressModel.Any(d => d.IsPickUpDefault == true))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                    return;
                }
                if (!DeliveryAddressModel.Any(d => d.IsDeliveryDefault == true))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                    return;
                }
                var bookingSavedModel = new JsonPatchDocument<BookingModel>();
                bookingSavedModel.Replace(e => e.PickupDate, ViewModel.BookingModel.PickupDate);
                bookingSavedModel.Replace(e => e.PickupTime, ViewModel.BookingModel.PickupTime);
                bookingSavedModel.Replace(e => e.DropOffDate, ViewModel.BookingModel.DropOffDate);
                bookingSavedModel.Replace(e => e.DropOffTime, ViewModel.BookingModel.DropOffTime);
                bookingSavedModel.Replace(e => e.PickupAddressId, selectedPickupModel.Id);
                bookingSavedModel.Replace(e => e.DeliveryAddressId, selectedDropoffModel.Id);

                var bookingDatePatch = JsonConvert.SerializeObject(bookingSavedModel);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = bookingDatePatch;

                var result = await BookingService.PatchBookedService<int>(patchBaseModel, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Booking Details"));
                if (result.Succeeded)
                {
                    // Copies the chosen addresses field by field into the booking so the view
                    // shows them without a reload.
                    ViewModel.BookingModel.PickupAddress.Id = selectedPickupModel.Id;
                    ViewModel.BookingModel.PickupAddress.Street = selectedPickupModel.Street;
                    ViewModel.BookingModel.PickupAddress.House = selectedPickupModel.House;
                    ViewModel.BookingModel.PickupAddress.PostCode = selectedPickupModel.PostCode;
                    ViewModel.BookingModel.PickupAddress.City = selectedPickupModel.City;
                    ViewModel.BookingModel.PickupAddress.State = selectedPickupModel.State;
                    ViewModel.BookingModel.PickupAddress.Country = selectedPickupModel.Country;
                    ViewModel.BookingModel.PickupAddress.AdditionalDirections = selectedPickupModel.AdditionalDirections;

                    ViewModel.BookingModel.DropAddress.Id = selectedDropoffModel.Id;
                    ViewModel.BookingModel.DropAddress.Street = selectedDropoffModel.Street;
                    ViewModel.BookingModel.DropAddress.House = selectedDropoffModel.House;
                    ViewModel.BookingModel.DropAddress.PostCode = selectedDropoffModel.PostCode;
                    ViewModel.BookingModel.DropAddress.City = selectedDropoffModel.City;
                    ViewModel.BookingModel.DropAddress.State = selectedDropoffModel.State;
                    ViewModel.BookingModel.DropAddress.Country = selectedDropoffModel.Country;
                    ViewModel.BookingModel.DropAddress.AdditionalDirections = selectedDropoffModel.AdditionalDirections;

                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["PickupDeliveryTimeSlotAndAddressUpdated"]));
                }
                else if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(result.Messages[0]));
                }

                // The editor closes after any server answer, success or not; only the validation
                // returns above keep it open.
                timeSlots = true;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "onTimeSlotChange", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, patchBaseModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                loadingSlotsAddress = false;
            }
        }

        /// <summary>
        /// Refuses to close the editor until both a pickup and a delivery address are chosen.
        /// </summary>
        protected void onTimeSlotClose()
        {
            if (!PickupAddressModel.Any(d => d.IsPickUpDefault == true))
            {
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                return;
            }
            if (!DeliveryAddressModel.Any(d => d.IsDeliveryDefault == true))
            {
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                return;
            }
            timeSlots = true;
        }

        /// <summary>
        /// Loads the collection and delivery slot lists and the booking's vehicle. It has no catch
        /// of its own, so errors reach the handler in onTimeSlotChange.
        /// </summary>
        protected async Task GetSlots()
        {
            baseModel.PageName = pageName;
            baseModel.ActionName = "GetSlots";
            var getAllCollectionTimeSlot = await CollectionDeliveryTimeSlotService.GetByTimeSlotType<TimeSlotModel>(baseModel, "Collection");
            GetAllTimeSlotsCollection = getAllCollectionTimeSlot.Data;

            var getAllCDeliveryTimeSlot = await CollectionDeliveryTimeSlotService.GetByTimeSlotType<TimeSlotModel>(baseModel, "Delivery");
            GetAllTimeSlotsDelivery = getAllCDeliveryTimeSlot.Data;

            // Convert.ToInt32 turns a null vehicle id into 0.
            var getVehicle = await CompanyVehicleService.ById<CompanyVehicleCreateModel>(baseModel, Convert.ToInt32(ViewModel.BookingModel.CompanyVehicleId));
            GetCustomerVehicleByIdResponse = getVehicle.Data;
        }

        /// <summary>
        /// Loads the address list from the source chosen by BookingBy: employee addresses by
        /// AspNetUserId, manager addresses by the vehicle's ManagerAspnetUserId, otherwise the
        /// booking's authorized addresses. GetCustomerVehicleByIdResponse must already be loaded by
        /// GetSlots. PageProcessing is cleared in finally.
        /// </summary>
        protected async Task BindAddress()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "BindAddress";
                GetCustomerVehicleByIdResponse.AspnetUserId = AspNetUserId;

                Infrastructure.Wrapper.PaginatedResult<BookingAddressModel> addressesData;
                if (BookingBy == BookingAddressBy.Employee.ToString())
                {

                    addressesData = await EmployeeAddressService.ByCustomerId<BookingAddressModel>(baseModel, GetCustomerVehicleByIdResponse.AspnetUserId);

                }
                else if (BookingBy == BookingAddressBy.Manager.ToString())
                {
                    addressesData = await ManagerAddressService.GetByManagerId<BookingAddressModel>(baseModel, GetCustomerVehicleByIdResponse.ManagerAspnetUserId);
                }
                else
                {
                    addressesData = await AuthorizedAddressService.GetByBookingId<BookingAddressModel>(baseModel, Convert.ToInt32(BookingId));
                }
                // The sort puts the pickup default first, then the delivery default. The pickup
                // and delivery lists are the same list, so each address object carries both flags
                // and one address can be the default for both.
                addressesSortListModel = addressesData.Data.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                PickupAddressModel = addressesData.Data;
                DeliveryAddressModel = addressesData.Data;
                // Re-applies the server's defaults through the select methods; when none is
                // flagged, no address is chosen and the save and close checks will warn.
                SelectPickUpAddress(PickupAddressModel?.Where(m => m.IsPickUpDefault == true).FirstOrDefault());
                SelectDeliveryAddress(DeliveryAddressModel?.Where(m => m.IsDeliveryDefault == true).FirstOrDefault());
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "BindAddress", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, addressesSortListModel, PickupAddressModel, DeliveryAddressModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Clears the pickup flag on every address, then sets it on the given one only if it is
        /// non-null with a positive Id; a null or Id 0 argument leaves no pickup address flagged.
        /// </summary>
        protected void SelectPickUpAddress(BookingAddressModel pickupModel)
        {
            try
            {
                PickupAddressModel.ForEach(m =>
                {
                    m.IsPickUpDefault = false;
                });
                if (pickupModel != null && pickupModel.Id > 0)
                {
                    selectedPickupModel = pickupModel;
                    pickupModel.IsPickUpDefault = true;
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectPickUpAddress", JsonHelper.ToJson(new { AspNetUserId, BookingId, pickupModel, PickupAddressModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Same rule as SelectPickUpAddress, for the delivery flag and selectedDropoffModel.
        /// </summary>
        protected void SelectDeliveryAddress(BookingAddressModel deliveryModel)
        {
            try
            {

                DeliveryAddressModel.ForEach(m =>
                {
                    m.IsDeliveryDefault = false;

                });
                if (deliveryModel != null && deliveryModel.Id > 0)
                {
                    selectedDropoffModel = deliveryModel;
                    deliveryModel.IsDeliveryDefault = true;
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectDeliveryAddress", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, deliveryModel, DeliveryAddressModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Called when the address form closes; reloads the addresses so added or edited ones
        /// appear, then hides the form.
        /// </summary>
        protected async Task Close()
        {
            await BindAddress();
            updateAddress = true;
        }

        protected void CallAddAddress()
        {
            AddressId = 0;
            updateAddress = false;
        }

        protected void Edit(int Id)
        {
            AddressId = Id;
            updateAddress = false;
        }

        /// <summary>
        /// Opens the authorized user form for an existing user, refreshing the replacement mobility
        /// flag first so the form sees the current services.
        /// </summary>
        protected void EditAuthorizedUser(BookingAuthorizedUserModel authorizedUser)
        {
            CheckReplacementMobilityServiceSelected();
            ViewModel.SelectedAuthorizedUser = authorizedUser;
            ViewModel.DisplayAllAuthorizedUser = false;
        }

        /// <summary>
        /// Same as EditAuthorizedUser but with an empty model, which opens the form for a new user.
        /// </summary>
        protected void AddAuthorizedUser()
        {
            CheckReplacementMobilityServiceSelected();
            ViewModel.SelectedAuthorizedUser = new BookingAuthorizedUserModel();
            ViewModel.DisplayAllAuthorizedUser = false;
        }

        /// <summary>
        /// Shows the list again and reloads the booking so changes made in the form appear.
        /// </summary>
        protected async Task CloseAuthorizedUser()
        {
            ViewModel.DisplayAllAuthorizedUser = true;
            await GetBookingDetails();
        }

        /// <summary>
        /// Sets a nullable flag: true when any booked service has the ReplacementMobility
        /// sub-component, false when none does, and null when the booking or its service list is
        /// null.
        /// </summary>
        private void CheckReplacementMobilityServiceSelected()
        {
            ViewModel.IsReplacementMobilityServiceSelected = ViewModel.BookingModel?.ServicePriceMatrixDetails?
                .Any(x => x.SubComponentName == MatrixSubComponentHelper.ReplacementMobility);
        }

        /// <summary>
        /// Opens the wheel editor and loads its four data sets in sequence. Each loader catches its
        /// own errors, so one failing still lets the rest run.
        /// </summary>
        protected async Task wheelColletionChange()
        {
            try
            {
                wheelColletion = false;
                wheelLoading = true;
                await GetTyreProfiles();
                await GetWheelLocation();
                await GetWheelLocationAddress();
                await GetTierLocationAddress();
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "wheelColletionChange", JsonHelper.ToJson(new { AspNetUserId, BookingId }));
                ViewModel.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                wheelLoading = false;
            }
        }

        protected async Task GetTyreProfiles()
        {
            try
            {
                // A local model with the same name as the shared field; the shared baseModel is
                // left untouched here.
                MetaDataBaseModel baseModel = new()
                {
                    PageName = pageName,
                    ActionName = "GetTyreProfiles",
                    MetaDataName = ConstantVariables.TyreProfile
                };
                var apiResponse = await MetaDataService.GetByMetadataName<MetaDataModel>(baseModel);
                TyreProfiles = apiResponse.Data;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetTyreProfiles", JsonHelper.ToJson(new { AspNetUserId, BookingId, TyreProfiles }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task GetWheelLocation()
        {
            try
            {
                MetaDataBaseModel baseModel = new()
                {
                    PageName = pageName,
                    ActionName = "GetWheelLocation",
                    MetaDataName = ConstantVariables.WheelLocation
                };
                var apiResponse = await MetaDataService.GetByMetadataName<MetaDataModel>(baseModel);
                WheelLocation = apiResponse.Data;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetWheelLocation", JsonHelper.ToJson(new { AspNetUserId, BookingId, WheelLocation }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads one page of wheel hotel entries using PageNumber and ConstantVariables.PageSize.
        /// </summary>
        protected async Task GetWheelLocationAddress()
        {
            try
            {
                searchWheelHotelQuery.PageSize = ConstantVariables.PageSize;
                searchWheelHotelQuery.PageNumber = PageNumber;
                var allWheelHotelData = await WheelHotelService.GetAll<WheelHotelModel>(searchWheelHotelQuery);
                wheelHotelModels = allWheelHotelData.Data;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetWheelLocationAddress", JsonHelper.ToJson(new { AspNetUserId, BookingId, searchWheelHotelQuery, wheelHotelModels }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads the tire hotel address stored for this booking into tierHotelModel; a null Data
        /// result makes it null, which the wheel save checks then report as missing.
        /// </summary>
        protected async Task GetTierLocationAddress()
        {
            try
            {
                wheelLoading = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetTierLocationAddress";
                var getHotelAddress = await BookingWheelHotelAddressService.GetByBookingId<TierHotelModel>(baseModel, Convert.ToInt32(BookingId));
                tierHotelModel = getHotelAddress.Data;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetTierLocationAddress", JsonHelper.ToJson(new { AspNetUserId, BookingId, tierHotelModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                wheelLoading = false;
            }
        }

        /// <summary>
        /// Stores the chosen wheel location type. The comparison is on the lower-cased value, so it
        /// matches only if MetadataMasterWheelLocationTypeEltazaHotel is lower case; for that type
        /// the vehicle is fetched and its StorageNumber copied into the booking.
        /// </summary>
        protected async Task GetWheelLocationType(string wheelType)
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetWheelLocationType";
                ViewModel.BookingModel.WheelLocationType = wheelType;
                if (!string.IsNullOrEmpty(wheelType) && wheelType.ToLower() == CommonPropertyValue.MetadataMasterWheelLocationTypeEltazaHotel)
                {
                    var getVehicle = await CompanyVehicleService.ById<CompanyVehicleCreateModel>(baseModel, Convert.ToInt32(ViewModel.BookingModel.CompanyVehicleId));
                    GetCustomerVehicleByIdResponse = getVehicle.Data;
                    ViewModel.BookingModel.StorageNumber = GetCustomerVehicleByIdResponse.StorageNumber;
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetWheelLocationType", JsonHelper.ToJson(new { AspNetUserId, BookingId, wheelType, GetCustomerVehicleByIdResponse }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Checks that a tyre profile and location type are set; the
        /// MetadataMasterWheelLocationTypeEltazaHotel type also needs a WheelLocationId, and the
        /// MetadataMasterWheelLocationTypeTireHotel type needs a loaded tierHotelModel. A failed
        /// check keeps the editor open.
        /// </summary>
        protected async Task wheelColletionSave()
        {
            try
            {
                wheelLoading = true;
                if (string.IsNullOrEmpty(ViewModel.BookingModel.TyreProfile))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectWheel"]));
                    return;
                }
                if (string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectWheelLocation"]));
                    return;
                }
                if (ViewModel.BookingModel.WheelLocationType.ToLower() == CommonPropertyValue.MetadataMasterWheelLocationTypeEltazaHotel && ViewModel.BookingModel.WheelLocationId == null)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["wheelNotFound"]));
                    return;
                }
                if (ViewModel.BookingModel.WheelLocationType.ToLower() == CommonPropertyValue.MetadataMasterWheelLocationTypeTireHotel && tierHotelModel == null)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["addWheelHotel"]));
                    return;
                }
                // updateWheelInformation handles its own errors, so the booking is reloaded and
                // the editor closed whether or not the patch succeeded.
                await updateWheelInformation();
                await GetBookingDetails();

                wheelColletion = true;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "wheelColletionSave", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, tierHotelModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                wheelLoading = false;
            }
        }

        /// <summary>
        /// Patches the three wheel fields in one JSON Patch request and reports the result. It
        /// catches and shows its own errors and does not tell callers whether the patch worked.
        /// </summary>
        protected async Task updateWheelInformation()
        {
            PatchBaseModel patchBaseModel = new();
            try
            {
                var wheelCollectionModel = new JsonPatchDocument<BookingModel>();
                wheelCollectionModel.Replace(e => e.TyreProfile, ViewModel.BookingModel.TyreProfile);
                wheelCollectionModel.Replace(e => e.WheelLocationType, ViewModel.BookingModel.WheelLocationType);
                wheelCollectionModel.Replace(e => e.WheelLocationId, ViewModel.BookingModel.WheelLocationId);

                string wheelPatchString = JsonConvert.SerializeObject(wheelCollectionModel);

                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = wheelPatchString;

                var result = await BookingService.PatchBookedService<int>(patchBaseModel, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Wheel Collection and Delivery"));
                if (result.Succeeded)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["updateWheelCollection"]));

                }
                else if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "updateWheelInformation", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, patchBaseModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected void wheelColletionClose()
        {
            wheelColletion = true;
        }

        /// <summary>
        /// Records the hotel chosen from the list; wheelColletionSave needs it for the hotel
        /// location type.
        /// </summary>
        public void selecedHotelAddress(int Id)
        {
            ViewModel.BookingModel.WheelLocationId = Id;
        }

        /// <summary>
        /// An empty EditTier opens the tire hotel form for a new address; UpdateTierHotel sets it
        /// to "Update" for editing.
        /// </summary>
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

        /// <summary>
        /// Shows the confirmation dialog and routes its answer to CancelTierHotel; StateHasChanged
        /// re-renders so the dialog appears.
        /// </summary>
        protected void DeleteTierHotel()
        {
            try
            {
                IsDeleteConfirmDialogVisible = true;
                UserResponse = EventCallback.Factory.Create<bool>(this, CancelTierHotel);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeleteTierHotel", JsonHelper.ToJson(new { AspNetUserId, BookingId }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Hides the dialog, and only on confirmation deletes the tire hotel address. Success sets
        /// tierHotelModel to null, so the tire hotel location type then asks for a new address.
        /// </summary>
        public async Task CancelTierHotel(bool isConfirmed)
        {
            try
            {
                IsDeleteConfirmDialogVisible = false;
                if (isConfirmed == true)
                {
                    wheelLoading = true;
                    tierHotelModel.PageName = pageName;
                    tierHotelModel.ActionName = "Delete";
                    var result = await BookingWheelHotelAddressService.Delete<int>(tierHotelModel);

                    if (result.Succeeded)
                    {
                        tierHotelModel = null;
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["tierHotelDeleted"]));
                    }
                    else if (result is not null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CancelTierHotel", JsonHelper.ToJson(new { AspNetUserId, BookingId, tierHotelModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                wheelLoading = false;
            }
        }

        /// <summary>
        /// Hides the tire hotel form and reloads the address so saved changes appear.
        /// </summary>
        protected async Task CloseTeir()
        {
            checkTierHotel = true;
            await GetTierLocationAddress();
        }

        /// <summary>
        /// Opens the service editor. It loads the services offered at the booking's mileage, clears
        /// the pending selection and re-adds each currently booked service through ChangeSelection,
        /// so the editor starts from the booking's own selection. Booked services missing from the
        /// offer are left out. wheelServicePopup is reset so a tyre service triggers the popup
        /// again.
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
                // Mileage goes through Convert.ToInt32, so a null mileage is sent as 0.
                var bookedServices = await BookingService.getBookedServices<GetCompanyServiceAndPriceModel>(baseModel, Convert.ToInt32(BookingId), Convert.ToInt32(ViewModel.BookingModel.MileageSelectedForBooking));
                getCompanyServiceAndPriceModels = bookedServices.Data;

                var data = new GetCompanyServiceAndPriceModel();

                // Clearing first keeps entries from an earlier opening from being added twice.
                updateBookingServices?.ServicePriceMatrixDetails?.Clear();
                foreach (var service in ViewModel.BookingModel?.ServicePriceMatrixDetails)
                {
                    data = getCompanyServiceAndPriceModels?.Where(s => s.ServiceId == service.ServiceId).FirstOrDefault();
                    if (data != null)
                    {
                        data.AddToCart = true;
                        ChangeSelection(data);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "onServiceChange", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel, getCompanyServiceAndPriceModels, updateBookingServices }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                serviceLoader = false;
            }
        }

        /// <summary>
        /// Adds or removes one service from the pending selection according to AddToCart, and
        /// stamps the booking id and mileage on the request each time so it is ready to send.
        /// </summary>
        protected void ChangeSelection(GetCompanyServiceAndPriceModel model)
        {
            try
            {
                wheelServicePopup = true;
                updateBookingServices.BookingId = Convert.ToInt32(BookingId);
                updateBookingServices.MileageSelectedForBooking = Convert.ToInt32(ViewModel.BookingModel.MileageSelectedForBooking);

                if (model.AddToCart)
                {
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
                    // Removal matches the entry by ServiceId.
                    updateBookingServices?.ServicePriceMatrixDetails?.RemoveAt(updateBookingServices.ServicePriceMatrixDetails.FindIndex(s => s.ServiceId == model.ServiceId));
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "ChangeSelection", JsonHelper.ToJson(new { AspNetUserId, BookingId, model, updateBookingServices }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Saves the pending services. When the selection holds a tyre change service and the popup
        /// has not been handled, it opens the wheel popup and saves nothing;
        /// popupWheelColletionSave or popupWheelColletionClose clears wheelServicePopup, so the
        /// next call saves. Example: the first click with a tyre service opens the popup, the user
        /// saves the wheel data, and the second click sends the update.
        /// </summary>
        protected async Task onServiceSave()
        {
            try
            {
                serviceLoader = true;
                // An empty selection is refused with a warning.
                if (updateBookingServices?.ServicePriceMatrixDetails?.Count() == 0)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectService"]));
                    return;
                }

                if (updateBookingServices?.ServicePriceMatrixDetails?.Where(s => s.IsTyreChangeService == true).Count() > 0 && wheelServicePopup == true)
                {
                    popupVisible = true;
                    backgroundChange = "opa-3";
                    loadingWheelPopup = true;
                    await GetTyreProfiles();
                    await GetWheelLocation();
                    await GetWheelLocationAddress();
                    await GetTierLocationAddress();
                    loadingWheelPopup = false;
                }
                else
                {
                    updateBookingServices.SendUpdateNotification = true;
                    updateBookingServices.SectionName = CommonMethod.EnCodeString("Booked Service");
                    // The flag picks between the normal update and the without-rules update;
                    // either way success reloads the booking and closes the editor, and failure
                    // keeps it open.
                    if (updateBookingServicesWithoutRules.isUpdateBookingServicesWithoutRules == false)
                    {
                        var serviceResult = await BookingService.UpdateBookedServices<int>(updateBookingServices);
                        if (serviceResult.Succeeded)
                        {
                            ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["serviceUpdated"]));
                            await GetBookingDetails();
                            serviceBooking = true;
                        }
                        else if (serviceResult is not null && !serviceResult.Succeeded && serviceResult.Messages.Count > 0)
                        {
                            ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(serviceResult.Messages[0]));
                        }
                    }
                    else
                    {
                        updateBookingServicesWithoutRules.BookingId = Convert.ToInt32(BookingId);
                        updateBookingServicesWithoutRules.mileageSelectedForBooking = ViewModel.BookingModel.MileageSelectedForBooking.ToString();
                        updateBookingServicesWithoutRules.ServicePriceMatrixDetails = updateBookingServices.ServicePriceMatrixDetails;
                        var serviceResult = await BookingService.UpdateBookingServiceWithoutRules<int>(updateBookingServices);
                        if (serviceResult.Succeeded)
                        {
                            ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["serviceUpdated"]));
                            await GetBookingDetails();
                            serviceBooking = true;
                        }
                        else if (serviceResult is not null && !serviceResult.Succeeded && serviceResult.Messages.Count > 0)
                        {
                            ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(serviceResult.Messages[0]));
                        }
                        // Cleared after the without-rules attempt whatever its result, so the next
                        // save uses the normal path unless the flag is set again.
                        updateBookingServicesWithoutRules.isUpdateBookingServicesWithoutRules = false;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "onServiceSave", JsonHelper.ToJson(new { AspNetUserId, BookingId, updateBookingServicesWithoutRules, updateBookingServices }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                serviceLoader = false;
            }
        }

        /// <summary>
        /// Closes the service editor without saving; the pending selection is rebuilt the next time
        /// onServiceChange runs.
        /// </summary>
        protected void onServiceClose()
        {
            serviceBooking = true;
        }

        /// <summary>
        /// Same checks as wheelColletionSave, used from the popup. After they pass it patches the
        /// wheel data and closes the popup, clearing the background class and wheelServicePopup so
        /// the next onServiceSave goes on to save services; it does not save the services itself.
        /// </summary>
        protected async Task popupWheelColletionSave()
        {
            try
            {
                loadingWheelPopup = true;
                if (string.IsNullOrEmpty(ViewModel.BookingModel.TyreProfile))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectWheel"]));
                    return;
                }
                if (string.IsNullOrEmpty(ViewModel.BookingModel.WheelLocationType))
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectWheelLocation"]));
                    return;
                }
                if (ViewModel.BookingModel.WheelLocationType.ToLower() == CommonPropertyValue.MetadataMasterWheelLocationTypeEltazaHotel && ViewModel.BookingModel.WheelLocationId == null)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["wheelNotFound"]));
                    return;
                }
                if (ViewModel.BookingModel.WheelLocationType.ToLower() == CommonPropertyValue.MetadataMasterWheelLocationTypeTireHotel && tierHotelModel == null)
                {
                    ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["addWheelHotel"]));
                    return;
                }
                await updateWheelInformation();
                popupVisible = false;
                backgroundChange = string.Empty;
                wheelServicePopup = false;
            }
            catch (Exception ex)
            {
                if (Logger is not null) Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "popupWheelColletionSave", JsonHelper.ToJson(new { AspNetUserId, BookingId, ViewModel.BookingModel }));
                ViewModel?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                loadingWheelPopup = false;
            }
        }

        /// <summary>
        /// Dismisses the popup, marks it handled and reloads the booking, which discards wheel
        /// fields edited in the popup but not saved.
        /// </summary>
        protected async Task popupWheelColletionClose()
        {
            popupVisible = false;
            backgroundChange = string.Empty;
            wheelServicePopup = false;
            await GetBookingDetails();
        }
    }
}
