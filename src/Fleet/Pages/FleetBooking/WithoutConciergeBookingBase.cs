using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.JsonPatch;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Text.RegularExpressions;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Code-behind base for the wizard page; the markup binds to its protected fields and calls its
    /// protected methods, so renaming a member here also means changing the markup.
    /// </summary>
    public class WithoutConciergeBookingBase : ComponentBase
    {
        #region Private Properties

        /// <summary>
        /// Used only by CreateOrder, to move to the order-booked page once the order has been
        /// created.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Supplies the manager record when an authorized user of type "MANAGER" is opened for
        /// editing in UpdateAuthorizedUser.
        /// </summary>
        [Inject]
        private IManagerService ManagerService { get; set; }

        /// <summary>
        /// Receives the chosen garage together with the booking id in setGarage.
        /// </summary>
        [Inject]
        public IGarageBookingService GarageBookingService { get; set; }

        /// <summary>
        /// Read once during Load to fetch the discount-enabled setting into DiscountEnabled.
        /// </summary>
        [Inject]
        private ISettingService SettingService { get; set; }

        /// <summary>
        /// Used by the catch blocks, which log the action name together with a JSON snapshot of the
        /// data involved.
        /// </summary>
        [Inject]
        private ILogger<WithoutConciergeBookingBase> Logger { get; set; }

        /// <summary>
        /// Holds the NotificationComponent through which validation, info and error messages reach
        /// the user; the calls use null-conditional access, so a missing component only suppresses
        /// the message.
        /// </summary>
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        /// <summary>
        /// Source of AspNetUserId, read under the "AspNetUserId" key when the component
        /// initializes.
        /// </summary>
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        /// <summary>
        /// Lists, reads, creates, updates and deletes the people authorized for a booking, and
        /// receives the employee or manager entry that SetService adds to a newly created booking.
        /// </summary>
        [Inject]
        private IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; }

        /// <summary>
        /// Reads, creates, updates and patches the booking; both the patch calls in SetRemark and
        /// SetERPOrder go through its GarageAppointmentDateTime method.
        /// </summary>
        [Inject]
        private IBookingService BookingService { get; set; }

        /// <summary>
        /// Called only by CreateOrder as the last step of ConfirmBooking.
        /// </summary>
        [Inject]
        public IOrderService OrderService { get; set; }

        /// <summary>
        /// Returns the garage list, from a demo list keyed by booking id or from a search by
        /// postcode, date and WerkStars ids, depending on VehicleDeatail.IsDemoCompany.
        /// </summary>
        [Inject]
        private IGarageService GarageService { get; set; }

        /// <summary>
        /// Supplies the employee record when an authorized user of type "EMPLOYEE" is opened for
        /// editing.
        /// </summary>
        [Inject]
        private IEmployeeService EmployeeService { get; set; }

        /// <summary>
        /// Returns the services the company offers for this vehicle, with prices, for the service
        /// step.
        /// </summary>
        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }

        /// <summary>
        /// Not injected: OnInitializedAsync builds it from the localizer before Load runs, and the
        /// catch blocks rely on it to build their error messages.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }

        /// <summary>
        /// Resolves the message keys ("selectService", "enterName", "selectText" and so on) shown
        /// in notifications and on garage buttons.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        #endregion Private Properties

        #region Protected Properties

        /// <summary>
        /// To pass loader in child component .
        /// </summary>
        protected bool Loader;

        /// <summary>
        /// To pass loader in child component .
        /// </summary>
        protected bool LoaderSecond = true;

        /// <summary>
        /// To pass loader in child component .
        /// </summary>
        protected bool LoaderForth;

        /// <summary>
        /// To pass loader in child component .
        /// </summary>
        protected bool LoaderFifth;

        /// <summary>
        /// display 2nd component.
        /// </summary>
        protected string displayTwo = "block";

        /// <summary>
        /// display 3rd component.
        /// </summary>
        protected string displayThree = "none";

        /// <summary>
        /// display 4th component.
        /// </summary>
        protected string displayFour = "none";

        /// <summary>
        /// display 5th component.
        /// </summary>
        protected string displayFive = "none";

        /// <summary>
        /// display 6th component.
        /// </summary>
        protected string displaySix = "none";

        /// <summary>
        /// change 2nd tab.
        /// </summary>
        protected string changeTwo = "none";

        /// <summary>
        /// change 3rd tab.
        /// </summary>
        protected string changeThree = "none";

        /// <summary>
        /// change 4th tab.
        /// </summary>
        protected string changeFour = "none";

        /// <summary>
        /// change 5th tab.
        /// </summary>
        protected string changeFive = "none";

        /// <summary>
        /// change 6th tab.
        /// </summary>
        protected string changeSix = "none";

        /// <summary>
        /// aspnet user id.
        /// </summary>
        protected string AspNetUserId = string.Empty;

        /// <summary>
        /// booking id.
        /// </summary>
        protected int BookingId;

        /// <summary>
        /// the discount status.
        /// </summary>
        protected string DiscountEnabled = string.Empty;

        /// <summary>
        /// Logged user appointment date.
        /// </summary>
        protected DateTime? AppointmentDate = null;

        /// <summary>
        /// No records.
        /// </summary>
        protected string noRecords = string.Empty;

        /// <summary>
        /// total garage count.
        /// </summary>
        protected int TotalGarage = 0;

        /// <summary>
        /// get booking by id response.
        /// </summary>
        protected BookingModel GetBookingByIdResponse = new BookingModel();

        /// <summary>
        /// booking details to display.
        /// </summary>
        protected BookingModel BookingDetailsToDisplay = new BookingModel();
        /// <summary>
        /// define vehicle models.
        /// </summary>
        protected CreateBookingModel createBookingModel = new CreateBookingModel();

        /// <summary>
        /// define selet service model.
        /// </summary>
        protected List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new List<GetCompanyServiceAndPriceModel>();

        /// <summary>
        /// define multiple garage lists.
        /// </summary>
        protected List<GarageListModel> garageListModels = new List<GarageListModel>();

        /// <summary>
        /// the selected garage list.
        /// </summary>
        protected GarageListModel garageListModel = new GarageListModel();

        /// <summary>
        /// define booking users list.
        /// </summary>
        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new List<BookingAuthorizedUserModel>();

        /// <summary>
        /// define booking user model.
        /// </summary>
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new BookingAuthorizedUserModel();

        /// <summary>
        /// define delete authorized user model.
        /// </summary>
        protected BookingAuthorizedUserModel deleteAuthorizedUserModel = new BookingAuthorizedUserModel();

        /// <summary>
        /// Show all authorized user.
        /// </summary>
        protected bool DisplayAllUser = true;

        /// <summary>
        /// decide user garage confirmation.
        /// </summary>
        private bool confirmGarage = false;

        /// <summary>
        /// to force button refresh after location response.
        /// </summary>
        protected bool garageIsAvailable = false;

        /// <summary>
        /// the country code.
        /// </summary>
        protected string contryCode = "49";
        #endregion Protected Properties

        #region Private Attribute

        /// <summary>
        /// the pagename..
        /// </summary>
        private string pageName = "Create booking";

        /// <summary>
        /// the WerkStarsIds.
        /// </summary>
        private string WerkStarsIds = string.Empty;

        /// <summary>
        /// define base model.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        #endregion Private Attribute
        /// <summary>
        /// Filled in OnInitializedAsync with every Saturday and Sunday from startDate up to
        /// endDate, for the date picker to block; the entries keep the current time of day rather
        /// than midnight, because startDate does.
        /// </summary>
        protected List<DateTime> DisabledDates = new List<DateTime>();
        /// <summary>
        /// Yesterday at the current time of day, so today is included in the weekend scan.
        /// </summary>
        private DateTime startDate = DateTime.Now.AddDays(-1);
        /// <summary>
        /// 31 December three years after the current year, at midnight; for a current year Y the
        /// scan stops before 31 December of Y+3 (at the current time of day), so that last day is
        /// excluded.
        /// </summary>
        private DateTime endDate = new DateTime(DateTime.Now.Year + 3, 12, 31);
        /// <summary>
        /// Same date as endDate, exposed to the markup as the latest date that can be picked.
        /// </summary>
        protected DateTime maxDate = new DateTime(DateTime.Now.Year + 3, 12, 31);

        /// <summary>
        /// Lazily yields start, start plus one day, and so on while the value is below end, so end
        /// itself is excluded and the sequence is empty when start is not before end; every value
        /// keeps the time of day of start.
        /// </summary>
        private IEnumerable<DateTime> GetDaysBetween(DateTime start, DateTime end)
        {
            for (DateTime i = start; i < end; i = i.AddDays(1))
            {
                yield return i;
            }
        }
        #region Methods

        /// <summary>
        /// used to initialize vehicle models details.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The filter keeps both Saturdays and Sundays, whatever the variable name says.
                var sundays = GetDaysBetween(startDate, endDate)
                  .Where(d => d.DayOfWeek == DayOfWeek.Sunday || d.DayOfWeek == DayOfWeek.Saturday);
                // Copying into a list runs the lazy sequence once, so the picker does not
                // enumerate three years of days again on every render.
                DisabledDates = new List<DateTime>(sundays);

                // Must come before Load, because the catch blocks in Load and the methods it calls
                // use DisplayHelper to build error messages.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // The user id stored here is written into createBookingModel when SetService
                // creates or updates the booking.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Gives ChangeSelection a list to add to even before BindServices runs, since
                // BindServices resets it again.
                createBookingModel.ServicePriceMatrixDetails = new List<ServicePriceMatrixDetails>();
                // Load swallows its own errors, so the catch below sees only failures from the
                // lines above.
                await Load();
            }
            catch (Exception ex)
            {
                // Logs the user id along with the exception so a failed start can be traced to a
                // session.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// used to load data.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task Load()
        {
            try
            {
                // The order matters: GetExistBookingDetails must set GetBookingByIdResponse before
                // BindServices reads it to pre-tick services. SetGernalSetting has no catch of its
                // own, so its exception lands in the catch below and skips the two later calls.
                await SetGernalSetting();
                await GetExistBookingDetails();
                await BindServices();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// used to load the general setting.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        private async Task SetGernalSetting()
        {
            // baseModel is shared by all calls; PageName and ActionName are overwritten here so
            // the server sees which step made the request.
            baseModel.PageName = pageName;
            baseModel.ActionName = "SetGernalSetting";
            var result = await SettingService.GetSettingValue<string>(baseModel, SettingConstant.DiscountEnabled);
            // When the call returns null, DiscountEnabled keeps its empty default; a non-null
            // result copies Data as it is, even if Data is null.
            if (result != null)
            {
                DiscountEnabled = result.Data;
            }
        }

        /// <summary>
        /// used to GetExistBookingDetails.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task GetExistBookingDetails()
        {
            try
            {
                // baseModel.Id takes the BookingId held before this call (0 on a first load); the
                // id read from the vehicle is passed separately as the second argument of
                // GetByBookingId.
                baseModel.Id = BookingId;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetExistBookingDetails);
                // Only a vehicle whose booking status code is "incart", compared
                // case-insensitively, has its booking reloaded; otherwise GetBookingByIdResponse
                // stays the empty BookingModel created with the field, and SetService will create
                // a new booking.
                if (VehicleDeatail != null && VehicleDeatail.BookingStatus != null && VehicleDeatail.BookingStatus.StatusCode != null && VehicleDeatail.BookingStatus.StatusCode.ToLower() == "incart")
                {
                    // Convert.ToInt32 throws on a value it cannot convert, which sends control to
                    // the catch below and leaves GetBookingByIdResponse unchanged.
                    BookingId = Convert.ToInt32(VehicleDeatail.BookingStatus.BookingId);
                    var bookingData = await BookingService.GetByBookingId<BookingModel>(baseModel, BookingId);
                    // Data may be null on a failed read; BindServices and SetService check
                    // GetBookingByIdResponse for null before using it.
                    GetBookingByIdResponse = bookingData.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetExistBookingDetails), JsonHelper.ToJson(new { VehicleDeatail }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// to do booking change vehicle.
        /// </summary>
        [Parameter]
        public EventCallback ChangeVehicle { get; set; }

        /// <summary>
        /// to do booking changeVehicle.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task changeVehicle()
        {
            // Hands control back to the parent, which decides how to let the user pick another
            // vehicle.
            await ChangeVehicle.InvokeAsync();
        }

        /// <summary>
        /// Set by the parent and read by most steps for mileage, vehicle id, postcode, demo flag
        /// and booking status; the methods that use it dereference it directly, so a null value
        /// ends in their catch blocks.
        /// </summary>
        [Parameter]
        public CompanyVehicleModelList VehicleDeatail { get; set; } = null;

        //for telerik alert message dialog
        public bool? IsReplacementMobilityServiceSelected { get; set; }

        /// <summary>
        /// used to BindServices.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task BindServices()
        {
            try
            {
                // LoaderSecond drives the spinner for the service step; the finally block turns it
                // off again, including after a failure.
                LoaderSecond = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(BindServices);
                // Starting from an empty cart makes a rebind drop earlier picks;
                // CheckServiceChecked below puts back only those stored in the reloaded booking.
                createBookingModel.ServicePriceMatrixDetails = new List<ServicePriceMatrixDetails>();
                // The mileage is converted to int before it is sent, so the service list and its
                // prices are requested for the vehicle's entered mileage.
                var getCompanyServices = await CompanySettingService.GetCompanyServiceAndPrice<GetCompanyServiceAndPriceModel>(baseModel, Convert.ToInt32(VehicleDeatail.EnteredMileage), VehicleDeatail.Id, "true");
                getCompanyServiceAndPriceModels = getCompanyServices.Data;
                // Only a reloaded booking that already has services triggers the pre-ticking; a
                // fresh booking leaves every service unticked.
                if (GetBookingByIdResponse != null && GetBookingByIdResponse.ServicePriceMatrixDetails != null && GetBookingByIdResponse.ServicePriceMatrixDetails.Count > 0)
                {
                    CheckServiceChecked();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindServices), JsonHelper.ToJson(new { VehicleDeatail }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderSecond = false;
            }
        }

        /// <summary>
        /// used to check if Service is checked
        /// </summary>
        private void CheckServiceChecked()
        {
            // The initial instance is never used; the loop assigns each lookup result to this
            // variable.
            GetCompanyServiceAndPriceModel serviceMatix = new GetCompanyServiceAndPriceModel();
            foreach (var service in GetBookingByIdResponse.ServicePriceMatrixDetails)
            {
                // For each service in the stored booking, looks up the company service with the
                // same ServiceId; booked services that are no longer offered for this vehicle give
                // null and are skipped.
                serviceMatix = getCompanyServiceAndPriceModels.Where(s => s.ServiceId == service.ServiceId)
                   .FirstOrDefault();
                if (serviceMatix != null)
                {
                    // Setting AddToCart before ChangeSelection makes ChangeSelection take its add
                    // path, so the cart ends up mirroring the stored booking.
                    serviceMatix.AddToCart = true;
                    ChangeSelection(serviceMatix);
                }
            }
        }

        /// <summary>
        /// Re-syncs the AddToCart flags of the company service list with the booking as last read
        /// from the server, ticking only services whose ServiceId appears in it. It expects
        /// GetBookingByIdResponse and its service list to be set, which setGarage ensures by
        /// calling SetService(false) first.
        /// </summary>
        private void RefreshCheckedServicesFromGarages()
        {
            foreach (var service in getCompanyServiceAndPriceModels)
            {
                var match = GetBookingByIdResponse.ServicePriceMatrixDetails
                    .Where(s => s.ServiceId == service.ServiceId)
                    .FirstOrDefault();

                // A service missing from the booking is unticked, so the list mirrors the booking
                // exactly rather than keeping earlier ticks.
                if (match != null)
                {
                    service.AddToCart = true;
                }
                else
                {
                    service.AddToCart = false;
                }
            }
        }

        /// <summary>
        /// used to add servicd points.
        /// </summary>
        /// <param name="model">the model containing the point detail.</param>
        protected void ChangeSelection(GetCompanyServiceAndPriceModel model)
        {
            try
            {
                // AddToCart carries the state the checkbox has just taken: true adds or updates
                // the cart entry, false removes it.
                if (model.AddToCart)
                {
                    // The cart is keyed by ServiceId, so a service never appears twice; a new
                    // entry copies the price-matrix id, name and price from the model.
                    if (!createBookingModel.ServicePriceMatrixDetails.Any(s => s.ServiceId == model.ServiceId))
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
                        // A service already in the cart takes the incoming price, name and matrix
                        // id. For example, service 5 in the cart at 100 that arrives again from a
                        // demo garage at 80 ends up as one entry at 80.
                        createBookingModel.ServicePriceMatrixDetails.FirstOrDefault(s => s.ServiceId == model.ServiceId).Price = model.Price;
                        createBookingModel.ServicePriceMatrixDetails.FirstOrDefault(s => s.ServiceId == model.ServiceId).ServiceName = model.ServiceName;
                        createBookingModel.ServicePriceMatrixDetails.FirstOrDefault(s => s.ServiceId == model.ServiceId).PriceMatrixId = model.Id;
                    }
                }
                else
                {
                    model.AddToCart = false;
                    // FindIndex returns -1 when the service is not in the cart, and RemoveAt(-1)
                    // then throws ArgumentOutOfRangeException, which the catch below logs and
                    // reports.
                    createBookingModel.ServicePriceMatrixDetails.RemoveAt(createBookingModel.ServicePriceMatrixDetails.FindIndex(s => s.ServiceId == model.ServiceId));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ChangeSelection), JsonHelper.ToJson(new { createBookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// used to SetService.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task SetService(bool serviceSelectionUpdated = true)
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(SetService);
                // An empty cart stops here with a validation message and no server call; a null
                // list makes the comparison false (null is not 0), so the method carries on.
                if (createBookingModel?.ServicePriceMatrixDetails?.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectService"]));

                    return;
                }

                LoaderSecond = true;
                // The booking records the vehicle id and the mileage entered on the vehicle at the
                // time of booking.
                createBookingModel.MileageSelectedForBooking = VehicleDeatail.EnteredMileage;
                createBookingModel.PageName = pageName;
                createBookingModel.CompanyVehicleId = VehicleDeatail.Id;
                // A booking whose status is still "incart" (case-insensitive) is updated in place;
                // in every other case, including the empty placeholder, a new booking is created
                // in the else branch.
                if (GetBookingByIdResponse != null && GetBookingByIdResponse.StatusCode != null && GetBookingByIdResponse.StatusCode.ToLower() == "incart")
                {
                    createBookingModel.AspnetUserId = AspNetUserId;
                    createBookingModel.ERPOrderId = GetBookingByIdResponse.ERPOrderId;
                    createBookingModel.Remarks = GetBookingByIdResponse.Remarks;
                    // nameof yields the plain text "Update", which is sent as the action name for
                    // the server's logging.
                    createBookingModel.ActionName = nameof(BookingConstantValue.Update);
                    createBookingModel.Id = GetBookingByIdResponse.Id;
                    BookingId = GetBookingByIdResponse.Id;
                    createBookingModel.WithOutConcierge = true;
                    // WhiteSpaceHelper.RtrimLtrim returns the model, so the result is assigned
                    // back before it is sent.
                    createBookingModel=WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                    var result = await BookingService.UpdateBookingModel<int>(createBookingModel, createBookingModel.Id);
                    if (result.Succeeded)
                    {
                        // Moves the wizard to step three (remarks) and shows the change link for
                        // step two.
                        displayTwo = "none";
                        displayThree = "block";
                        displayFour = "none";
                        displayFive = "none";
                        displaySix = "none";
                        changeTwo = "block";
                        changeThree = "none";
                        changeFour = "none";
                        changeFive = "none";
                        changeSix = "none";
                        // For a demo company, a changed service selection throws away the garage
                        // list and choice, because a demo garage's services go back into the cart
                        // when it is listed or picked; setGarage passes false so the garage just
                        // confirmed is kept.
                        if (serviceSelectionUpdated && VehicleDeatail.IsDemoCompany == true)
                        {
                            garageIsAvailable = false;
                            garageListModel = new GarageListModel();
                            garageListModels = new List<GarageListModel>();
                        }
                        baseModel.Id = BookingId;
                        // Reloading the booking brings in the prices and totals the server
                        // computed for the new cart; CreateOrder later reads its amounts from this
                        // copy.
                        var bookingData = await BookingService.GetByBookingId<BookingModel>(baseModel, BookingId);
                        GetBookingByIdResponse = bookingData.Data;
                        HandleCartDataDisplayPrices(serviceSelectionUpdated, bookingData);
                    }
                    else
                    {
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                        }
                    }
                }
                else
                {
                    SuccessData successData = new SuccessData();
                    createBookingModel.AspnetUserId = AspNetUserId;
                    createBookingModel.ActionName = nameof(BookingConstantValue.Create);
                    createBookingModel.WithOutConcierge = true;
                    createBookingModel=WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                    // On failure only the first server message is shown and the method returns, so
                    // BookingId, the loaded booking and the active step stay as they were.
                    IResult<SuccessData>  response = await BookingService.CreateBooking<SuccessData>(createBookingModel);
                    if (response.Succeeded)
                    {
                        successData = response.Data;
                        // From here on BookingId identifies the new booking for every later call,
                        // including the garage search and the order.
                        BookingId = Convert.ToInt32(successData.Id);
                    }
                    else
                    {
                        if (response != null && !response.Succeeded && response.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                        }
                        return;
                    }

                    baseModel.Id = BookingId;
                    // The freshly created booking is read back to fill in prices, the owner's
                    // contact details and the status used by the next SetService call.
                    var bookingData = await BookingService.GetByBookingId<BookingModel>(baseModel, BookingId);

                    GetBookingByIdResponse = bookingData.Data;
                    HandleCartDataDisplayPrices(serviceSelectionUpdated, bookingData);

                    // A new booking gets one authorized user, marked for both pickup and delivery:
                    // the employee when the booking has an employee user id, otherwise the manager
                    // when the car is manager-owned and a manager id is present.
                    if (!string.IsNullOrEmpty(GetBookingByIdResponse.AspnetUserId))
                    {
                        if (successData != null)
                        {
                            bookingAuthorizedUserModel.BookingId = Convert.ToInt32(successData.Id);
                            bookingAuthorizedUserModel.UserName = GetBookingByIdResponse.EmployeeName;
                            bookingAuthorizedUserModel.Mobile = GetBookingByIdResponse.EmployeePhone;
                            bookingAuthorizedUserModel.Email = GetBookingByIdResponse.EmployeeEmail;
                            bookingAuthorizedUserModel.UserType = "EMPLOYEE";
                            bookingAuthorizedUserModel.PickUp = true;
                            bookingAuthorizedUserModel.Delivery = true;
                            bookingAuthorizedUserModel=WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                            var response1 = await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                            // The returned id stays in the shared form model, so AddAuthorizedUser
                            // or UpdateAuthorizedUser must replace the model before the user form
                            // saves anything else.
                            bookingAuthorizedUserModel.Id = response1.Data;
                        }
                        else
                        {
                            if (response != null && !response.Succeeded && response.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(GetBookingByIdResponse.ManagerAspnetUserId) && GetBookingByIdResponse.IsManagerOwnedCar == true)
                    {
                        if (successData != null)
                        {
                            bookingAuthorizedUserModel.BookingId = Convert.ToInt32(successData.Id);
                            bookingAuthorizedUserModel.UserName = GetBookingByIdResponse.ManagerName;
                            bookingAuthorizedUserModel.Mobile = GetBookingByIdResponse.ManagerPhone;
                            bookingAuthorizedUserModel.Email = GetBookingByIdResponse.ManagerEmail;
                            bookingAuthorizedUserModel.UserType = "MANAGER";
                            bookingAuthorizedUserModel.PickUp = true;
                            bookingAuthorizedUserModel.Delivery = true;
                            bookingAuthorizedUserModel=WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                            var response1 = await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                            bookingAuthorizedUserModel.Id = response1.Data;
                        }
                        else
                        {
                            if (response != null && !response.Succeeded && response.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                            }
                        }
                    }

                    // Opens step three once the booking has been created, just as the update
                    // branch does.
                    if (successData != null)
                    {
                        displayTwo = "none";
                        displayThree = "block";
                        displayFour = "none";
                        displayFive = "none";
                        displaySix = "none";
                        changeTwo = "block";
                        changeThree = "none";
                        changeFour = "none";
                        changeFive = "none";
                        changeSix = "none";
                    }
                    else
                    {
                        if (response != null && !response.Succeeded && response.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                        }
                    }

                    successData = null;
                    response = null;
                }

                // Builds WerkStarsIds for the postcode garage search from the booking's own
                // (non-additional) services that carry a positive WerkStars id. Each id is put in
                // front of the current value, so booked ids 11 then 22 give "22,11," on an empty
                // start.
                foreach (var service in GetBookingByIdResponse?.ServicePriceMatrixDetails)
                {
                    if (service.WerkStarsServiceId != null && service.WerkStarsServiceId > 0 && (service.IsAdditionalService == null || service.IsAdditionalService == false))
                    {
                        WerkStarsIds = service.WerkStarsServiceId.ToString() + "," + WerkStarsIds;
                    }
                }

                // Strips the last character, which is the trailing comma when WerkStarsIds was
                // empty before the loop ("22,11," becomes "22,11"); changeServices is the place
                // that clears it.
                if (!string.IsNullOrEmpty(WerkStarsIds))
                {
                    WerkStarsIds = WerkStarsIds.Remove(WerkStarsIds.Length - 1, 1);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetService), JsonHelper.ToJson(new { VehicleDeatail, createBookingModel, GetBookingByIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderSecond = false;
            }
        }

        /// <summary>
        /// Chooses what the price summary shows. For a demo company whose services have just
        /// changed, it shows an empty model, since the garage picked later adds its own services.
        /// When called from setGarage with false, and for any other company, it shows the reloaded
        /// booking.
        /// </summary>
        private void HandleCartDataDisplayPrices(bool serviceSelectionUpdated, IResult<BookingModel> resultBooking)
        {
            if (VehicleDeatail.IsDemoCompany == true)
            {
                if (!serviceSelectionUpdated)
                {
                    BookingDetailsToDisplay = resultBooking.Data;
                }
                else
                {
                    BookingDetailsToDisplay = new BookingModel();
                }
            }
            else
            {
                BookingDetailsToDisplay = resultBooking.Data;
            }
        }

        /// <summary>
        /// used to changeServices.
        /// </summary>
        protected void changeServices()
        {
            // Clearing WerkStarsIds lets the next SetService rebuild it from scratch; the wizard
            // returns to step two with no change links.
            WerkStarsIds = string.Empty;
            displayTwo = "block";
            displayThree = "none";
            displayFour = "none";
            displayFive = "none";
            displaySix = "none";
            changeTwo = "none";
            changeThree = "none";
            changeFour = "none";
            changeFive = "none";
            changeSix = "none";
        }

        /// <summary>
        /// used to SetRemark.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task SetRemark()
        {
            // Declared outside the try so the catch can log the patch that was attempted.
            PatchBaseModel patchBaseModel = new PatchBaseModel();
            try
            {
                // The local booking copy takes the new remark before the server call, so after a
                // failed patch it already shows the unsaved remark.
                GetBookingByIdResponse.Remarks = createBookingModel.Remarks;
                createBookingModel = WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                // A JSON Patch document with a single replace operation on Remarks, serialized
                // with Newtonsoft and sent as a string body, so only that field changes on the
                // server.
                JsonPatchDocument<BookingModel> bookingModel = new JsonPatchDocument<BookingModel>();
                bookingModel.Replace(e => e.Remarks, createBookingModel.Remarks);
                string json = JsonConvert.SerializeObject(bookingModel);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = json;
                var result = await BookingService.GarageAppointmentDateTime<int>(patchBaseModel, BookingId);
                // A failed patch shows the generic error and keeps the user on step three.
                if (!result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                    return;
                }
                // Opens step four (authorized users) and shows the change links for steps two and
                // three before the user list loads.
                displayTwo = "none";
                displayThree = "none";
                displayFour = "block";
                displayFive = "none";
                displaySix = "none";
                changeTwo = "block";
                changeThree = "block";
                changeFour = "none";
                changeFive = "none";
                changeSix = "none";
                await BindAuthorizedUsers();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetRemark), JsonHelper.ToJson(new { patchBaseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// used to changeRemarks.
        /// </summary>
        protected void changeRemarks()
        {
            // Reopens step three with only step two's change link, the same layout SetService
            // leaves after saving.
            displayTwo = "none";
            displayThree = "block";
            displayFour = "none";
            displayFive = "none";
            displaySix = "none";
            changeTwo = "block";
            changeThree = "none";
            changeFour = "none";
            changeFive = "none";
            changeSix = "none";
        }

        /// <summary>
        /// Binding the list of authorized users.
        /// </summary>
        protected async Task BindAuthorizedUsers()
        {
            try
            {
                LoaderForth = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(BindAuthorizedUsers);
                // Reads the authorized users of the current BookingId; on a brand-new booking this
                // is the employee or manager entry that SetService added.
                var result = await BookingAuthorizedUserService.GetByBookingId<BookingAuthorizedUserModel>(baseModel, BookingId);
                bookingAuthorizedUserModels = result.Data;
                // Sorting on the booleans in descending order puts pickup users first and, among
                // them, delivery users first. For example A (delivery only), B (pickup only) and C
                // (both) sort as C, B, A. A null Data makes this line throw, which the catch below
                // reports.
                bookingAuthorizedUserModels = bookingAuthorizedUserModels.OrderByDescending(b => b.PickUp == true).ThenByDescending(b => b.Delivery == true).ToList();
                // An empty list switches the view to the add form; this method never sets
                // DisplayAllUser back to true, so callers do that after it returns.
                if (bookingAuthorizedUserModels.Count() == 0)
                {
                    DisplayAllUser = false;
                }
                // Refreshed here so the dialog flag matches the booking whenever the user step is
                // shown.
                CheckReplacementMobilityServiceSelected();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindAuthorizedUsers), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForth = false;
            }
        }

        /// <summary>
        /// Update authorized users.
        /// </summary>
        protected async Task UpdateAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                LoaderForth = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(UpdateAuthorizedUser);
                IResult<BookingAuthorizedUserModel> model;
                // The full record comes from a different service for each user type: employee and
                // manager data by the booking's employee or manager user id, any other type by the
                // authorized-user id.
                if (_bookingAuthorizedUserModel?.UserType == "EMPLOYEE")
                {
                    model = await EmployeeService.ById<BookingAuthorizedUserModel>(baseModel, GetBookingByIdResponse.AspnetUserId);
                }
                else if (_bookingAuthorizedUserModel?.UserType == "MANAGER")
                {
                    model = await ManagerService.GetById<BookingAuthorizedUserModel>(baseModel, GetBookingByIdResponse.ManagerAspnetUserId);
                }
                else
                {
                    model = await BookingAuthorizedUserService.GetById<BookingAuthorizedUserModel>(baseModel, _bookingAuthorizedUserModel.Id);
                }
                // The fetched record fills the form, but the row's type, name, authorized-user id
                // and pickup/delivery flags are copied over it, so saving updates the booking's
                // authorized-user entry rather than the employee or manager record. On failure the
                // form keeps its previous contents.
                if (model.Data != null && model.Succeeded)
                {
                    bookingAuthorizedUserModel = model.Data;
                    bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                    bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                    bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                    bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                    bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                }
                // Drops the first two characters of the trimmed number, which is the length of the
                // default contryCode "49" that SaveUpdateAuthorizedUser adds back: "491701234567"
                // becomes "1701234567". A number shorter than two characters throws and ends in
                // the catch.
                bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel?.Mobile?.Trim()?.Substring(2);
                // Switches from the list to the edit form.
                DisplayAllUser = false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateAuthorizedUser), JsonHelper.ToJson(new { bookingAuthorizedUserModel = _bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForth = false;
            }
        }

        /// <summary>
        /// to Add AuthorizedUser.
        /// </summary>
        protected void AddAuthorizedUser()
        {
            // A fresh model has Id 0, which is what sends SaveUpdateAuthorizedUser down its create
            // path.
            bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
            DisplayAllUser = false;
        }

        /// <summary>
        /// Add/Update Authorized users.
        /// </summary>
        protected async Task SaveUpdateAuthorizedUser()
        {
            try
            {
                LoaderForth = true;
                Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
                // The form model is tied to the current booking before either path saves it.
                bookingAuthorizedUserModel.BookingId = BookingId;
                // Id 0 means a new entry (from AddAuthorizedUser); any other id updates the
                // existing entry.
                if (bookingAuthorizedUserModel.Id == 0)
                {
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel?.UserName))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterName"]));

                        return;
                    }
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Mobile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterMobile"]));

                        return;
                    }
                    // The digit check uses the same "minPhoneLenght" message as the length check,
                    // so the user sees one message for both faults; a number with a space, such as
                    // "0170 12345", fails here.
                    if (!IsDigitsOnly(bookingAuthorizedUserModel.Mobile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));

                        return;
                    }
                    // The local number, typed without the country code, must have at least 9
                    // digits.
                    if (bookingAuthorizedUserModel.Mobile.Length < 9)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));

                        return;
                    }
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Email))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterEmail"]));

                        return;
                    }
                    if (!regex.IsMatch(bookingAuthorizedUserModel.Email.Trim()))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["validEmail"]));

                        return;
                    }
                    // An ID issue date later than its valid-until date blocks the save; the update
                    // path below does not repeat this check or the licence check.
                    if (bookingAuthorizedUserModel.DateOfIdissue > bookingAuthorizedUserModel.IDvalidUntilDate)
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["idDateValidation"]));

                        return;
                    }
                    if (bookingAuthorizedUserModel.DateOfLicenseIssue > bookingAuthorizedUserModel.LicenseControlDate)
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["licenseDateValidation"]));

                        return;
                    }
                    // Stores the full number with the country code in front: "1701234567" is sent
                    // as "491701234567".
                    bookingAuthorizedUserModel.Mobile = contryCode + bookingAuthorizedUserModel.Mobile.Trim();
                    // Entries created here are always of type "AUTHORIZEDUSER", whatever the form
                    // held.
                    bookingAuthorizedUserModel.UserType = "AUTHORIZEDUSER";
                    bookingAuthorizedUserModel=WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                    var result = await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                    // The returned id is stored before success is checked.
                    bookingAuthorizedUserModel.Id = result.Data;
                    if (result.Succeeded)
                    {
                        await BindAuthorizedUsers();
                        DisplayAllUser = true;
                    }
                    else
                    {
                        // On failure the prefix is stripped again so the form shows what the user
                        // typed and a retry does not add "49" twice.
                        bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel.Mobile?.Substring(contryCode.Length);
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                        }
                    }
                }
                else
                {
                    // Only authorized and guest entries are validated again; employee and manager
                    // entries go straight to the prefix and PUT below.
                    if ((bookingAuthorizedUserModel.UserType == "AUTHORIZEDUSER") || (bookingAuthorizedUserModel.UserType == "GUESTAUTHORIZEDUSER"))
                    {
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.UserName))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterName"]));

                            return;
                        }
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Mobile))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterMobile"]));

                            return;
                        }
                        if (!IsDigitsOnly(bookingAuthorizedUserModel.Mobile))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));

                            return;
                        }
                        if (bookingAuthorizedUserModel.Mobile.Length < 9)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));

                            return;
                        }
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Email))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterEmail"]));

                            return;
                        }
                        if (!regex.IsMatch(bookingAuthorizedUserModel.Email.Trim()))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["validEmail"]));

                            return;
                        }
                    }
                    // The number was shown without its prefix by UpdateAuthorizedUser, so the
                    // prefix is added back before the update; a null number throws here and ends
                    // in the catch.
                    bookingAuthorizedUserModel.Mobile = contryCode + bookingAuthorizedUserModel.Mobile.Trim();
                    bookingAuthorizedUserModel=WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                    var result = await BookingAuthorizedUserService.Put<int>(bookingAuthorizedUserModel);
                    if (result.Succeeded)
                    {
                        bookingAuthorizedUserModel.Id = result.Data;
                        // A successful update reloads the list and returns from the form to the
                        // list view.
                        await BindAuthorizedUsers();
                        DisplayAllUser = true;
                    }
                    else
                    {
                        // As on the create path, the prefix is removed so the form shows the
                        // number as typed.
                        bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel.Mobile?.Substring(contryCode.Length);
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveUpdateAuthorizedUser), JsonHelper.ToJson(new { bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForth = false;
            }
        }

        /// <summary>
        /// Compares against '0' to '9' directly, so only ASCII digits pass and other Unicode digits
        /// are rejected. An empty string returns true, which is why callers test for empty first.
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }

        //for telerik alert message dialog
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;

        /// <summary>
        /// The callback the confirmation dialog invokes with the user's answer;
        /// DeleteAuthorizedUser points it at CancelAuthorizeUser.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }

        /// <summary>
        /// Delete authorized users.
        /// </summary>
        protected void DeleteAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
         { try
            {
                // Nothing is deleted here: the row is remembered, the dialog is opened and its
                // answer is routed to CancelAuthorizeUser, which does the delete. StateHasChanged
                // forces a render so the dialog appears at once.
                deleteAuthorizedUserModel = _bookingAuthorizedUserModel;
                LoaderForth = true;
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
                LoaderForth = false;
            }
        }

        /// <summary>
        /// Receives the dialog's answer: true deletes the remembered row and reloads the list,
        /// false does nothing. The finally block hides the dialog in both cases.
        /// </summary>
        public async Task CancelAuthorizeUser(bool isConfirmed)
        {
            try
            {
                if (isConfirmed)
                {
                    LoaderForth = true;
                    deleteAuthorizedUserModel.PageName = pageName;
                    deleteAuthorizedUserModel.ActionName = "Delete";
                    // Deletes by the model the row passed to DeleteAuthorizedUser, tagged with
                    // this page's name and a "Delete" action name.
                    var result = await BookingAuthorizedUserService.Delete<int>(deleteAuthorizedUserModel);
                    if (result.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(LocalizerComman["deleteAuthorized"]));
                        await BindAuthorizedUsers();
                    }
                    else
                    {
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelAuthorizeUser), JsonHelper.ToJson(new { deleteAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                IsDeleteConfirmDialogVisible = false;
                LoaderForth = false;
            }
        }
        /// <summary>
        /// cancel authorized users.
        /// </summary>
        protected
 async Task CancelUpdate()
        {
            // Throws away unsaved form edits by reloading the list from the server, then shows the
            // list again.
            await BindAuthorizedUsers();
            DisplayAllUser = true;
        }

        /// <summary>
        /// move to set pickup/delivery page.
        /// </summary>
        protected void SetPickupDeliveryUser()
        {
            // At least one loaded user must be marked for pickup and one for delivery before the
            // garage step opens; the pickup check runs first, so when both are missing only the
            // pickup message shows.
            if (bookingAuthorizedUserModels.Where(b => b.PickUp == true).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));

                return;
            }
            else if (bookingAuthorizedUserModels.Where(b => b.Delivery == true).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));

                return;
            }
            //garage
            garageListModels = new List<GarageListModel>();
            // Leaving the user step resets the garage search (results, date, count, availability
            // and no-results text), so step five opens blank.
            AppointmentDate = null;
            TotalGarage = 0;
            garageIsAvailable = false;
            noRecords = string.Empty;
            displayTwo = "none";
            displayThree = "none";
            displayFour = "none";
            displayFive = "block";
            displaySix = "none";
            changeTwo = "block";
            changeThree = "block";
            changeFour = "block";
            changeFive = "none";
            changeSix = "none";
        }

        /// <summary>
        /// used to changeUser.
        /// </summary>
        protected void changeUser()
        {
            displayTwo = "none";
            displayThree = "none";
            displayFour = "block";
            displayFive = "none";
            displaySix = "none";
            changeTwo = "block";
            changeThree = "block";
            changeFour = "none";
            changeFive = "none";
            changeSix = "none";
        }

        /// <summary>
        /// used to GetAppointmentDate.
        /// </summary>
        /// <param name="appointmentDate">the appointmentDate.</param>
        protected void GetAppointmentDate(DateTime? appointmentDate)
        {
            // A new date makes earlier garage results and the chosen garage invalid, since the
            // postcode search is run for a given date; null is how changeGarage clears everything.
            AppointmentDate = appointmentDate;
            garageListModels = new List<GarageListModel>();
            garageListModel = new GarageListModel();
        }

        /// <summary>
        /// used to GetAllGarage.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task GetAllGarage()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetAllGarage);
                // No search runs without a date; the same check guards setGarage and
                // ConfirmBooking.
                if (AppointmentDate == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));

                    return;
                }
                LoaderFifth = true;
                // Any earlier garage choice is dropped before new results arrive.
                garageListModel = new GarageListModel();
                PaginatedResult<GarageListModel> result;

                // Demo companies get a garage list keyed by booking id, and every returned
                // garage's services are ticked and merged into the cart through BindDemoServices.
                if (VehicleDeatail.IsDemoCompany == true)
                {
                    result = await GarageService.GetDemoGarageList<GarageListModel>(baseModel, BookingId.ToString());
                    if (result.Succeeded && result.Data != null)
                    {
                        foreach (GarageListModel garage in result.Data)
                        {
                            BindDemoServices(garage);
                        }
                    }
                    
                }
                else
                {
                    // Other companies search by the vehicle's postcode, the date as yyyy-MM-dd,
                    // the WerkStarsIds built in SetService and the booking id.
                    result = await GarageService.GetByPostCode<GarageListModel>(baseModel, VehicleDeatail.Postcode,
                  AppointmentDate?.ToString("yyyy-MM-dd"), WerkStarsIds, Convert.ToString(BookingId));
                }

                garageListModels = result.Data;
                TotalGarage = result.TotalCount;
                // Any message in the result is taken as the no-records text, and garageIsAvailable
                // then keeps its previous value.
                if (result != null && result.Messages != null && result.Messages.Any())
                {
                    noRecords = result.Messages[0];
                }
                else
                {
                    if (garageListModels.Count() > 0)
                    {
                        garageIsAvailable = true;
                        // ToList copies the list but not the garage objects, so the button text
                        // set here lands on the items held in garageListModels.
                        garageListModels.ToList().ForEach(s =>
                        {
                            s.SelectionText = LocalizerComman["selectText"];
                        });
                    }
                    else
                    {
                        garageIsAvailable = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAllGarage), JsonHelper.ToJson(new { VehicleDeatail.Postcode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderFifth = false;
            }
        }

        /// <summary>
        /// used to selectedGarage.
        /// </summary>
        /// <param name="model">the model.</param>
        protected void selectedGarage(GarageListModel model)
        {
            // Resets every garage to the unselected button class and text, then marks the chosen
            // one, so only one garage looks selected.
            garageListModels.ToList().ForEach(s =>
           {
               s.SelectedGarage = "border-btn-default";
               s.SelectionText = LocalizerComman["selectText"];
           });
            model.SelectionText = LocalizerComman["selected"];
            model.SelectedGarage = "btn-default";
            garageListModel = model;
            // Runs whatever the company type; it ticks the chosen garage's services into the cart
            // and does nothing when that garage lists none.
            BindDemoServices(garageListModel);
        }

        /// <summary>
        /// used to setGarage.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task setGarage()
        {
            // Declared outside the try so the catch can log the request that failed.
            GarageRequestModel garageRequestModel = new GarageRequestModel();
            try
            {
                if (AppointmentDate == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));

                    return;
                }
                // The placeholder GarageListModel used after resets has no City, so a null City
                // counts as no garage chosen.
                if (garageListModel == null || (garageListModel != null && garageListModel.City == null))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectGarage"]));

                    return;
                }

                // A demo company must also have at least one ticked service at the chosen garage;
                // a garage whose service list is null ends in the catch instead.
                if (VehicleDeatail.IsDemoCompany == true)
                {
                    if (!garageListModel.GarageServices.Any(x => x.AddToCart))
                    { 
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectService"]));

                    return;
                    }

                }

                LoaderFifth = true;
                // The pickup date and postcode are stored on createBookingModel but not in the
                // garage request; ConfirmBooking sends them with its final update.
                createBookingModel.PickupDate = ConvertToDatetime.ConvertUtcToLocalDateOnly(AppointmentDate);
                createBookingModel.PostCode = VehicleDeatail.Postcode;
                garageRequestModel.AspnetUserId = garageListModel.GarageAspNetId;
                garageRequestModel.BookingId = BookingId;
                garageRequestModel.PageName = pageName;
                garageRequestModel.ActionName = "Post";
                // The garage is linked by its user id together with the booking id.
                var result = await GarageBookingService.PostBooking<int>(garageRequestModel);
                if (result.Succeeded)
                {
                    //to ensure last selected garage related services are added
                    if (VehicleDeatail.IsDemoCompany == true && garageListModel.GarageServices.Any(x => x.AddToCart))
                    {
                        await SetService(false);
                        RefreshCheckedServicesFromGarages();
                    }
                    // ConfirmBooking checks this flag, so a booking cannot be confirmed until this
                    // call has succeeded.
                    confirmGarage = true;
                    displayTwo = "none";
                    displayThree = "none";
                    displayFour = "none";
                    displayFive = "none";
                    displaySix = "block";
                    changeTwo = "block";
                    changeThree = "block";
                    changeFour = "block";
                    changeFive = "block";
                    changeSix = "none";
                }
                else
                {
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(setGarage), JsonHelper.ToJson(new { garageRequestModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderFifth = false;
            }
        }

        /// <summary>
        /// used to changeGarage.
        /// </summary>
        protected void changeGarage()
        {
            // GetAppointmentDate(null) clears the date, the results and the chosen garage; the
            // confirmation flag is also reset, so setGarage must succeed again before
            // ConfirmBooking will run.
            GetAppointmentDate(null);
            confirmGarage = false;
            TotalGarage = 0;
            garageIsAvailable = false;
            displayTwo = "none";
            displayThree = "none";
            displayFour = "none";
            displayFive = "block";
            displaySix = "none";
            changeTwo = "block";
            changeThree = "block";
            changeFour = "block";
            changeFive = "none";
            changeSix = "none";
        }

        /// <summary>
        /// used to SetERPOrder.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task SetERPOrder()
        {
            PatchBaseModel patchBaseModel = new PatchBaseModel();
            try
            {
                JsonPatchDocument<BookingModel> bookingModel = new JsonPatchDocument<BookingModel>();
                // The ERP order id is trimmed first, then sent as a single replace operation on
                // ERPOrderId, in the same way SetRemark sends the remark.
                createBookingModel = WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                bookingModel.Replace(e => e.ERPOrderId, createBookingModel.ERPOrderId);
                string json = JsonConvert.SerializeObject(bookingModel);
                patchBaseModel.ActionName = "Patch";
                patchBaseModel.PageName = pageName;
                patchBaseModel.PatchRequestBody = json;
                var result = await BookingService.GarageAppointmentDateTime<int>(patchBaseModel, BookingId);
                if (!result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                    return;
                }
                // Unlike SetRemark, the local booking copy is updated only after the patch
                // succeeds.
                GetBookingByIdResponse.ERPOrderId = createBookingModel.ERPOrderId;
                // Hides every step panel and shows all five change links, leaving a summary from
                // which any step can be reopened before confirming.
                displayTwo = "none";
                displayThree = "none";
                displayFour = "none";
                displayFive = "none";
                displaySix = "none";
                changeTwo = "block";
                changeThree = "block";
                changeFour = "block";
                changeFive = "block";
                changeSix = "block";
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetERPOrder), JsonHelper.ToJson(new { patchBaseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// used to changeERPOrder.
        /// </summary>
        protected void changeERPOrder()
        {
            // Reopens step six (ERP order) with the change links for steps two to five.
            displayTwo = "none";
            displayThree = "none";
            displayFour = "none";
            displayFive = "none";
            displaySix = "block";
            changeTwo = "block";
            changeThree = "block";
            changeFour = "block";
            changeFive = "block";
            changeSix = "none";
        }

        /// <summary>
        /// used to ConfirmBooking.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        protected async Task ConfirmBooking()
        {
            try
            {
                // The guards run in order (services in the cart, date, garage, garage confirmed)
                // and the first one that fails shows its message and stops; the empty-cart case
                // uses the "selectVehicle" message key.
                if (createBookingModel?.ServicePriceMatrixDetails.Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectVehicle"]));

                    return;
                }
                if (AppointmentDate == null)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectAppointmentDate"]));

                    return;
                }
                if (garageListModel == null || (garageListModel != null && garageListModel.City == null))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["garageNotSelected"]));

                    return;
                }
                if (!confirmGarage)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["confirmGarage"]));

                    return;
                }
                // Loader stays on across both the booking update and CreateOrder, because
                // CreateOrder is awaited inside this try.
                Loader = true;
                // The final update sends the whole form, with terms consent set, including the
                // pickup date and postcode stored by setGarage and the remark and ERP order id
                // typed earlier.
                createBookingModel.Id = BookingId;
                createBookingModel.IsTermsPoliciesConsentAccepted = true;
                createBookingModel.PageName = pageName;
                createBookingModel.ActionName = "Put";
                createBookingModel.WithOutConcierge = true;
                createBookingModel=WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                var result = await BookingService.UpdateBookingModel<int>(createBookingModel, createBookingModel.Id);
                if (result != null && result.Succeeded)
                {
                    // The order is created only after the booking update succeeds.
                    await CreateOrder();
                }
                else
                {
                    if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ConfirmBooking), JsonHelper.ToJson(new { BookingId, createBookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// to create order of the company.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        public async Task CreateOrder()
        {
            OrderModel orderModel = new OrderModel();
            try
            {
                // The amounts come from GetBookingByIdResponse as last reloaded by SetService, not
                // from a fresh read after the final update; a booking without calculation details
                // throws here and ends in the catch.
                orderModel.BookingId = BookingId;
                orderModel.PackageAmount = GetBookingByIdResponse.CompanyCalculationDetails.ServiceAmount;
                orderModel.TaxPercentage = GetBookingByIdResponse.CompanyCalculationDetails.TaxPercentage;
                orderModel.TotalAmount = GetBookingByIdResponse.CompanyCalculationDetails.TotalAmountIncludingTaxAndDiscount;
                orderModel.PageName = pageName;
                orderModel.ActionName = nameof(CreateOrder);
                // Orders from this flow are fixed to "Pay Later", with e-mail, SMS and newsletter
                // flags all set to true.
                orderModel.PaymentMethod = "Pay Later";
                orderModel.SendEmailNotification = true;
                orderModel.SendSmsNotification = true;
                orderModel.SendOffersAndNewsLetter = true;
                orderModel.MileageSelectedForBooking = VehicleDeatail.EnteredMileage;
                orderModel.WithOutConcierge = true;
                orderModel=WhiteSpaceHelper.RtrimLtrim(orderModel);
                var response = await OrderService.CreateOrder<CreateOrderResponseModel>(orderModel);
                if (response.Succeeded)
                {
                    // Navigates to the confirmation route for this booking within the app, without
                    // forcing a reload and without replacing the history entry.
                    NavigationManager?.NavigateTo("/order-booked-withoutconcierge/" + BookingId, false, false);
                }
                else
                {
                    if (response != null && !response.Succeeded && response.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CreateOrder), JsonHelper.ToJson(new { orderModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                orderModel = null;
            }
        }

        /// <summary>
        /// binding demo company services if enabled
        /// </summary>
        /// <param name="garage"></param>
        private void BindDemoServices(GarageListModel garage)
        {
            // Each service of the garage is ticked and passed to ChangeSelection, which adds it
            // or, when its ServiceId is already in the cart, overwrites that entry's price, name
            // and matrix id with the garage's values.
            if (garage != null && garage.GarageServices != null && garage.GarageServices.Count() > 0)
            {
                foreach (var service in garage.GarageServices)
                {
                    service.AddToCart = true;
                    ChangeSelection(service);
                }
            }
        }

        private void CheckReplacementMobilityServiceSelected()
        {
            // Null when the booking or its service list is missing; otherwise true only if some
            // entry's SubComponentName equals "ReplacementMobility" exactly, since the comparison
            // is case-sensitive.
            IsReplacementMobilityServiceSelected = GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");
        }
        #endregion Methods
    }
}
