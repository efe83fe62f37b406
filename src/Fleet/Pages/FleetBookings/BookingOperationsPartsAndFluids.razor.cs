/*
 * Blazor page base that shows the parts and fluids of one booking and decides whether price
 * columns appear. On initialization it first reads the client-manager flag from local storage and
 * the company id from session storage, then fetches that company's settings to set
 * gridColumnDisplay. Only after that does it load the booking's parts and fluids, keyed by the
 * BookingId route parameter.
 */
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Application.Models;
using Infrastructure.Wrapper;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Fleet.Resources.Common;


namespace Fleet.Pages.FleetBookings
{
    public class BookingServiceOperationsBase : ComponentBase
    {
        [Inject]
        public IVehicleServiceBooking vehicleServiceBooking { get; set; }
        [Inject]
        public IBookingService BookingService { get; set; }
        [Inject]
        private ILogger<BookingServiceOperationsBase> Logger { get; set; }
        [Parameter]
        public string BookingId { get; set; }       
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }
        [Inject] IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject]
        private ILocalStorageService LocalStorage { get; set; }
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        /// <summary>
        /// Starts as an empty response so the markup has an object to bind to before Load finishes,
        /// and it is reset to empty when the API returns no data.
        /// </summary>
        protected GetBookingOperationsPartsAndFluidsResponse BookingOperationsPartsAndFluidsResponse = new();
        private string PageName = "JobWork";

        protected CompanySettingResponseModel CompanySettingResponse = new CompanySettingResponseModel();
        [Inject]
        private ICompanySettingService CompanySettingService { get; set; }
        private int CompanyId;
        protected bool IsClientManager = false;
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Stays false unless the settings request succeeds with data, so a failed settings call
        /// hides prices for every user.
        /// </summary>
        protected bool gridColumnDisplay = false;
        protected override async Task OnInitializedAsync()
        {
            // Awaited before Load, so price visibility is already settled when the parts and
            // fluids arrive.
            await GetToDisplayPrice();
            await Load();
        }

        /// <summary>
        /// Load
        /// </summary>
        private async Task Load()
        {
            try
            {
                var model = new BaseModel();
                // A non-numeric BookingId throws here and falls into the catch below, while a null
                // one converts to 0.
                model.Id = Convert.ToInt32(BookingId);
                model.PageName = PageName;
                model.ActionName = "Load";
                var apiResult = await BookingService.GetOperationsPartsFluidsByBookingId<GetBookingOperationsPartsAndFluidsResponse>(model);
                BookingOperationsPartsAndFluidsResponse = apiResult.Data ?? new();
            }
            catch (Exception ex)
            {
                // Logs the raw BookingId and shows a generic message, leaving the response at its
                // previous value.
                Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { Output = BookingId }));
                ValueStateManagement.NotificationComponent?.
                Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// GetToDisplayPrice
        /// </summary>
        protected async Task GetToDisplayPrice()
        {
            var IsClientManagerbool = await LocalStorage.GetItemAsync<bool>("IsClientManager");
            IsClientManager = IsClientManagerbool;
            int CompanyIdGet = await SessionStorage.GetItemAsync<int>("CompanyId");
            CompanyId = CompanyIdGet;
            BaseModel SettingModel = new();
            SettingModel.PageName = PageName;
            SettingModel.ActionName = "Get";
            // Uses the CompanyId just read from session storage, so the settings match the
            // signed-in company.
            IResult<CompanySettingResponseModel> apiResultSetting = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(SettingModel, CompanyId);
            if (apiResultSetting.Succeeded && apiResultSetting.Data != null)
            {
                CompanySettingResponse = apiResultSetting.Data;
                // A non-manager always sees prices. A client manager sees them only if
                // IfShowPricesToClientManager is true, and a null value counts as false.
                if (!IsClientManager || (CompanySettingResponse != null && CompanySettingResponse.IfShowPricesToClientManager.GetValueOrDefault()))
                    gridColumnDisplay = true;
            }
        }
    }
}
