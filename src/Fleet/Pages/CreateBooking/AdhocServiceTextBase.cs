/*
 * Runs a Blazor booking step where the user types free text for an ad hoc service. On
 * initialization it reads the booking properties kept in session storage under
 * "DynamicBookingProperty" and loads the booking. When a booking id is present, it also loads any
 * saved ad hoc text into the request model. SubmitCart checks the text, posts it with the booking
 * id captured at start-up, and moves to the booked page on success. Each load or submit step
 * raises Loader while it runs and clears it in finally, and on an exception it logs and then shows
 * a generic message through the shared notification component.
 */
#region using

using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using System.Linq;

#endregion

namespace Fleet.Pages.CreateBooking
{
    public class AdhocServiceTextBase : ComponentBase
    {
        #region Inject

        [Inject]
        public IVehicleServiceBooking vehicleServiceBooking { get; set; }

        [Inject]
        public IOrderService OrderService { get; set; }

        [Inject]
        public IBookingService BookingService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        public IMetaDataService metaDataService { get; set; }

        [Inject]
        private ILogger<AdhocServiceTextBase> Logger { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        #endregion

        #region Variable Declaration

        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();
        protected List<DiagnosticServiceTypeModel> diagnosticServiceTypeModel = new List<DiagnosticServiceTypeModel>();
        protected List<MetaDataModel> DiagnosisService = new List<MetaDataModel>();
        protected AdhocServiceTypeRequestModel adhocServiceTypeRequest = new AdhocServiceTypeRequestModel();
        protected AdhocServiceTypeResponseModel adhocServiceTypeResponse = new AdhocServiceTypeResponseModel();
        protected BookingModel bookingModel = new BookingModel();
        /// <summary>
        /// Busy flag for the page; each async step sets it true and resets it in its own finally
        /// block, so it is cleared even when a call throws.
        /// </summary>
        protected bool Loader = false;
        /// <summary>
        /// Copy of the session booking id taken during initialization; SubmitCart sends this value,
        /// not the one in dynamicBookingPropertyModel.
        /// </summary>
        protected int? BookingId = null;
        #endregion

        #region Page Name
        private string PageName = nameof(AdhocServiceTextBase);
        #endregion


        #region Method

        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                // If the stored value comes back as null, the next line throws a
                // NullReferenceException, which the catch block below logs and reports.
                dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                BookingId = dynamicBookingPropertyModel.BookingId;
                // Runs whether or not a booking id exists; only the ad hoc text lookup below
                // depends on it.
                await GetBookingDetails();
                if (dynamicBookingPropertyModel.BookingId != null)
                {
                    // Skipped when there is no booking id, so adhocServiceTypeRequest keeps its
                    // empty AdditionalText and SubmitCart will ask for text.
                    await GetAdhocService();
                }

            }
            catch (Exception ex)
            {
                Logger?
             .LogError(ex,
             LoggerErrorMessageConstant.ActionNameWithViewModel,
             nameof(OnInitializedAsync));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }


        }



        protected async Task GetBookingDetails()
        {
            BaseModel baseModel = new BaseModel();
            try
            {
                Loader = true;
                // Convert.ToInt32 turns a null boxed id into 0, so a missing booking id produces a
                // lookup for Id 0 instead of an exception.
                baseModel.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                baseModel.PageName = PageName;
                baseModel.ActionName = "Load";
                var vehicleBookingResponse = await BookingService.GetByBookingId<BookingModel>(baseModel);

                // On a failed or empty response bookingModel keeps its previous value, which
                // starts as a new empty BookingModel.
                if (vehicleBookingResponse.Succeeded && vehicleBookingResponse.Data != null)
                {
                    bookingModel = vehicleBookingResponse.Data;
                }
            }

            catch (Exception ex)
            {
                Logger?
                .LogError(ex,
                LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(GetBookingDetails),
                JsonHelper.ToJson(new
                {
                    baseModel = baseModel
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }


        protected async Task GetAdhocService()
        {
            BaseModel baseModel = new BaseModel();
            try
            {
                Loader = true;
                baseModel.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                baseModel.PageName = PageName;
                baseModel.ActionName = nameof(GetAdhocService);


                // The booking id goes to the service twice, once in baseModel.Id and once as a
                // separate argument, and both come from the same session value.
                var response = await BookingService.GetAdhocService<AdhocServiceTypeResponseModel>(baseModel, Convert.ToInt32(dynamicBookingPropertyModel.BookingId));

                if (response.Succeeded && response.Data != null)
                {
                    adhocServiceTypeResponse = response.Data;
                    // Only the saved text is copied into the request, so a later submit starts
                    // from what was stored before.
                    adhocServiceTypeRequest.AdditionalText = adhocServiceTypeResponse.AdditionalText;

                }
            }
            catch (Exception ex)
            {
                Logger?
                .LogError(ex,
                LoggerErrorMessageConstant.ActionNameWithViewModel,
                nameof(GetAdhocService),
                JsonHelper.ToJson(new
                {
                    baseModel = baseModel
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }


        protected async Task SubmitCart()
        {
            // Null or empty text is rejected with a localized message before Loader is raised or
            // any service call is made; whitespace-only text passes this check.
            if (adhocServiceTypeRequest == null || string.IsNullOrEmpty(adhocServiceTypeRequest.AdditionalText))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectServiceText"]));
                return;
            }

            try
            {
                Loader = true;
                adhocServiceTypeRequest.BookingId = BookingId;
                adhocServiceTypeRequest.PageName = PageName;
                adhocServiceTypeRequest.ActionName = "Post";
                // The response payload is typed as bool, but only Succeeded and Messages are read
                // below.
                var response = await BookingService.UpdateAdhocService<bool>(adhocServiceTypeRequest);

                if (response != null && response.Succeeded)
                {
                    // The page is left only on success; on any other result the user stays on this
                    // page with the entered text.
                    NavigationManager?.NavigateTo("/service-order-booked", false, false);
                }
                else if (response != null && response.Messages != null && response.Messages.Any())
                {
                    // Only the first server message is shown. A failed response with no messages,
                    // or a null response, shows nothing.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                }

            }
            catch (Exception ex)
            {
                // Logged under the action name "Save", with the whole request serialized to JSON
                // as context.
                Logger?
                .LogError(ex,
                LoggerErrorMessageConstant.ActionNameWithViewModel,
                "Save",
                JsonHelper.ToJson(new
                {
                    request = adhocServiceTypeRequest
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }

        #endregion


    }



}
