/*
 * Loads and holds a vehicle's booking history for a page whose VehicleId comes in as a component
 * parameter. On initialization it builds the display helper, fills the list of booking status
 * strings, then calls Load. Load tags a BaseModel with the page and action name, asks the booking
 * service for history by vehicle id, and stores the response data. Loader is true while this runs,
 * and the finally block clears it whether the call succeeded or threw. Failures are logged with
 * the vehicle id and current model serialized to JSON, then shown through the shared notification
 * component.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using System.Text.Json;

namespace Fleet.Pages.Account
{
    public class VehicleBookingHistoryBase : ComponentBase
    {
        [Inject]
        public NavigationManager NavigationManager { get; set; }
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject]
        public ILogger<VehicleBookingHistoryBase> Logger { get; set; }
        [Parameter]
        public string VehicleId { get; set; }
        protected DisplayHelper DisplayHelper { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        private string pageName = "VehicleBookingHistory";

        protected VehicleBookingHistoryModel vehicleBookingHistoryModel = new VehicleBookingHistoryModel();
        protected bool Loader = true;
        protected List<string> BookingStatus = new List<string>();
        private BaseModel baseModel = new BaseModel();
        protected override async Task OnInitializedAsync()
        {
            // This must run before Load, because Load's catch block uses DisplayHelper to build
            // the error message.
            DisplayHelper = new DisplayHelper(LocalizerComman);
            BookingStatus = new List<string>();
            BookingStatus.Add("bookingcancel");
            BookingStatus.Add("booking rejected");
            await Load();
        }

        public async Task Load()
        {
            try
            {
                Loader= true; 
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                var response = await BookingService.GetByVehicleId<VehicleBookingHistoryModel>(baseModel,VehicleId);
                // If the call throws, this assignment is skipped, and the earlier model (empty at
                // first) stays displayed.
                vehicleBookingHistoryModel = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { VehicleId = VehicleId, vehicleBookingHistoryModel = vehicleBookingHistoryModel }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
    }
}
