/*
 * Loads the data for a booking page that shows diagnosis service types, free text and diagnosis
 * pictures. On initialization it reads the DynamicBookingProperty model from session storage,
 * turns the DiagnosisService metadata into service type options, and, when that model carries a
 * booking id, fetches the booking's diagnostic types and its UserDiagnosisPictures media. The
 * metadata, diagnostic type and picture loaders each catch their own exceptions, logging them and
 * showing a generic notification, so a failed call leaves its fields at their initial values while
 * later steps still run.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Services.Implementation;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using Microsoft.VisualBasic;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace Fleet.Pages.CreateBooking
{
    /// <summary>
    /// Razor code-behind base; the markup binds to the protected fields below, which start as empty
    /// instances so rendering can read them before the loads finish.
    /// </summary>
    public class CALLALIODynamicBookingServiceTextViewBase : ComponentBase
    {
        #region PropertyInjector
        [Inject] public IVehicleServiceBooking vehicleServiceBooking { get; set; }
        [Inject] public IBookingService BookingService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] public IMetaDataService metaDataService { get; set; }
        [Inject] private ILogger<CALLALIODynamicBookingServiceTextViewBase> Logger { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] public IServices ApiServices { get; set; }
        #endregion

        #region Parameter
        [Parameter] public bool isAdhocServiceSelected { get; set; }
        #endregion

        #region ClassVariableDeclaration        
        /// <summary>
        /// Replaced by the session copy in OnInitializedAsync; its BookingId decides whether
        /// booking-specific data is fetched.
        /// </summary>
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();
        /// <summary>
        /// Options built from DiagnosisService metadata, one per metadata entry, pairing
        /// MetadataValue with DisplayValue.
        /// </summary>
        protected List<DiagnosticServiceTypeModel> diagnosticServiceTypeModel = new List<DiagnosticServiceTypeModel>();
        protected List<MetaDataModel> DiagnosisService = new List<MetaDataModel>();
        /// <summary>
        /// Receives AdditionalText from the server response so the free-text field starts with the
        /// saved value.
        /// </summary>
        protected DiagnosticServiceTypeRequestModel diagnosticServiceTypeRequest = new DiagnosticServiceTypeRequestModel();
        protected DiagnosticServiceTypeResponseModel diagnosticServiceTypeResponse = new DiagnosticServiceTypeResponseModel();
        protected BookingModel bookingModel = new BookingModel();
        protected List<BookingMedia> bookingMedia = new List<BookingMedia>();
        /// <summary>
        /// True while initialization or the picture load is running.
        /// </summary>
        protected bool Loader;
        protected int? BookingId;
        /// <summary>
        /// Sent as PageName in every BaseModel this class builds.
        /// </summary>
        string PageName = "CALLALIODynamicBookingDiagnosticFreeTextView";
        #endregion

        #region MethodImplementation
        /// <summary>
        /// Order matters: the session model must be read before any call that needs BookingId, and
        /// metadata is loaded first so options exist even for a new booking without an id.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;

                // Starts with an empty list so additional services can be added without a null
                // check.
                diagnosticServiceTypeRequest.AdditionalServices = new List<string>();
                //Get General Information Data
                dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                // If the session item is absent and null comes back, this line throws; the catch
                // below logs it, shows the notification and skips every remaining load.
                BookingId = dynamicBookingPropertyModel.BookingId;

                // Get Meta Data
                await GetMetadataDiagnosisService();
                await Load();
                // Without a booking id there is nothing saved to fetch, so the diagnostic type and
                // picture calls are skipped.
                if (dynamicBookingPropertyModel.BookingId != null)
                {
                    await GetDiagnosticType();
                    // Get Diagnosis Picture Attachments                
                    await GetDiagnosisPics();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure, so the loader never stays visible after
                // initialization.
                Loader = false;
            }
        }

        protected async Task GetMetadataDiagnosisService()
        {
            try
            {
                BaseModel baseModel = new BaseModel
                {
                    PageName = PageName,
                    ActionName = "Get"
                };
                // Requests the metadata list named DiagnosisService, tagged with this page and the
                // Get action.
                var results = await metaDataService.GetByMetadataName<MetaDataModel>(new MetaDataBaseModel() { MetaDataName = "DiagnosisService", PageName = baseModel.PageName, ActionName = baseModel.ActionName });


                // On an unsuccessful result nothing is added and the option list stays empty.
                if (results.Succeeded)
                {
                    DiagnosisService = results.Data;
                    // Entries are appended to the existing list, so each call adds another full
                    // set of options; a null Data makes the loop throw into the catch.
                    foreach (var serviceType in DiagnosisService)
                    {
                        diagnosticServiceTypeModel.Add(new DiagnosticServiceTypeModel
                        {
                            ServiceTypeValue = serviceType.MetadataValue,
                            ServiceTypeDisplayText = serviceType.DisplayValue
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetMetadataDiagnosisService");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        protected async Task Load()
        {
        }

        protected async Task GetDiagnosticType()
        {
            BaseModel baseModel = new BaseModel();
            try
            {
                // BookingId is non-null here because OnInitializedAsync only calls this method
                // after checking it; Convert.ToInt32 unwraps the nullable value.
                baseModel.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                baseModel.PageName = PageName;
                baseModel.ActionName = "GetDiagnosticType";
                var serviceResponse = await BookingService.GetDiagnosisServiceList<DiagnosticServiceTypeResponseModel>(baseModel, Convert.ToInt32(dynamicBookingPropertyModel.BookingId));
                // The response replaces the default model only when the call succeeded and
                // returned data; otherwise the empty defaults remain.
                if (serviceResponse.Succeeded && serviceResponse.Data is not null)
                {
                    diagnosticServiceTypeResponse = serviceResponse.Data;
                    diagnosticServiceTypeRequest.AdditionalText = diagnosticServiceTypeResponse.AdditionalText;
                }
            }
            catch (Exception ex)
            {
                // The BaseModel is serialized into the log so the failing booking id and action
                // can be seen.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetDiagnosticType", JsonHelper.ToJson(new { baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        private async Task GetDiagnosisPics()
        {
            try
            {
                Loader = true;
                BaseModel baseModel = new BaseModel
                {
                    PageName = PageName,
                    ActionName = "Get"
                };
                // Requests the booking's media filtered to the UserDiagnosisPictures category.
                var response = await BookingService.GetBookingMedia<BookingMedia>(baseModel, Convert.ToInt32(BookingId), "UserDiagnosisPictures");
                bookingMedia = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetDiagnosisPics", JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the loader as soon as the pictures arrive or fail, in addition to the
                // clear at the end of OnInitializedAsync.
                Loader = false;
            }
        }

        #endregion

    }
}
