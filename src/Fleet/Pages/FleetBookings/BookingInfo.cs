/*
 * Backs a Blazor page that shows a booking's overview and lets the user edit its mileage, ERP
 * order number and remarks. Opening the editor copies the bound booking's values into the edit
 * fields and clears overviewEdit. Mileage input is checked as it changes. Saving sends the three
 * fields as a JSON Patch through the booking service and, on success, writes them back into the
 * bound booking. All messages go through the notification component held in the shared
 * GlobalValueState.
 */
using Application.Models;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;
using Telerik.Blazor.Components;
using Microsoft.Extensions.Primitives;
using Fleet.Helper;
using Microsoft.JSInterop;
using Microsoft.AspNetCore.Http;
using System.Net.Http.Headers;
using Fleet.Constants;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.JsonPatch;
using Newtonsoft.Json;

namespace Fleet.Pages.FleetBookings
{
    public class BookingInfoBase : ComponentBase
    {
        [Inject]
        public IBookingService BookingService { get; set; }
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }
        [Parameter]
        public int BookingId { get; set; }
        [Parameter]
        public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();
        [Inject]
        public ILogger<BookingInfoBase> Logger { get; set; }
        [Inject]
        private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> Localizer { get; set; }
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }
        private string pageName = "Booking Info";
        protected BookingDetailsByHistory BookingDetailsByHistory = new BookingDetailsByHistory();
        public List<BookingStatusModel> bookingStatusModels { get; set; } = new List<BookingStatusModel>();
        protected bool WCfirstCardLoading;
        protected bool WCLoader;
        /// <summary>
        /// True while the overview is read-only; false while the edit fields are open.
        /// </summary>
        protected bool overviewEdit = true;
        [Parameter]
        public int CompanyId { get; set; }
        protected string ERPOrderNumber;
        protected string CurrentMileage;
        protected string Remarks;
        protected List<string> BookingStatusTab = new List<string>();
        protected List<string> CancelBookingStatus = new List<string>();
        protected bool? IsReplacementMobilityServiceSelected { get; set; }
        protected string ModifiedDate = string.Empty;
        /// <summary>
        /// Only receives the parsed result from int.TryParse; the text in CurrentMileage is what
        /// gets saved.
        /// </summary>
        private int selectedMileage;
        protected override void OnInitialized()
        {
            BookingStatusTab.Add("incart");
            BookingStatusTab.Add("bookingcancel");
            BookingStatusTab.Add("booking completed");
            BookingStatusTab.Add("booking rejected");
            // Computed once at initialization in day-month-year order with dashes, so a later
            // change to the parameter does not refresh it.
            ModifiedDate = Convert.ToDateTime(GetBookingByIdResponse.ModifiedDate).ToString("dd-MM-yyyy");
        }

        private void CheckReplacementMobilityServiceSelected()
        {
            // Null when the booking or its ServicePriceMatrixDetails is null; otherwise true only
            // if some entry's SubComponentName is exactly "ReplacementMobility".
            IsReplacementMobilityServiceSelected = GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");
        }
        /// <summary>
        /// Copies the current values first so the edit fields start from what is displayed, then
        /// switches to edit mode.
        /// </summary>
        protected void onOverivewChange()
        {
            CurrentMileage = GetBookingByIdResponse.MileageSelectedForBooking.ToString();
            ERPOrderNumber = GetBookingByIdResponse.ERPOrderId;
            Remarks = GetBookingByIdResponse.Remarks;
            overviewEdit = false;
        }
        /// <summary>
        /// Examples: "120" is kept; "abc" has no digit and "12a" matches the digit pattern but
        /// fails int.TryParse, so both clear the field and warn. An empty value is stored without a
        /// warning, and saving then blocks on it.
        /// </summary>
        protected void RecordMileageChangeHandler(string value)
        {
            CurrentMileage = value;
            if (!string.IsNullOrEmpty(value))
            {
                Regex regex = new Regex(@"\d+");
                if (regex.Match(value).Success)
                {
                    if (int.TryParse(value, out selectedMileage))
                    {
                        CurrentMileage = value;
                    }
                    else
                    {
                        CurrentMileage = string.Empty;
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(Localizer["enterMileage"]));
                    }
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(Localizer["enterMileage"]));
                    CurrentMileage = string.Empty;
                }
            }
        }
        protected async Task onOverivewSave()
        {
            PatchBaseModel patchBasemodel = new();
            try
            {
                // Checked before the loading flag is set, so no spinner or request happens. The
                // finally block still runs on this return.
                if(string.IsNullOrEmpty(CurrentMileage))
                {
                    this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper?.DisplayMessageForValidation(this.Localizer["enterMileage"]));
                    return;
                }
                WCfirstCardLoading = true;
                var json = new JsonPatchDocument<BookingModel>();
                // CurrentMileage parses here because the change handler or onOverivewChange filled
                // it. A conversion failure would fall into the catch block.
                json.Replace(e => e.MileageSelectedForBooking, Convert.ToInt32(CurrentMileage));
                json.Replace(e => e.ERPOrderId, ERPOrderNumber);
                json.Replace(e => e.Remarks, Remarks);
                // Serialized with Newtonsoft so the request body is the list of replace operations
                // on the three properties.
                string jsonString = JsonConvert.SerializeObject(json);
                patchBasemodel.ActionName = "Patch";
                patchBasemodel.PageName = pageName;
                patchBasemodel.PatchRequestBody = jsonString;
                var value = await BookingService.GarageAppointmentDateTime<int>(patchBasemodel, BookingId);
                if (value.Succeeded)
                {
                    // The bound booking is updated only after the service reports success, so the
                    // display matches what was stored.
                    GetBookingByIdResponse.ERPOrderId = ERPOrderNumber;
                    GetBookingByIdResponse.Remarks = Remarks;
                    GetBookingByIdResponse.MileageSelectedForBooking = Convert.ToInt32(CurrentMileage);
                    overviewEdit = true;
                    this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper?.DisplayMessageForInfo(this.Localizer["changesUpdated"]));
                }
                else if (value != null && !value.Succeeded && value.Messages.Count > 0)
                {
                    // Only the first message is shown, even if the service returns several.
                    this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper?.DisplayMessageForValidation(value.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                // The patch model is logged as far as it was filled when the exception occurred.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(onOverivewSave), JsonHelper.ToJson(new { BookingId = this.BookingId, PatchbaseModel = patchBasemodel}));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the loading indicator on every exit path, including errors.
                WCfirstCardLoading = false;
            }
        }

        /// <summary>
        /// Leaves edit mode without copying anything back. Unsaved field values are overwritten the
        /// next time the editor opens.
        /// </summary>
        protected void onOverivewClose()
        {
            overviewEdit = true;
        }
    }
}
