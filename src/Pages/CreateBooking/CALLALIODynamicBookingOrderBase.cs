/*
 * Loads a single booking for display, driven by values another page left in browser session
 * storage. On initialization it reads the stored booking selection and garage details. It then
 * decides from the company setting whether price columns may be shown, and finally fetches the
 * booking, its status entries and its pickup and drop-off authorized users. The results land in
 * protected fields that the page markup reads. Among them, processingPage flags loading and
 * gridColumnDisplay gates prices.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.CreateBooking
{
    public class CALLALIODynamicBookingOrderBase : ComponentBase 
    {
        protected int serviceTotalCount = 0;
        protected bool isDiagnosticService = false;
        protected bool isAdhocService = false;
        private int CompanyId;
        protected bool IsClientManager = false;
        /// <summary>
        /// Starts false and only GetToDisplayPrice can set it to true.
        /// </summary>
        protected bool gridColumnDisplay = false;
        #region "Inject"

        [Inject]
        public IVehicleServiceBooking vehicleServiceBooking { get; set; }

        [Inject]
        public IBookingService BookingService { get; set; }

        [Inject]
        private ILogger<CALLALIODynamicBookingOrderBase> Logger { get; set; }
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        private ILocalStorageService LocalStorage { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }

        /// <summary>
        /// Kept as a string and parsed back to an int in Load, where a non-numeric value throws
        /// inside the logged try block.
        /// </summary>
        string BookingId = string.Empty;
        public BookingModel BookingModel { get; set; } = new BookingModel();
        public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();

        protected GarageListModel garageListModel = new GarageListModel();
        #endregion 

        protected override async Task OnInitializedAsync()
        {
            // The booking id comes from the session-stored property model, not from a route
            // parameter.
            dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
            garageListModel = await SessionStorage.GetItemAsync<GarageListModel>("TempGarageDetails");
            BookingId = Convert.ToString(dynamicBookingPropertyModel.BookingId);
            // Price visibility is settled before Load starts fetching booking data.
            await GetToDisplayPrice();

            await Load();
        }

        /// <summary>
        /// True from construction, so the page shows its loading state until the finally block in
        /// Load clears it.
        /// </summary>
        protected bool processingPage = true;

        private string PageName = "CALLALIODynamicBookingOrder";

        protected BookingAuthorizedUserModel pickupAuthorizedUser = new BookingAuthorizedUserModel();
        protected BookingAuthorizedUserModel dropoffAuthorizedUser = new BookingAuthorizedUserModel();

        private async Task Load()
        {
            // The inner catch logs and notifies, while the outer finally runs regardless, clearing
            // the loading flag and blanking the stored BookingId even after a failure.
            try
            {
                try
                {
                    processingPage = true;

                    BaseModel _BaseModel = new BaseModel() { Id = Convert.ToInt32(BookingId), PageName = PageName, ActionName = "Load"};
                    var bookingServices = await BookingService.GetByBookingId<BookingModel>(_BaseModel);
                    if (bookingServices != null && bookingServices.Succeeded)
                    {
                        BookingModel = bookingServices.Data;
                        // Matching is case-insensitive through ToLower, and a null
                        // SubComponentName becomes empty so it never matches; for example
                        // "Diagnosis" sets isDiagnosticService to true.
                        isDiagnosticService = BookingModel.ServicePriceMatrixDetails.Any(x => (x.SubComponentName ?? string.Empty).ToLower() == "diagnosis");
                        isAdhocService = BookingModel.ServicePriceMatrixDetails.Any(x => (x.SubComponentName ?? string.Empty).ToLower() == "directservice");

                    }
                    // Reuses the same request model and runs even when the booking fetch failed,
                    // so statuses can load without a booking.
                    var bookingStatusCountsReult = await vehicleServiceBooking.GetBookingStatusById<BookingStatusModel>(_BaseModel, BookingId);
                    if (bookingStatusCountsReult != null && bookingStatusCountsReult.Succeeded)
                    {
                        bookingStatusModels = bookingStatusCountsReult.Data;
                    }

                    // If BookingModel or AuthorizedUser is null, the lifted comparison null > 0 is
                    // false and the block is skipped.
                    if (BookingModel?.AuthorizedUser?.Count() > 0)
                    {
                        // The first AUTHORIZEDUSER entry flagged for pickup is used, and a null
                        // flag counts as false. An empty model replaces a missing match, so the
                        // markup never gets null.
                        pickupAuthorizedUser = BookingModel.AuthorizedUser.Where(a => a.UserType == "AUTHORIZEDUSER" && a.PickUp.GetValueOrDefault()).FirstOrDefault() ?? new BookingAuthorizedUserModel();
                        dropoffAuthorizedUser = BookingModel.AuthorizedUser.Where(a => a.UserType == "AUTHORIZEDUSER" && a.Delivery.GetValueOrDefault()).FirstOrDefault() ?? new BookingAuthorizedUserModel();
                    }

                    _BaseModel = null;
                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { BookingId, BookingModel, bookingStatusModels }));
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
                }
            }
            finally
            {
                processingPage = false;

                // Overwrites the key with an empty string rather than removing it.
                await SessionStorage.SetItemAsync("BookingId", string.Empty);
            }
        }

        protected CompanySettingResponseModel CompanySettingResponse = new CompanySettingResponseModel();
        protected async Task GetToDisplayPrice()
        {
            BaseModel _BaseModel = new BaseModel();
            // A missing storage entry yields the type default, so IsClientManager becomes false
            // and CompanyId becomes 0.
            IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
            CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");

            _BaseModel.PageName = PageName;
            _BaseModel.ActionName = "Get";

            Infrastructure.Wrapper.IResult<CompanySettingResponseModel> result = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(_BaseModel, CompanyId);

            if (result.Succeeded)
            {
                if(result.Data != null)
                {
                    CompanySettingResponse = result.Data;

                    // Users who are not client managers always see prices, while client managers
                    // see them only when the setting is true, with null read as false. This branch
                    // is reached only when the call succeeded with data; otherwise
                    // gridColumnDisplay stays false.
                    if (IsClientManager == false || (CompanySettingResponse != null && CompanySettingResponse.IfShowPricesToClientManager.GetValueOrDefault() == true))
                    {
                        gridColumnDisplay = true;
                    }
                }
            }
        }
    }
}
