/*
 * Drives a Blazor booking-detail page. On initialization it stores the booking id in session
 * storage and resolves the signed-in user. It then loads the booking, its service summary, status
 * tracker, delivery slots, dashboard data, company price settings and diagnosis pictures through
 * injected services. The remaining handlers let the user approve or reject services and additional
 * work, edit the ERP order number, rebuild and save the booked services, validate the
 * wheel-collection popup, manage authorized users, and choose a new garage by postcode and
 * appointment date. Several requests reuse the shared baseModel, whose PageName and ActionName
 * each method sets just before calling, and every failure is reported through the shared
 * notification component. Flags such as overviewEdit, garageEdit and serviceBooking switch page
 * sections between view mode (true) and edit mode (false).
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Fleet.Resources.Bookings;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Helper;
using Fleet.StateManagement;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Code-behind base for the booking detail page. It implements IDisposable so that leaving the
    /// page clears the BookingId that OnInitializedAsync writes into session storage.
    /// </summary>
    public class BookingDetailsDynamicBase : ComponentBase, IDisposable
    {
        /// <summary>
        /// Read from local storage in GetToDisplayPrice; when true, price columns are shown only if
        /// the company setting allows prices for client managers.
        /// </summary>
        protected bool IsClientManager = false;
        /// <summary>
        /// Cached company id from local storage; 0 means nothing is cached, which makes
        /// GetToDisplayPrice fetch the dashboard and store the id before loading company settings.
        /// </summary>
        private int CompanyId;
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationState { get; set; }
        protected bool Loader = false;
        protected bool TrackManagerLoader = false;
        protected bool loadingSlotsAddress = false;
        protected bool AuthLoader = false;
        protected bool wheelLoading = false;
        protected bool driverLoading = false;
        protected bool serviceLoader = false;
        protected bool mileageLoading = false;
        protected bool bookingDetailLoader = false;
        /// <summary>
        /// Edit buffer for the ERP order number. onOverivewChange copies the booking value into it,
        /// and onOverivewSave writes it back to BookingModel only after the patch succeeds.
        /// </summary>
        protected string ERPOrderNumber;
        protected int AddressId = 0;
        protected int TotalGarage = 0;
        protected Dictionary<string, string> contryCodes;
        protected bool LoadGarage = false;
        protected bool garageIsAvailable = false;
        public List<TimeSlotModel> GetAllTimeSlotsCollection { get; set; }
        public List<TimeSlotModel> GetAllTimeSlotsDelivery { get; set; }
        protected string EditTier { get; set; }
        [Inject]
        public IGarageBookingService GarageBookingService { get; set; }
        [Inject]
        public IBookingRecommendationService BookingRecommendationService { get; set; }
        protected bool popupVisible = false;
        protected DateTime? AppointmentDate;
        /// <summary>
        /// Set in GetBookingDetails when any booked price-matrix entry has the sub-component
        /// "diagnosis"; together with isAdhocService it decides whether diagnosis metadata and
        /// types are loaded.
        /// </summary>
        protected bool isDiagnosticService;
        /// <summary>
        /// Assigned only in GetToDisplayPrice, where it only ever becomes true, so once prices are
        /// allowed the columns stay visible for the life of the component.
        /// </summary>
        protected bool gridColumnDisplay;
        [Inject] private ISettingService SettingService { get; set; }
        protected bool isAdhocService;
        protected bool loadingWheelPopup;
        /// <summary>
        /// MatadataService
        /// </summary>
        [Inject] private IMetaDataService MetaDataService { get; set; }
        /// <summary>
        /// AddressService
        /// </summary>
        [Inject] private IAddressService AddressService { get; set; }
        /// <summary>
        /// GarageService
        /// </summary>
        [Inject] private IGarageService GarageService { get; set; }
        /// <summary>
        /// ILocalStorageService
        /// </summary>
        [Inject] private ILocalStorageService LocalStorage { get; set; }
        /// <summary>
        /// ISessionStorageService
        /// </summary>
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        /// <summary>
        /// IBookingService
        /// </summary>
        [Inject] private IBookingService BookingService { get; set; }
        /// <summary>
        /// CompanySettingService service
        /// </summary>
        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        /// <summary>
        /// Manager Services
        /// </summary>
        [Inject] private IManagerService ManagerService { get; set; }
        /// <summary>
        /// IServices
        /// </summary>
        [Inject] public IServices ApiServices { get; set; }
        [Inject] private ICollectionDeliveryTimeSlotService CollectionDeliveryTimeSlotService { get; set; }
        [Inject] private IBookingCallFlowTimelineMasterService BookingCallFlowTimelineMasterService { get; set; }
        /// <summary>
        /// Injecting Navigation Manager.
        /// </summary>
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Id
        /// </summary>
        [Parameter]
        public string BookingId { get; set; }

        [Parameter]
        public string BookingType { get; set; }

        [Parameter]
        public long? Id { get; set; }

        [Inject]
        public ILogger<BookingDetailsDynamicBase> Logger { get; set; }

        [Inject]
        private IStringLocalizer<ResourceMainBookings> Localizer { get; set; }

        /// <summary>
        /// Sent as PageName with every request this page makes, alongside a per-call ActionName.
        /// </summary>
        private readonly string pageName = "BookingDetails";
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        /// <summary>
        /// Starts true so the page shows its processing state from the first render until Load's
        /// finally block clears it.
        /// </summary>
        protected bool PageProcessing = true;
        protected string CompanyLogo = string.Empty;
        protected string postCode = string.Empty;
        protected string AspNetUserId = string.Empty;
        public ApproveFleetBookingModel ApproveFleetBooking { get; set; } = new ApproveFleetBookingModel();
        protected List<MetaDataModel> metaDataModel { get; set; } = new();
        protected GetCarPicsModel getCarPicsModel = new();
        public BookingModel BookingModel { get; set; } = new BookingModel();
        /// <summary>
        /// These four strings are CSS class values for the two tabs; OnInitializedAsync makes
        /// exactly one tab active depending on BookingType.
        /// </summary>
        protected string BookingInfoTab = string.Empty;
        protected string BookingSummaryTab = string.Empty;
        protected string BookingInfo = string.Empty;
        protected string BookingSummary = string.Empty;
        protected string DiscountEnabled = string.Empty;
        protected string DisplayFSLPriceToManagerEnabled = string.Empty;
        protected string PricingModel = string.Empty;
        protected DashboardModel DashboardModel = new();
        protected CompanySettingResponseModel CompanySettingResponse = new();
        /// <summary>
        /// Maps an approval choice to its localized label: true gives the "approve" text and false
        /// the "reject" text. It is built once in OnInitializedAsync.
        /// </summary>
        protected Dictionary<bool, string> ServiceApprove { get; set; }
        /// <summary>
        /// LocalizerComman
        /// </summary>
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        private DisplayHelper DisplayHelper { get; set; }
        public RecommendationDetails RecommendationDetails { get; set; } = new RecommendationDetails();
        public BookingSaveRecommendation BookingSaveRecommendation { get; set; } = new BookingSaveRecommendation();
        public List<GetAdditionalWorkByBookingIdResponseModel> GetAdditionalWorkByBookingIdResponse { get; set; } = new List<GetAdditionalWorkByBookingIdResponseModel>();
        BookingSaveRecommendation bookingSaveRecommendation = new BookingSaveRecommendation();
        /// <summary>
        /// Service and additional-work summary for the booking, filled by Load. ApproveByService
        /// reads its service rows and ApproveRecommendation reads its pending additional-work rows.
        /// </summary>
        public GetBookingServiceSummaryModel getServiceSummaryModel = new GetBookingServiceSummaryModel();
        public List<TimeSlotModel> DropOffTime = new List<TimeSlotModel>();
        public List<TimeSlotModel> PickupTime = new List<TimeSlotModel>();
        protected List<BookingMedia> bookingMedia = new();
        protected List<string> GaragePics = new() { "LeftFrontTyrePic", "RearViewPic", "RightTotalPic", "RightFrontFenderPic" };
        /// <summary>
        /// Shared request context reused by many methods. Each caller overwrites PageName and
        /// ActionName immediately before its own request, so the last writer's values are the ones
        /// sent.
        /// </summary>
        BaseModel baseModel = new BaseModel();
        BookingDetailsByHistory bookingDetailsByHistory = new BookingDetailsByHistory();
        /// <summary>
        /// True shows the overview read-only; onOverivewChange sets it false to open the editor,
        /// and both save (in finally) and close set it back to true.
        /// </summary>
        protected bool overviewEdit = true;
        protected bool garageEdit = true;
        protected bool timeSlots = true;
        protected bool updateAddress = true;
        protected bool authUsers = true;
        protected bool DisplayAllUser = true;
        protected bool wheelColletion = true;
        protected bool viewAssignGarageDeriver = true;
        protected bool serviceBooking = true;
        public bool DisplayAllAuthorizedUser { get; set; } = true;
        protected bool mileageEdit = true;
        BookingAddressModel selectedPickupModel = new BookingAddressModel();
        BookingAddressModel selectedDropoffModel = new BookingAddressModel();
        public CompanyVehicleCreateModel GetCustomerVehicleByIdResponse = new CompanyVehicleCreateModel();
        protected List<BookingAddressModel> addressesSortListModel = new List<BookingAddressModel>();
        protected List<BookingAddressModel> PickupAddressModel = new List<BookingAddressModel>();
        protected List<BookingAddressModel> DeliveryAddressModel = new List<BookingAddressModel>();
        protected string BookingBy = string.Empty;
        public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
        public bool IsDeleteConfirmDialogVisible { get; set; }
        /// <summary>
        /// The event callback notifies the parent component about certain events or changes in the child component's state.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new();
        public BookingAuthorizedUserModel SelectedAuthorizedUser { get; set; } = new BookingAuthorizedUserModel();
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
        protected string contryCode = "49";
        protected string backgroundChange = string.Empty;
        protected string noRecords = string.Empty;
        protected bool checkTierHotel = true;
        public List<MetaDataModel> TyreProfiles = new List<MetaDataModel>();
        public List<MetaDataModel> WheelLocation = new List<MetaDataModel>();
        protected List<WheelHotelModel> wheelHotelModels = new List<WheelHotelModel>();
        protected List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new List<GetCompanyServiceAndPriceModel>();
        protected TierHotelModel tierHotelModel = new TierHotelModel();
        public int PageNumber { get; set; } = 1;
        public SearchWheelHotelQuery searchWheelHotelQuery = new SearchWheelHotelQuery();
        public List<ServicePriceMatrixDetails> servicePriceMatrixDetails = new();
        /// <summary>
        /// Working cart of selected services. onServiceChange clears it and refills it with the
        /// booked services, ChangeSelection adds or removes entries, and onServiceSave submits it.
        /// </summary>
        public UpdateBookingServicesRequestModel updateBookingServices = new UpdateBookingServicesRequestModel();
        public UpdateBookingServicesWithoutRules updateBookingServicesWithoutRules = new UpdateBookingServicesWithoutRules();
        protected bool changeWithoutRule = true;
        /// <summary>
        /// Result of the last accepted postcode lookup. GetAllGarage and onGarageSave both refuse
        /// to run while its City is empty, so clearing this forces a fresh lookup.
        /// </summary>
        protected DefaultPostalCodeModel defaultPostalCodeModel = new DefaultPostalCodeModel();
        protected List<GarageListModel> garageListModels = new();
        /// <summary>
        /// Garage currently chosen in the picker. selectedGarage sets it, and onGarageSave requires
        /// a non-empty GarageAspNetId on it before posting.
        /// </summary>
        protected GarageListModel garageListModel = new GarageListModel();
        protected DiagnosticServiceTypeResponseModel diagnosticServiceTypeResponse = new DiagnosticServiceTypeResponseModel();
        protected List<DiagnosticServiceTypeModel> diagnosticServiceTypeModel = new List<DiagnosticServiceTypeModel>();
        protected List<MetaDataModel> DiagnosisService = new();
        protected DiagnosticServiceTypeRequestModel diagnosticServiceTypeRequest = new DiagnosticServiceTypeRequestModel();
        public AdhocServiceTypeResponseModel adhocServiceTypeResponse = new AdhocServiceTypeResponseModel();
        /// <summary>
        /// Controls the wheel/service popup. ChangeSelection and onServiceChange set it true, and a
        /// successful popup save or a close sets it false.
        /// </summary>
        protected bool wheelServicePopup = true;
        /// <summary>
        /// Entry point of the page. It prepares localized helpers and tab state, then loads all
        /// booking data only for a positive booking id.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                contryCodes = new Dictionary<string, string>() { { "+49", "49" } };
                ServiceApprove = new Dictionary<bool, string>() { { true, Localizer["approve"] }, { false, Localizer["reject"] } };
                // Approval-oriented booking types open on the summary tab; every other type,
                // including a null BookingType, opens on the info tab.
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

                // Convert.ToInt32 returns 0 for a null string, so a missing id skips loading. A
                // non-numeric id throws FormatException, which the catch below logs and reports
                // with the generic error message.
                if (Convert.ToInt32(BookingId) > 0)
                {
                    // Records the open booking in session storage; Dispose resets this entry to an
                    // empty string when the component goes away.
                    await SessionStorage.SetItemAsync("BookingId", BookingId);

                    AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");


                    // When the session holds no user id yet, it is taken from the first claim
                    // whose type contains "nameidentifier" and cached in the session, so later
                    // page loads skip the claim lookup.
                    if (string.IsNullOrEmpty(AspNetUserId))
                    {
                        var authState = await AuthenticationState;
                        var user = authState.User;
                        if (user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                        {
                            AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                            // PricingModel is set only on this path. The principal must then also
                            // carry a CompanyPricingModel claim, because First throws when none
                            // matches and the catch ends initialization before the loads below.
                            PricingModel = user.Claims.Where(claim => claim.Type.Contains("CompanyPricingModel")).First().Value;
                            await SessionStorage.SetItemAsync("AspNetUserId", AspNetUserId);
                        }
                    }

                    CompanyLogo = await SessionStorage.GetItemAsync<string>("CompanyLogo");

                    // Order matters. Load fills BookingModel and overwrites AspNetUserId from it,
                    // GetGenerateSingleInvoice restores the session user id, and GetToDisplayPrice
                    // relies on that id when it has to fetch the dashboard.
                    await Load();
                    await GetGenerateSingleInvoice();
                    await GetToDisplayPrice();
                    await GetDiagnosisPics();
                }
            }
            catch (Exception ex)
            {
                // Every failure during initialization ends here: it is logged with the user and
                // booking ids, and the user sees the generic exception message.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Loads everything the booking view shows, in dependency order, with PageProcessing raised
        /// until the finally block.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                var metaMediaTaken = new MetaDataBaseModel();
                metaMediaTaken.PageName = pageName;
                metaMediaTaken.ActionName = "Load";
                metaMediaTaken.MetaDataName = "MediaTaken";
                // Fetches the "MediaTaken" metadata entries, which act as the slots for pickup
                // pictures. A null Data becomes an empty list, and the entries are sorted by
                // SortBy for display.
                var resultMediaTaken = await MetaDataService.GetByMetadataName<MetaDataModel>(metaMediaTaken);
                metaDataModel = resultMediaTaken.Data != null ? resultMediaTaken.Data : new List<MetaDataModel>();
                metaDataModel = metaDataModel.OrderBy(m => m.SortBy).ToList();
                // Settings and booking details are loaded before the summary and tracker because
                // AspNetUserId and SetBookingAddressBy below read the BookingModel that
                // GetBookingDetails fills.
                await SetGernalSetting();
                await GetBookingDetails();

                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                // Requests the summary in its "ServiceAndPendingAdditionalWork" form, which covers
                // both the booked services and the pending additional work used by the approval
                // methods.
                var resultServicePrices = await BookingService.GetBookingServiceSummary<GetBookingServiceSummaryModel>(baseModel, Convert.ToInt32(BookingId), "ServiceAndPendingAdditionalWork");
                getServiceSummaryModel = resultServicePrices.Data;
                // Copies each service's current approval into ModifyServiceIsApproved so the
                // original decision stays available; OnChangeHandler clears that copy once the
                // user changes the row.
                getServiceSummaryModel?.ServiceDetails?.BookingServiceDetails?.ForEach(b =>
                {
                    b.ModifyServiceIsApproved = b.IsApproved;
                });
                var resultBookingStatus = await BookingCallFlowTimelineMasterService.GetBookingCALLALIOTracker<BookingStatusModel>(baseModel, Convert.ToInt32(BookingId));
                bookingStatusModels = resultBookingStatus.Data;
                // Tracker steps are sorted by SortBy. A null Data here throws on OrderBy, which
                // the catch reports.
                bookingStatusModels = bookingStatusModels.OrderBy(b => b.SortBy).ToList();
                // Must run after metaDataModel is loaded, because it writes image URLs into those
                // metadata entries.
                await BindEmployeePickupPics();
                // Prefers the booking's employee user id and falls back to the manager's. For
                // example, an empty AspnetUserId with ManagerAspnetUserId "m1" gives "m1".
                AspNetUserId = string.IsNullOrEmpty(BookingModel.AspnetUserId) ? BookingModel.ManagerAspnetUserId : BookingModel.AspnetUserId;
                var resultDelivery = await CollectionDeliveryTimeSlotService.GetByTimeSlotType<TimeSlotModel>(baseModel, "Delivery");
                GetAllTimeSlotsDelivery = resultDelivery.Data;
                // Runs last because it needs the freshly loaded BookingModel.
                SetBookingAddressBy();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    BookingId,
                    BookingModel,
                    getServiceSummaryModel,
                    bookingStatusModels
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Always cleared, even after a failure, so the page never stays stuck in its
                // processing state.
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Loads dashboard data for the session user. It also resets AspNetUserId to the session
        /// value, undoing the booking-derived value that Load assigned.
        /// </summary>
        protected async Task GetGenerateSingleInvoice()
        {
            AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId"); 
            baseModel.PageName = pageName;
            baseModel.ActionName = "Get";
            var result = await BookingService.GetById<DashboardModel>(baseModel, AspNetUserId);
            DashboardModel = result.Data;
        }
        /// <summary>
        /// Decides whether price columns are shown. It resolves the company id, fetching and
        /// caching it from the dashboard when local storage has none, then reads that company's
        /// settings.
        /// </summary>
        protected async Task GetToDisplayPrice()
        {
            IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
            CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
            // A cached id of 0 triggers the dashboard request. Its company id, logo and
            // client-manager flag are written to session and local storage so later visits can
            // skip this request.
            if (CompanyId == 0)
            {
                var resultDashboard = await BookingService.GetById<DashboardModel>(baseModel, AspNetUserId);
                if (resultDashboard.Succeeded && resultDashboard.Data != null)
                {
                    await SessionStorage.SetItemAsync("CompanyLogo", resultDashboard.Data?.CompnyLogoUrl);
                    await SessionStorage.SetItemAsync("CompanyId", resultDashboard.Data?.CompanyId);
                    await LocalStorage.SetItemAsync("CompanyId", resultDashboard.Data?.CompanyId);
                    await LocalStorage.SetItemAsync("IsClientManager", resultDashboard.Data?.IsClientManager);
                    // Convert.ToInt32 yields 0 for a null company id, so the settings request
                    // below then runs with company 0.
                    CompanyId = Convert.ToInt32(resultDashboard.Data?.CompanyId);
                }
            }
            baseModel.PageName = pageName;
            baseModel.ActionName = "Get";
            var result = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(baseModel, CompanyId);
            if (result.Succeeded && result.Data != null)
            {
                CompanySettingResponse = result.Data;
                // A non-client-manager always sees prices. A client manager sees them only when
                // IfShowPricesToClientManager is true; if it is false or null, gridColumnDisplay
                // keeps its earlier value.
                if (!IsClientManager || (CompanySettingResponse != null && CompanySettingResponse.IfShowPricesToClientManager == true))
                {

                    gridColumnDisplay = true;
                }
            }
        }
        /// <summary>
        /// Classifies who the booking belongs to. An employee user id wins; otherwise a manager id
        /// counts only when IsManagerOwnedCar is true. For example, a manager id with
        /// IsManagerOwnedCar null falls through to "AuthorizedUser".
        /// </summary>
        private void SetBookingAddressBy()
        {

            if (!string.IsNullOrEmpty(BookingModel.AspnetUserId))
            {

                BookingBy = "Employee";

            }
            else if (!string.IsNullOrEmpty(BookingModel.ManagerAspnetUserId) && BookingModel.IsManagerOwnedCar == true)
            {
                BookingBy = "Manager";
            }
            else
            {
                BookingBy = "AuthorizedUser";
            }
        }
        /// <summary>
        /// GetBookingDetails
        /// </summary>
        /// <returns>Task</returns>
        protected async Task GetBookingDetails()
        {
            // Reloads BookingModel from the server and recomputes the diagnostic and ad-hoc flags.
            // Several save and close handlers call it so the view reflects the server after a
            // change, with AuthLoader raised during the call.
            try
            {
                AuthLoader = true;
                bookingDetailsByHistory.ActionName = "Load";
                bookingDetailsByHistory.PageName = pageName;
                var result = await BookingService.GetBookingDetailsIncludingServiceHistoryflag<BookingModel>(bookingDetailsByHistory, BookingId);
                if (result != null && result.Succeeded)
                {
                    BookingModel = result.Data;
                    // The comparison is case-insensitive through ToLower, so "Diagnosis" also
                    // matches, and a null sub-component name becomes empty and never matches.
                    isDiagnosticService = BookingModel.ServicePriceMatrixDetails.Any(x => (x.SubComponentName ?? string.Empty).ToLower() == "diagnosis");
                    // A missing GarriRoServiceId counts as 0 through GetValueOrDefault, so only
                    // entries carrying exactly 45 set the ad-hoc flag.
                    isAdhocService = BookingModel.ServicePriceMatrixDetails.Any(x => x.GarriRoServiceId.GetValueOrDefault() == 45);
                    // Diagnosis metadata and the saved diagnostic types are needed for either kind
                    // of service, so both flags lead to the same two loads.
                    if (isDiagnosticService || isAdhocService)
                    {

                        await GetMetadataDiagnosisService();
                        await GetDiagnosticType();
                    }
                    
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetBookingDetails), JsonHelper.ToJson(new { AspNetUserId, BookingId, BookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                AuthLoader = false;
            }
        }
        /// <summary>
        /// Fetches the "DiagnosisService" metadata entries and converts each one into a
        /// DiagnosticServiceTypeModel option, pairing its metadata value with its display text.
        /// </summary>
        protected async Task GetMetadataDiagnosisService()
        {
            try
            {
                var metadata = new MetaDataBaseModel();
                metadata.PageName = pageName;
                metadata.ActionName = "Get";
                metadata.MetaDataName = "DiagnosisService";
                var result = await MetaDataService.GetByMetadataName<MetaDataModel>(metadata);
                if (result.Succeeded)
                {
                    DiagnosisService = result.Data;
                    // Appends options to diagnosticServiceTypeModel without clearing it first;
                    // each pair keeps the metadata value as ServiceTypeValue and the display text
                    // as ServiceTypeDisplayText.
                    foreach (MetaDataModel diagnostic in DiagnosisService)
                        diagnosticServiceTypeModel.Add(new DiagnosticServiceTypeModel { ServiceTypeValue = diagnostic.MetadataValue, ServiceTypeDisplayText = diagnostic.DisplayValue });
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetMetadataDiagnosisService));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Loads the diagnosis types already recorded for this booking, using the booking id both
        /// in the request context and as the argument.
        /// </summary>
        protected async Task GetDiagnosticType()
        {
            var bookingData = new BaseModel();
            try
            {
                bookingData.Id = Convert.ToInt32(BookingId);
                bookingData.PageName = pageName;
                bookingData.ActionName = "GetDiagnosticType";
                var result = await BookingService.GetDiagnosisServiceList<DiagnosticServiceTypeResponseModel>(bookingData, Convert.ToInt32(BookingId));
                if (result.Succeeded && result.Data != null)
                {
                    diagnosticServiceTypeResponse = result.Data;
                    // Seeds the request model's additional text from the server so an edit starts
                    // from the stored text.
                    diagnosticServiceTypeRequest.AdditionalText = diagnosticServiceTypeResponse.AdditionalText;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetDiagnosticType), JsonHelper.ToJson(new { bookingData }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Loads the user's diagnosis pictures for the booking. It uses its own local BaseModel
        /// rather than the shared one, and leaves bookingMedia unchanged when Data is null.
        /// </summary>
        private async Task GetDiagnosisPics()
        {
            try
            {
                Loader = true;
                var baseModel = new BaseModel();
                baseModel.PageName = pageName;
                baseModel.ActionName = "Get";
                var result = await BookingService.GetBookingMedia<BookingMedia>(baseModel, Convert.ToInt32(BookingId), "UserDiagnosisPictures");
                if (result.Data != null)
                {
                    bookingMedia = result.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetDiagnosisPics), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Reads two global settings as strings. A null response leaves the previous value, which
        /// starts as an empty string.
        /// </summary>
        private async Task SetGernalSetting()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "SetGernalSetting";
                var discountResult = await SettingService.GetSettingValue<string>(baseModel, "DiscountEnabled");
                if (discountResult != null)
                {
                    DiscountEnabled = discountResult.Data;
                }
                var displayFSLPriceForManager = await SettingService.GetSettingValue<string>(baseModel, "DisplayFSLPriceToManagerEnabled");
                if (displayFSLPriceForManager != null)
                {
                    DisplayFSLPriceToManagerEnabled = displayFSLPriceForManager.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetGernalSetting), JsonHelper.ToJson(new { AspNetUserId, BookingId, DiscountEnabled, BookingModel, DisplayFSLPriceToManagerEnabled }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// BindEmployeePickupPics
        /// </summary>
        /// <returns>Task</returns>
        protected async Task BindEmployeePickupPics()
        {
            // Fills the metadata picture slots with the URLs of the employee delivery media for
            // this booking. A null result keeps the earlier getCarPicsModel.
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "BindEmployeePickupPics";
                var result = await BookingService.GetCarDeliveryDetails<GetCarPicsModel>(baseModel, Convert.ToInt32(BookingId), "EmployeeDelivery");
                getCarPicsModel = result.Data != null ? result.Data : getCarPicsModel;
                if (getCarPicsModel.BookingMedias != null)
                {
                    // The signature entry is removed first so it never fills a picture slot.
                    getCarPicsModel.BookingMedias.Remove("SignatureTakenAtEmployeeDuringDelivery");
                    foreach (var bookingMedia in getCarPicsModel.BookingMedias)
                    {
                        // Every media item of a key is written to the same matching metadata
                        // entries, so the last item wins. A key with two pictures ends up showing
                        // the second picture's URL.
                        foreach (var item in bookingMedia.Value)
                        {
                            metaDataModel.Where(m => m.MetadataValue == bookingMedia.Key).ToList().ForEach(s => s.ImageUrl = item.MediaUrl);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindEmployeePickupPics), JsonHelper.ToJson(new { AspNetUserId, BookingId, getCarPicsModel, metaDataModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected string ViewImageUrl = string.Empty;
        /// <summary>
        /// Remembers which image the viewer should display; nothing is awaited.
        /// </summary>
        protected async Task ViewImage(MetaDataModel item)
        {
            ViewImageUrl = item.ImageUrl;
        }

        /// <summary>
        /// ApproveByService
        /// </summary>
        /// <returns>Task</returns>
        protected async Task ApproveByService()
        {
            // Collects the approve or reject decisions for additional work and booked services
            // into one request and submits it. Validation stops before any request is sent,
            // showing the first warning it meets.
            try
            {
                PageProcessing = true;
                // Additional-work rows come from HandleListUpdate. Rows whose buttons are disabled
                // skip validation but are still included in the request.
                if (GetAdditionalWorkByBookingIdResponse != null)
                {
                    ApproveFleetBooking.AdditionalServiceApprovalRejection = new List<AdditionalServiceApprovalRejection>();
                    foreach (var item in GetAdditionalWorkByBookingIdResponse)
                    {

                        // Only an explicit rejection without a comment blocks submission here; an
                        // undecided additional-work row passes and is sent as not approved.
                        if (item.DisableApproveRejectButton == false)
                        {
                            if (item.IsApproved == false && string.IsNullOrEmpty(item.ApproveRejectComment))
                            {
                                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                                PageProcessing = false;
                                return;
                            }
                        }
                        // A null IsApproved is sent as false, so "undecided" and "rejected" look
                        // the same to the server.
                        var approveRejection = new AdditionalServiceApprovalRejection()
                        {
                            Id = item.Id,
                            IsApproved = item == null ? false : item.IsApproved == null ? false : item.IsApproved,
                            ApproveRejectComment = item?.ApproveRejectComment,
                            Description = item?.Description,
                            Price = item?.LabourCost,
                        };
                        ApproveFleetBooking?.AdditionalServiceApprovalRejection?.Add(approveRejection);
                    }

                }

                // Requires ServiceDetails and BookingServiceDetails to be present; a null anywhere
                // in that chain throws, and the catch reports it.
                var serviceDetails = getServiceSummaryModel.ServiceDetails.BookingServiceDetails.ToList();
                if (serviceDetails.Count > 0)
                {
                    ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections = new List<ServicePackagePriceApprovalRejections>();
                    foreach (var item in serviceDetails)
                    {

                        if (item.DisableApproveRejectButton == false)
                        {
                            // Booked services with active buttons must be decided: a row still
                            // undecided stops submission with the "approveService" warning before
                            // the comment check below.
                            if (item.IsApproved == null)
                            {
                                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["approveService"]));
                                PageProcessing = false;
                                return;
                            }
                        }
                        if (item.DisableApproveRejectButton == false)
                        {
                            if (item.IsApproved == false && string.IsNullOrEmpty(item.ApproveRejectComment))
                            {
                                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                                PageProcessing = false;
                                return;
                            }
                        }
                        var approveRejection = new ServicePackagePriceApprovalRejections()
                        {
                            Id = item.BookingServiceId,
                            IsApproved = item == null ? false : item.IsApproved == null ? false : item.IsApproved,
                            ApproveRejectComment = item?.ApproveRejectComment,
                            ItemType = item?.ItemType,
                        };
                        ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections.Add(approveRejection);
                    }
                }

                // Booking id, page and action are set only after validation passes, right before
                // the single approval request.
                ApproveFleetBooking.BookingId = Convert.ToInt32(BookingId);
                ApproveFleetBooking.PageName = pageName;
                ApproveFleetBooking.ActionName = "Post";
                var method = await BookingService.ApproveByPackage<bool>(ApproveFleetBooking);
                // Cleared before the outcome is shown; on success, Load raises and clears it again
                // while reloading.
                PageProcessing = false;
                if (method.Succeeded)
                {

                    var AdditionalWorkPendingApprovalsCount = ApproveFleetBooking?.AdditionalServiceApprovalRejection?.Count;
                    var Count = ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Count();
                    var PriceMatrixDynamicServiceApprovalCount = ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == true).Count();
                    var PriceMatrixDynamicServiceRejectionCount = ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == false).Count();
                    // Only the booked-service decisions pick the message. For example, 3 rows with
                    // 2 approved and 1 rejected give 3, 2 and 1, so the partial message appears.
                    // With no service rows all counts are 0, which matches the approved branch.
                    if (Count == PriceMatrixDynamicServiceApprovalCount)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenapproved"]));
                    }
                    else if (Count == PriceMatrixDynamicServiceRejectionCount)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenrejected"]));
                    }
                    else
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Bookinghasbeenpartiallyapproved"]));
                    }
                    // Reloads the whole page so the approval state and the status tracker reflect
                    // the server.
                    await Load();
                }
                else if (method != null && !method.Succeeded)
                {
                    // Only the first server message is shown; a failure with no messages shows
                    // nothing.
                    if (method.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(method.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveByService), JsonHelper.ToJson(new { AspNetUserId, BookingId, getServiceSummaryModel, ApproveFleetBooking }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// ApproveRecommendation
        /// </summary>
        /// <returns>Task</returns>
        protected async Task ApproveRecommendation()
        {
            // Submits decisions for the pending additional work in the service summary, then
            // reports the overall outcome and reloads.
            try
            {
                PageProcessing = true;
                BookingSaveRecommendation.BookingId = Convert.ToInt32(BookingId);
                BookingSaveRecommendation.PageName = pageName;
                BookingSaveRecommendation.ActionName = "Post";
                BookingSaveRecommendation.BookingRecommendationItems = new List<BookingRecommendationItems>();
                // Unlike ApproveByService, there is no disabled-button exemption here: every
                // pending item must be decided, and every rejection needs a comment.
                foreach (var item in getServiceSummaryModel.CompanyPendingAdditionalWorkDetails.AdditionalWorkItemDetails)
                {
                    if (item.IsApproved == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["approveAdditionalWork"]));
                        PageProcessing = false;
                        return;
                    }
                    if (item.IsApproved == false && string.IsNullOrEmpty(item.ApproveRejectComment))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                        PageProcessing = false;
                        return;
                    }
                    BookingSaveRecommendation.BookingRecommendationItems.Add(new BookingRecommendationItems()
                    {
                        Id = item.Id,
                        IsApproved = item.IsApproved == null ? false : item.IsApproved,
                        ApproveRejectComment = item.ApproveRejectComment
                    });
                }
                BookingSaveRecommendation.BookingRecommendationItems = BookingSaveRecommendation.BookingRecommendationItems.ToList();
                var method = await BookingRecommendationService.ApproveRecommendationById<bool>(BookingSaveRecommendation);
                PageProcessing = false;
                if (method.Succeeded)
                {
                    var ApprovalCount = BookingSaveRecommendation?.BookingRecommendationItems?.Count();
                    var ApprovedCount = BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == true).Count();
                    var RejectCount = BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == false).Count();
                    // For example, 2 items both rejected give an ApprovalCount of 2 and a
                    // RejectCount of 2, which shows the "rejected" message. A mix shows the
                    // partial message.
                    if (ApprovalCount == ApprovedCount)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenapproved"]));
                    }
                    else if (ApprovalCount == RejectCount)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenrejected"]));
                    }
                    else
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["Additionalworkhasbeenpartiallyapproved"]));
                    }
                    await Load();
                }
                else if (method != null && !method.Succeeded)
                {
                    if (method.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(method.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveRecommendation), JsonHelper.ToJson(new { AspNetUserId, BookingId, getServiceSummaryModel, BookingSaveRecommendation }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Cancel
        /// </summary>
         /// <returns>Task</returns>
        protected async Task Cancel()
        {
           // Client-side navigation back to the booking list; forceLoad false keeps the app
           // running instead of reloading the page.
           NavigationManager?.NavigateTo("/bookings", forceLoad: false);
        }
        ///<inheritdoc/>
        public async void Dispose()
        {
            // Clears the booking id written during initialization. Because the method is async
            // void, whatever disposes the component does not wait for this write.
            await SessionStorage.SetItemAsync("BookingId", string.Empty);
        }

        /// <summary>
        /// OnChangeHandler
        /// </summary>
        /// <param name="model">ServicesDetails</param>
        public void OnChangeHandler(ServicesDetails model)
        {
            // Clearing ModifyServiceIsApproved drops the copy of the original decision made in
            // Load. Approving wipes any comment and disables the comment field, while rejecting or
            // undeciding enables it.
            model.ModifyServiceIsApproved = null;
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
        /// Same comment rules as OnChangeHandler for additional-work rows, without touching
        /// ModifyServiceIsApproved.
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
        /// Opens the overview editor, starting from the current ERP order id.
        /// </summary>
        protected void onOverivewChange()
        {
            ERPOrderNumber = BookingModel.ERPOrderId;
            overviewEdit = false;
        }
        /// <summary>
        /// Sends a JSON Patch that replaces only ERPOrderId. The local booking changes only when
        /// the server reports success.
        /// </summary>
        protected async Task onOverivewSave()
        {
            PatchBaseModel orderDetailsRequest = new PatchBaseModel();
            try
            {
                bookingDetailLoader = true;
                var patch = new JsonPatchDocument<BookingModel>();
                // The patch document is serialized with Newtonsoft and sent as a string body,
                // together with an encoded section name for the "Booking Details" section.
                patch.Replace(e => e.ERPOrderId, ERPOrderNumber);
                string json = JsonConvert.SerializeObject(patch); ;
                orderDetailsRequest.ActionName = "Patch";
                orderDetailsRequest.PageName = pageName;
                orderDetailsRequest.PatchRequestBody = json;
                var result = await BookingService.PatchBookedService<int>(orderDetailsRequest, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Booking Details"));
                if (result.Succeeded)
                {
                    // Applying the value locally avoids a reload; a failed patch leaves the old
                    // order id on the page.
                    BookingModel.ERPOrderId = ERPOrderNumber;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["updateerpOrderNumber"]));
                }
                else if (result != null && !result.Succeeded)
                {
                    if (result.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate<int>(result, result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(onOverivewSave), JsonHelper.ToJson(new { AspNetUserId, BookingId, orderDetailsRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // The editor closes in every outcome, including validation or server failures.
                overviewEdit = true;
                bookingDetailLoader = false;
            }
        }
        /// <summary>
        /// Discards the edit; ERPOrderNumber is overwritten the next time the editor opens.
        /// </summary>
        protected void onOverivewClose()
        {
            overviewEdit = true;
        }
        /// <summary>
        /// onServiceChange
        /// </summary>
        protected async Task onServiceChange()
        {
            // Opens the service editor and rebuilds the cart from the services available at the
            // booking's mileage, preselecting those already booked.
            try
            {
                serviceLoader = true;
                serviceBooking = false;
                wheelServicePopup = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "onServiceChange";
                // The available services and their prices depend on the booking's
                // MileageSelectedForBooking, passed as an int.
                var result = await BookingService.getBookedServices<GetCompanyServiceAndPriceModel>(baseModel, Convert.ToInt32(BookingId), Convert.ToInt32(BookingModel.MileageSelectedForBooking));
                getCompanyServiceAndPriceModels = result.Data;
                var model = new GetCompanyServiceAndPriceModel();
                // Empties the cart so only the current booking's services are added back below.
                updateBookingServices?.ServicePriceMatrixDetails?.Clear();
                foreach (var service in BookingModel?.ServicePriceMatrixDetails)
                {
                    // Booked services are matched by ServiceId. A booked service missing from the
                    // offered list is not added, so saving without it removes it from the booking.
                    model = getCompanyServiceAndPriceModels?.Where(s => s.ServiceId == service.ServiceId).FirstOrDefault();
                    if (model != null)
                    {
                        model.AddToCart = true;
                        ChangeSelection(model);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(onServiceChange), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    BookingId,
                    BookingModel,
                    getCompanyServiceAndPriceModels,
                    updateBookingServices
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                serviceLoader = false;
            }
        }
        /// <summary>
        /// Applies one checkbox change to the cart, keyed by ServiceId, and stamps the cart with
        /// the booking id and mileage.
        /// </summary>
        protected void ChangeSelection(GetCompanyServiceAndPriceModel model)
        {
            try
            {
                wheelServicePopup = true;
                updateBookingServices.BookingId = Convert.ToInt32(BookingId);
                updateBookingServices.MileageSelectedForBooking = Convert.ToInt32(BookingModel.MileageSelectedForBooking);
                // When AddToCart is true, the model's price-matrix id, service, name, price and
                // tyre-change flag are copied into a new cart entry.
                if (model.AddToCart)
                {
                    updateBookingServices?.ServicePriceMatrixDetails?.Add(new ServicePriceMatrixDetails()
                    {
                        PriceMatrixId = model.Id,
                        ServiceId = model.ServiceId,
                        ServiceName = model.ServiceName,
                        Price = model.Price,
                        IsTyreChangeService = model.IsTyreChangeService,
                    });
                }
                else
                {
                    // Removes the first cart entry with that ServiceId. If none exists, FindIndex
                    // returns -1, RemoveAt throws ArgumentOutOfRangeException, and the catch
                    // reports it.
                    updateBookingServices?.ServicePriceMatrixDetails?.RemoveAt(updateBookingServices.ServicePriceMatrixDetails.FindIndex(s => s.ServiceId == model.ServiceId));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ChangeSelection), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    BookingId,
                    model,
                    updateBookingServices
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task onServiceSave()
        {
            try
            {
                serviceLoader = true;
                // An empty cart is refused with a warning; the finally block still clears
                // serviceLoader.
                if (updateBookingServices?.ServicePriceMatrixDetails?.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["selectService"]));
                    return;
                }
                else
                {
                    updateBookingServices.SendUpdateNotification = true;
                    updateBookingServices.SectionName = CommonMethod.EnCodeString("Booked Service");
                    // The without-rules flag picks the update path. Both paths send the same cart,
                    // flagged to send an update notification under the encoded "Booked Service"
                    // section name.
                    if (!updateBookingServicesWithoutRules.isUpdateBookingServicesWithoutRules)
                    {
                        var result = await BookingService.UpdateBookedServices<int>(updateBookingServices);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["serviceUpdated"]));
                            // After a successful update, the booking is reloaded and the editor
                            // returns to view mode; on failure it stays open with the first server
                            // message.
                            await GetBookingDetails();
                            serviceBooking = true;
                        }
                        else if (result != null && !result.Succeeded)
                        {
                            if (result.Messages.Count > 0)
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                        }
                    }
                    else
                    {
                        updateBookingServicesWithoutRules.BookingId = Convert.ToInt32(BookingId);
                        updateBookingServicesWithoutRules.mileageSelectedForBooking = BookingModel.MileageSelectedForBooking.ToString();
                        updateBookingServicesWithoutRules.ServicePriceMatrixDetails = updateBookingServices.ServicePriceMatrixDetails;
                        var result = await BookingService.UpdateBookingServiceWithoutRules<int>(updateBookingServices);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["serviceUpdated"]));
                            await GetBookingDetails();
                            serviceBooking = true;
                        }
                        else if (result != null && !result.Succeeded)
                        {
                            if (result.Messages.Count > 0)
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                        }
                        // The flag is reset after every without-rules attempt, successful or not,
                        // so the next save uses the rules path unless the flag is set again.
                        updateBookingServicesWithoutRules.isUpdateBookingServicesWithoutRules = false;
                    }

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(onServiceSave), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    BookingId,
                    updateBookingServicesWithoutRules,
                    updateBookingServices
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                serviceLoader = false;
            }
        }
        /// <summary>
        /// Leaves the cart as it is; onServiceChange rebuilds it the next time the editor opens.
        /// </summary>
        protected void onServiceClose()
        {
            serviceBooking = true;
        }
        protected async Task popupWheelColletionSave()
        {
            try
            {
                loadingWheelPopup = true;
                // Checks run in order and stop at the first failure: tyre profile, location type,
                // then the location-specific requirements. No request is sent here; valid choices
                // simply stay on BookingModel.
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
                // Location types are compared in lower case. This hotel type also requires a
                // WheelLocationId, and a missing one shows the "wheelNotFound" warning.
                if (BookingModel.WheelLocationType.ToLower() == "ronyahotel")
                {
                    if (BookingModel.WheelLocationId == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["wheelNotFound"]));
                        return;
                    }
                }
                // For the "tirehotel" type, a tire-hotel record must be present; tierHotelModel
                // starts as a new instance and fails this check only if it has been set to null.
                if (BookingModel.WheelLocationType.ToLower() == "tirehotel" && tierHotelModel == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["addWheelHotel"]));
                    return;
                }
                // Closing the popup only after every check passes keeps it open for corrections.
                popupVisible = false;
                backgroundChange = string.Empty;
                wheelServicePopup = false;

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(popupWheelColletionSave), JsonHelper.ToJson(new
                {
                    AspNetUserId,
                    BookingId,
                    BookingModel
                }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                loadingWheelPopup = false;
            }
        }
        /// <summary>
        /// Closing reloads the booking, which replaces BookingModel and discards any wheel choices
        /// made in the popup.
        /// </summary>
        protected async Task popupWheelColletionClose()
        {
            popupVisible = false;
            backgroundChange = string.Empty;
            wheelServicePopup = false;
            await GetBookingDetails();
        }
        /// <summary>
        /// The replacement-mobility flag is refreshed before the editor opens so the form matches
        /// the current services.
        /// </summary>
        protected void EditAuthorizedUser(BookingAuthorizedUserModel authorizedUser)
        {
            CheckReplacementMobilityServiceSelected();
            SelectedAuthorizedUser = authorizedUser;
            DisplayAllAuthorizedUser = false;
        }
        protected void AddAuthorizedUser()
        {
            CheckReplacementMobilityServiceSelected();
            SelectedAuthorizedUser = new BookingAuthorizedUserModel();
            DisplayAllAuthorizedUser = false;
        }
        protected async Task CloseAuthorizedUser()
        {
            DisplayAllAuthorizedUser = true;
            await GetBookingDetails();
        }
        /// <summary>
        /// Null when BookingModel or its price-matrix list is null; otherwise it tells whether any
        /// entry has the exact sub-component name "ReplacementMobility".
        /// </summary>
        public bool? IsReplacementMobilityServiceSelected { get; set; }

        private void CheckReplacementMobilityServiceSelected()
        {
            IsReplacementMobilityServiceSelected =
            BookingModel?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");
        }

        /// <summary>
        /// Opens the garage picker seeded with the booking's postcode and pickup date. It validates
        /// the postcode, searches for garages, and then marks the booking's current garage as the
        /// selection.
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
            // The selection is set after GetAllGarage because that method replaces garageListModel
            // with a fresh instance.
            garageListModel.GarageAspNetId = BookingModel.GarageDetail.AspnetUserId;
            LoadGarage = false;
        }
        /// <summary>
        /// Any postcode edit invalidates the previous lookup, so garage search and save are blocked
        /// until GetPostCodeDetails accepts the new code.
        /// </summary>
        protected void clearPostcodeDetails(string value)
        {

            postCode = value;
            defaultPostalCodeModel = new DefaultPostalCodeModel();
        }

        /// <summary>
        /// GetPostCodeDetails
        /// </summary>
        /// <returns>Task</returns>
        protected async Task GetPostCodeDetails()
        {
            try
            {
                // Blank or whitespace-only postcodes are rejected before any request; the code is
                // trimmed when sent.
                if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
                    return;
                }
                var result = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, postCode.Trim(), "B2B");
                if (result != null && result.Data != null)
                {
                    // A postcode is accepted only when IswithoutConcierge is true. Other answers
                    // show the server's first message, or "serviceNotAvailable" when there is
                    // none, and leave defaultPostalCodeModel unchanged.
                    if (result.Data.IswithoutConcierge != null && result.Data.IswithoutConcierge == true)
                    {
                        defaultPostalCodeModel = result.Data;
                    }
                    else
                    {
                        if (result != null && result.Messages.Any())
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                        }
                        else
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
                        }
                    }
                }
                else if (result != null && result.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { postCode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// A new date clears the garage list and selection, because availability depends on the
        /// date and a new search is needed.
        /// </summary>
        protected void GetAppointmentDate(DateTime? appointmentDate)
        {
            
            AppointmentDate = appointmentDate;
            garageListModels = new List<GarageListModel>();
            garageListModel = new GarageListModel();
        }

        ///<summary>
        /// GetAllGarage
        ///</summary>
        ///<returns>Task</returns>
        protected async Task GetAllGarage()
        {
            // Searches garages for the postcode and date, then styles each result so the booking's
            // current garage appears as selected.
            try
            {
                if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
                    return;
                }
                // A postcode lookup whose result has no City counts as not validated.
                if (defaultPostalCodeModel == null || (defaultPostalCodeModel != null && string.IsNullOrEmpty(defaultPostalCodeModel.City)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterVelidPostcode"]));
                    return;
                }
                if (AppointmentDate == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
                    return;
                }
                LoadGarage = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetAllGarage";
                garageListModel = new GarageListModel();
                // The date is sent as "yyyy-MM-dd"; the guard above ensures it is not null here.
                // The last two arguments are passed as null.
                var result = await GarageService.GetByPostCode<GarageListModel>(baseModel, postCode, AppointmentDate != null ? AppointmentDate?.ToString("yyyy-MM-dd") : null, null, null);
                garageListModels = result.Data;
                TotalGarage = result.TotalCount;
                // Server messages take priority over the list. When any message is present it
                // becomes the no-records text, and garageIsAvailable keeps its previous value.
                if (result != null && result.Messages != null && result.Messages.Any())
                {
                    noRecords = result.Messages[0];
                }
                else if (garageListModels.Count() > 0)
                {
                    garageIsAvailable = true;
                    garageListModels.ToList()?.ForEach(s => s.SelectedGarage = "border-btn-default");
                    garageListModels.ToList()?.ForEach(s => s.SelectionText = LocalizerComman["selectText"]);
                    // Every garage first gets the default style and "select" text, then the one
                    // whose id equals the booking's current garage is restyled as selected.
                    garageListModels.ToList()?.Where(g => g.GarageAspNetId == BookingModel.GarageDetail.AspnetUserId).ToList().ForEach(g =>
                    {
                        g.SelectedGarage = "btn-default";
                        g.SelectionText = LocalizerComman["selected"];
                    });
                }
                else
                {
                    garageIsAvailable = false;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetRemark", JsonHelper.ToJson(new { postCode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoadGarage = false;
            }
        }
        /// <summary>
        /// Keeps exactly one garage highlighted: all are reset to the default style and text, then
        /// the chosen one is marked and becomes the value onGarageSave posts.
        /// </summary>
        protected void selectedGarage(GarageListModel model)
        {
            garageListModels.ToList().ForEach(s =>
            {
                s.SelectedGarage = "border-btn-default";
                s.SelectionText = LocalizerComman["selectText"]; }
            );
            model.SelectedGarage = "btn-default";
            model.SelectionText = LocalizerComman["selected"];
            garageListModel = model;
        }
        protected async Task onGarageSave()
        {
            GarageRequestModel garageRequestModel = new GarageRequestModel();
            PatchBaseModel patchDocument = new PatchBaseModel();
            try
            {
                LoadGarage = true;
                // Repeats the postcode, date and garage checks because the user can edit the
                // inputs after searching.
                if (defaultPostalCodeModel == null || (defaultPostalCodeModel != null && string.IsNullOrEmpty(defaultPostalCodeModel.City)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterVelidPostcode"]));
                    return;
                }
                if (AppointmentDate == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));
                    return;
                }
                if (garageListModel == null || (garageListModel != null && string.IsNullOrEmpty(garageListModel.GarageAspNetId)))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectGarage"]));
                    return;
                }
                var patch = new JsonPatchDocument<BookingModel>();
                // The pickup date passes through ConvertToDatetime.ConvertUtcToLocalDateOnly and
                // is patched together with the postcode in one JSON Patch document.
                patch.Replace(e => e.PickupDate, Helper.ConvertToDatetime.ConvertUtcToLocalDateOnly(AppointmentDate) );
                patch.Replace(e => e.PostCode, postCode);
                string json = JsonConvert.SerializeObject(patch); ;
                patchDocument.ActionName = "Patch";
                patchDocument.PageName = pageName;
                patchDocument.PatchRequestBody = json;
                // The booking patch runs first and the garage assignment second; only the garage
                // post's result decides the message shown and whether the picker closes.
                await BookingService.PatchBookedService<int>(patchDocument, Convert.ToInt32(BookingId), true, CommonMethod.EnCodeString("Booking Details"));
                garageRequestModel.AspnetUserId = garageListModel.GarageAspNetId;
                garageRequestModel.BookingId = Convert.ToInt32(BookingId);
                garageRequestModel.PageName = pageName;
                garageRequestModel.ActionName = "Post";
                var garageSpecify = await GarageBookingService.PostBooking<int>(garageRequestModel);
                // On success the booking is reloaded so the new garage and date show, and the
                // picker returns to view mode; on failure it stays open.
                if (garageSpecify.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["UpdateGarage"]));
                    await GetBookingDetails();
                    garageEdit = true;
                }
                else if (garageSpecify != null && !garageSpecify.Succeeded)
                {
                    if (garageSpecify.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(garageSpecify.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetERPOrder", JsonHelper.ToJson(new { patchDocument, garageRequestModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoadGarage = false;
            }
        }
        protected void onGarageClose()
        {
            garageEdit = true;
        }
        /// <summary>
        /// Callback for a child component; it replaces the additional-work list that
        /// ApproveByService validates and submits.
        /// </summary>
        public async Task HandleListUpdate(List<GetAdditionalWorkByBookingIdResponseModel> updatedList)
        {
            GetAdditionalWorkByBookingIdResponse = updatedList;

            await Task.CompletedTask;
        }
        /// <summary>
        /// Loads the ad-hoc service details for this booking into adhocServiceTypeResponse, keeping
        /// the previous value when the call fails or returns no data.
        /// </summary>
        protected async Task GetAdhocService()
        {
            var bookingData = new BaseModel();
            try
            {
                bookingData.Id = Convert.ToInt32(BookingId);
                bookingData.PageName = pageName;
                bookingData.ActionName = "GetAdhocService";
                var result = await BookingService.GetAdhocService<AdhocServiceTypeResponseModel>(bookingData, Convert.ToInt32(BookingId));
                if (result.Succeeded && result.Data != null)
                {
                    adhocServiceTypeResponse = result.Data;

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAdhocService), JsonHelper.ToJson(new { bookingData }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
    }
}
