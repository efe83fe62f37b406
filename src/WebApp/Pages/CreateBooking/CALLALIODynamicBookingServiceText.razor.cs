/*
 * A Blazor component that collects diagnosis input for a booking: checkbox service types, free
 * text and uploaded pictures, then submits them and moves to the next page. On start it reads the
 * booking context from session storage. It then loads saved pictures and the checkbox options, the
 * booking details, and any saved free text. Pictures go to blob storage first and are then
 * registered through the media API, and the DiagnosisService tile list always ends in an empty
 * placeholder tile. The shared Loader flag is raised during start-up and submit.
 */
using AntDesign;
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Blazored.SessionStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fleet.Constants.CommonProperty;
using CommonProperty = Fleet.Constants.CommonProperty;

namespace Fleet.Pages.CreateBooking
{
    public class CALLALIODynamicBookingServiceTextBase : ComponentBase
    {
        #region Inject

        /// <summary>
        /// Injecting the Vehicle Service Booking Service class.
        /// </summary>
        [Inject]
        public Services.Interface.IVehicleServiceBooking vehicleServiceBooking { get; set; }

        /// <summary>
        /// Injecting the Network Service class.
        /// </summary>
        [Inject]
        public IServices ApiServices { get; set; }

        /// <summary>
        /// Injecting the Booking Service class.
        /// </summary>
        [Inject]
        public IBookingService BookingService { get; set; }

        /// <summary>
        /// Gets or sets the injected service for navigating between pages.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Gets or sets the meta data service to fetch meta data service by service id.
        /// </summary>
        [Inject]
        public IMetaDataService metaDataService { get; set; }

        /// <summary>
        /// Every use goes through ?. so a missing logger only skips logging.
        /// </summary>
        [Inject]
        private ILogger<CALLALIODynamicBookingServiceTextBase> Logger { get; set; }

        /// <summary>
        /// Gets or sets the global value state.
        /// </summary>
        [Inject] public GlobalValueState ValueStateManagement { get; set; }

        /// <summary>
        /// Resolves the message keys shown to the user, such as "enterImageFileType" and
        /// "selectServiceText".
        /// </summary>
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        /// <summary>
        /// Read once in OnInitializedAsync under the "DynamicBookingProperty" key.
        /// </summary>
        [Inject] ISessionStorageService SessionStorage { get; set; }

        [Inject] private Fleet.Helper.IDisplayHelper DisplayHelper { get; set; }
        #endregion

        #region Protected Variables
        /// <summary>
        /// Copied from bookingModel just before each upload and included in log payloads.
        /// </summary>
        protected string BookingNo;
        /// <summary>
        /// Replaced by the session value in OnInitializedAsync, so this instance is only a
        /// placeholder until then.
        /// </summary>
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();
        protected bool Loader;
        /// <summary>
        /// Nullable; the Convert.ToInt32 calls below turn null into 0, so a missing booking id
        /// still sends requests with id 0.
        /// </summary>
        protected int? BookingId;
        /// <summary>
        /// Checkbox options built from metadata; CheckType records whether each one is ticked.
        /// </summary>
        protected List<DiagnosticServiceTypeModel> diagnosticServiceTypeModel = new List<DiagnosticServiceTypeModel>();
        /// <summary>
        /// Picture tiles: saved pictures first, then one hidden placeholder, with another
        /// placeholder appended after each successful save.
        /// </summary>
        protected List<MetaDataModel> DiagnosisService = new List<MetaDataModel>();
        /// <summary>
        /// Holds the ticked service values in AdditionalServices and the free text in
        /// AdditionalText; posted by SubmitCart.
        /// </summary>
        protected DiagnosticServiceTypeRequestModel diagnosticServiceTypeRequest = new DiagnosticServiceTypeRequestModel();
        protected DiagnosticServiceTypeResponseModel diagnosticServiceTypeResponse = new DiagnosticServiceTypeResponseModel();
        protected BookingModel bookingModel = new BookingModel();
        /// <summary>
        /// Reused on every upload; its Files list is replaced each time, so only the current file
        /// is sent.
        /// </summary>
        protected FilesToUpload fileList = new FilesToUpload();
        /// <summary>
        /// Set by SelectedFilesChanged and read by UploadImage, so UploadImage depends on being
        /// called after it.
        /// </summary>
        IReadOnlyList<IBrowserFile> imageFiles;
        /// <summary>
        /// Holds the last path returned by the blob upload; it is cleared before each check.
        /// </summary>
        protected string uploadedFilePath = string.Empty;
        /// <summary>
        /// Only appears in log payloads.
        /// </summary>
        protected string AppName = string.Empty;
        protected List<BookingMedia> bookingMedia = new List<BookingMedia>();
        #endregion
        /// <summary>
        /// Sent as PageName on every request this component makes.
        /// </summary>
        private string PageName = "CALLALIODynamicBookingDiagnosticFreeText";
        #region Override Methods
        /// <summary>
        /// Represents a method that handles the initialization of component parameters.
        /// </summary>
        /// <returns></returns>
        protected async override Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                // Created first so the checkbox handler and the SubmitCart check always have a
                // list to use.
                diagnosticServiceTypeRequest.AdditionalServices = new List<string>();
                // If this returns null, the next line throws and the catch shows the generic
                // error.
                dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                BookingId = dynamicBookingPropertyModel.BookingId;
                // Order matters: this call uses BookingId from the line above. GetBookingDetails
                // sets isAdhocServiceSelected, which SubmitCart needs later.
                await GetMetadataDiagnosisService();
				await GetBookingDetails();
				// Only the saved free text depends on an existing booking id; the two calls above
				// run with id 0 when it is missing.
				if (dynamicBookingPropertyModel.BookingId.HasValue)
                    await GetDiagnosticType();
            }
            catch (Exception ex)
            {
                #region LogError
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
                #endregion
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Also clears the Loader that GetMetadataDiagnosisService sets but never resets.
                Loader = false;
            }
        }
        #endregion
        #region Protected Methods   

        /// <summary>
        /// Represents a method that GetMetadataDiagnosisService.
        /// </summary>
        /// <returns></returns>
        protected async Task GetMetadataDiagnosisService()
        {
            try
            {
                Loader = true;
                // Fetches only media of type "UserDiagnosisPictures", the same type UploadImage
                // stamps on new pictures.
                var serviceResponse = await BookingService.GetBookingMedia<BookingMedia>(new BaseModel { PageName = PageName, ActionName = "Get" }, Convert.ToInt32(BookingId), "UserDiagnosisPictures");
                if (serviceResponse.Data != null)
                {
                    bookingMedia = serviceResponse.Data;
                    foreach (var item in bookingMedia)
                    {
                        // Saved pictures become visible tiles that keep their Id, which
                        // RemoveImage needs. Their MetadataValue is left unset.
                        DiagnosisService.Add(new MetaDataModel { ImageVisible = "visible", ImageUrl = item.MediaUrl, Id = item.Id });
                    }
                }
                // The empty upload tile is appended whether or not the media call returned data.
                // For example, 2 saved pictures give 3 tiles.
                DiagnosisService.Add(new MetaDataModel { ImageVisible = "hidden", ImageUrl = string.Empty });
                var apiresult = await metaDataService.GetByMetadataName<MetaDataModel>(new MetaDataBaseModel { PageName = PageName, ActionName = "Get", MetaDataName = "DiagnosisService" });
                if (apiresult.Succeeded)
                {
                    foreach (var item in apiresult.Data)
                    {
                        // ServiceTypeValue is the value that OnCheckBoxValueChanged later adds to
                        // AdditionalServices.
                        diagnosticServiceTypeModel.Add(new DiagnosticServiceTypeModel { ServiceTypeValue = item.MetadataValue, ServiceTypeDisplayText = item.DisplayValue });
                    }
                }

            }
            catch (Exception ex)
            {
                #region LogError
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetMetadataDiagnosisService");
                #endregion
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Represents a method that handles the slected file changes.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        protected async Task SelectedFilesChanged(InputFileChangeEventArgs e, MetaDataModel item)
        {
            try
            {
                // Hides the tile overlay and shows a spinner; the finally block restores both for
                // every outcome.
                item.ImageLoader = true;
                item.LayerVisible = "none";
                // Takes at most 10 files; the framework throws if more are selected, and the catch
                // reports it.
                imageFiles = e.GetMultipleFiles(10);
                // Only the first file's content type is checked, but every selected file is passed
                // on to UploadImage's chunk helper.
                if (imageFiles[0].ContentType == "image/jpeg" || imageFiles[0].ContentType == "image/jpg" || imageFiles[0].ContentType == "image/png" || imageFiles[0].ContentType == "image/wdp")
                {
                    await UploadImage(item);
                    // UploadImage catches its own errors, so this line runs after any upload
                    // outcome.
                    item.ImageVisible = "visible";
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, this.LocalizerComman["enterImageFileType"]));
                }
            }
            catch (Exception ex)
            {
                #region LogError
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectedFilesChanged", JsonHelper.ToJson(new { BookingNo, item }));
                #endregion
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, MessageConstants.Comman.Exeception));
            }
            finally
            {
                item.ImageLoader = false;
                item.LayerVisible = "block";
            }
        }

        /// <summary>
        /// Represents a method that handles the image file upload.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private async Task UploadImage(MetaDataModel item)
        {
            try
            {
                // The helper builds the upload model from the selected files, using the 640 and
                // 480 arguments and the booking number.
                GetImageChunksHelper getImageChunksHelpers = new GetImageChunksHelper();
                var fileType = "image/*";
                AzureBlobStorageModel model = new AzureBlobStorageModel();
                // Refreshed here because bookingModel is only loaded during initialisation.
                BookingNo = bookingModel.BookingNo;
                model = await getImageChunksHelpers.GetChunksData(imageFiles, item, PageName, BookingId.GetValueOrDefault(), BookingNo, 640, 480);

                fileList.Files = new List<FileUploadDetails>();
                fileList.Files.Add(new FileUploadDetails { FolderName = model.FolderName, FileName = model.FileName, FileData = model.displayImage, FileId = model.FileId, FileMimeType = model.FileMimeType });
                fileList.ActionName = "UploadImage";
                fileList.PageName = PageName;
                var response = await ApiServices.Post<UploadFileToBlobResponse>(ApiConstants.AppConfiguration.FileUploadOnBlob, fileList);
                // Cleared so a path from an earlier upload can't count as success for this one.
                uploadedFilePath = string.Empty;

                if (response != null && response.Data != null & response.Succeeded)
                {
                    // When several paths come back, the loop keeps only the last one.
                    foreach (var data in response.Data.UploadedFiles)
                    {
                        uploadedFilePath = data;
                    }
                }
                // No path means the picture is neither previewed nor registered; the tile stays as
                // it was.
                if (string.IsNullOrEmpty(uploadedFilePath))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, MessageConstants.Comman.NetworkFailure));
                    return;
                }
                model.FilePath = uploadedFilePath;
                model.MediaUserType = "UserDiagnosisPictures";
                // Builds the preview as a data URL from the image bytes, so it must run before
                // displayImage is cleared two lines below.
                item.ImageUrl = "data:" + fileType + ";base64," + Convert.ToBase64String(model.displayImage);
                item.ImageCSSClass = "custom-file-input opacity-0";
                // The bytes are dropped before the model goes to the media API, so that request
                // carries the blob path rather than the image data.
                model.displayImage = null;
                await CallAPIToSaveImage(item, model);
                fileType = null;
                model = null;
            }
            catch (Exception ex)
            {
                #region LogError
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UploadImage", JsonHelper.ToJson(new { BookingNo, AppName, item }));
                #endregion
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, MessageConstants.Comman.NetworkFailure));
            }
        }

        /// <summary>
        /// Represents a method that handles the call API to save the images.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        private async Task CallAPIToSaveImage(MetaDataModel item, AzureBlobStorageModel model)
        {
            try
            {
                // A count of 1 means only the placeholder exists, so the first picture is named
                // DiagnosisPictures1.
                if (DiagnosisService.Count() == 1)
                {
                    item.MetadataValue = "DiagnosisPictures" + 1;
                    model.MediaTakenAtLocation = item.MetadataValue;
                }
                else
                {
                    // Reads the number from the tile just before the last one, which is the one
                    // being filled, and adds 1. For example, if that tile is DiagnosisPictures1,
                    // the new name is DiagnosisPictures2. Tiles loaded at start-up have no
                    // MetadataValue, so the null converts to 0 and the new name is
                    // DiagnosisPictures1.
                    var id = Convert.ToInt32(DiagnosisService[DiagnosisService.Count() - 2].MetadataValue?.Replace("DiagnosisPictures", string.Empty)) + 1;
                    item.MetadataValue = "DiagnosisPictures" + id;
                    model.MediaTakenAtLocation = item.MetadataValue;
                }
                var response = await ApiServices.Post<AzureBlobStorageModel>(ApiConstants.MediaAPI.GetByMediaName, model);
                if (response.Succeeded)
                {
                    // The media id returned here is what RemoveImage later sends for deletion.
                    item.Id = response.Data.Id;
                    // Appends a fresh placeholder, so one empty tile stays at the end for the next
                    // picture.
                    DiagnosisService.Add(new MetaDataModel { MetadataValue = "DiagnosisPictures" });
                }
                else if (response != null && !response.Succeeded && response.Messages.Count > 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(response.Succeeded, MessageConstants.Comman.Exeception));
                }
            }
            catch (Exception ex)
            {
                #region LogError
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CallAPIToSaveImage", JsonHelper.ToJson(new { BookingNo, AppName, item, model }));
                #endregion
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, MessageConstants.Comman.Exeception)); ;
            }
        }

        /// <summary>
        /// Represents a method that handles the image file remove.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected async Task RemoveImage(MetaDataModel item)
        {
			var request = new BaseModel();
			try
			{
				item.ImageLoader = true;
				item.LayerVisible = "none";
				// Uses the Id set when the picture was loaded or registered.
				request.Id = Convert.ToInt32(item.Id);
				request.PageName = PageName;
				request.ActionName = "DeleteImage";
				var response = await BookingService.DeleteBookingPics<int>(request, request.Id.ToString());
				if (response.Succeeded)
				{
					item.ImageCSSClass = "custom-file-input";
					item.ImageUrl = string.Empty;
					item.ImageVisible = "hidden";
					// Removes every tile with this Id from the list, as well as resetting the
					// tile's own display fields above.
					DiagnosisService.RemoveAll(c => c.Id == item.Id);
				}
                else if (response != null && !response.Succeeded && response.Messages.Count > 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, MessageConstants.Comman.Exeception));
                }
            }
			catch (Exception ex)
			{
				#region LogError
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveImage", JsonHelper.ToJson(new { BookingNo, request }));
				#endregion
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessage(false, MessageConstants.Comman.Exeception));
			}
			finally
			{
				item.ImageLoader = false;
				item.LayerVisible = "block";
			}
		}

		/// <summary>
		/// Represents a method that GetBookingDetails
		/// </summary>
		/// <returns></returns>
		protected async Task GetBookingDetails()
		{
			var request = new BaseModel();
			try
			{
				// A null booking id becomes 0 here.
				request.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
				request.PageName = PageName;
				request.ActionName = "Load";
				var response = await BookingService.GetByBookingId<BookingModel>(request, null);
				if (response.Succeeded && response.Data != null)
				{
					bookingModel = response.Data;
					// Counts as an ad hoc service when any price-matrix entry's SubComponentName,
					// lower-cased, equals "directservice". Entries with a null name never match.
					if (bookingModel != null && bookingModel.ServicePriceMatrixDetails != null && bookingModel.ServicePriceMatrixDetails.Where(s => s.SubComponentName?.ToLower() == "directservice").Count() > 0)
					{
						isAdhocServiceSelected = true;
					}
                    else
                    {
                        isAdhocServiceSelected = false;
                    }
                }
			}
			catch (Exception ex)
			{
				#region LogError
				Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetBookingDetails", JsonHelper.ToJson(new { request }));
				#endregion
				ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
			}
		}
        /// <summary>
        /// Stays false when the booking load fails. SubmitCart uses it to choose both the success
        /// message and the next page.
        /// </summary>
        public bool isAdhocServiceSelected { get; set; }
        /// <summary>
        /// Represents a method that GetDiagnosticType
        /// </summary>
        /// <returns></returns>
        protected async Task GetDiagnosticType()
        {
            var request = new BaseModel();
            try
            {
                request.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                request.PageName = PageName;
                request.ActionName = "GetDiagnosticType";
                var response = await BookingService.GetDiagnosisServiceList<DiagnosticServiceTypeResponseModel>(request, Convert.ToInt32(dynamicBookingPropertyModel.BookingId));
                if (response.Succeeded && response.Data != null)
                {
                    diagnosticServiceTypeResponse = response.Data;
                    // Only the saved free text is copied into the request; AdditionalServices
                    // keeps the empty list from initialisation.
                    diagnosticServiceTypeRequest.AdditionalText = diagnosticServiceTypeResponse.AdditionalText;
                }
            }
            catch (Exception ex)
            {

                #region LogError
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetDiagnosticType", JsonHelper.ToJson(new { request }));
                #endregion
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        protected void OnCheckBoxValueChanged(bool value, string DiagnosisServiceValue)
        {
            try
            {
                // The value must be one of the loaded ServiceTypeValue entries; otherwise modal is
                // null, the next line throws, and the catch rethrows to the caller.
                var modal = diagnosticServiceTypeModel.Where(x => x.ServiceTypeValue == DiagnosisServiceValue).FirstOrDefault();
                modal.CheckType = value;
                if (value)
                {
                    // Add doesn't check for duplicates; Remove takes out one occurrence, so the
                    // list stays consistent only while ticks and unticks alternate.
                    diagnosticServiceTypeRequest.AdditionalServices.Add(DiagnosisServiceValue);
                }
                else
                {
                    diagnosticServiceTypeRequest.AdditionalServices.Remove(DiagnosisServiceValue);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Represents a method that Save
        /// </summary>
        /// <returns></returns>
        protected async Task SubmitCart()
        {
            try
            {
                // && binds tighter than ||, so the submit is rejected when the request or list is
                // null, or when there are no ticked services and no text. For example, zero
                // services with some text passes.
                if (diagnosticServiceTypeRequest == null || diagnosticServiceTypeRequest.AdditionalServices == null || diagnosticServiceTypeRequest.AdditionalServices.Count() == 0 && string.IsNullOrEmpty(diagnosticServiceTypeRequest.AdditionalText))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(this.LocalizerComman["selectServiceText"]));
                    return;
                }
                // Raised only after validation passes; the finally block lowers it on every path.
                Loader = true;
                diagnosticServiceTypeRequest.BookingId = BookingId;
                diagnosticServiceTypeRequest.PageName = PageName;
                diagnosticServiceTypeRequest.ActionName = "Post";
                var response = await BookingService.UpdateDiagnosisService<bool>(diagnosticServiceTypeRequest);
                if (response != null && response.Succeeded)
                {
                    if(isAdhocServiceSelected)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(this.LocalizerComman["Your_Adhoc_service_request_has_been_submitted"]));
                    else
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(this.LocalizerComman["savedDiagnostic"]));

					// Routing: an ad hoc booking goes to the order-booked page. Otherwise, a
					// price-matrix entry whose lower-cased name equals the Concierge constant
					// sends the user to concierge garage selection, and all other bookings go to
					// standard garage selection.
					if (isAdhocServiceSelected)

					{
						NavigationManager?.NavigateTo("/service-order-booked");
					}
					else
					{
						if (bookingModel != null && bookingModel.ServicePriceMatrixDetails != null && bookingModel.ServicePriceMatrixDetails.Where(s => s.SubComponentName?.ToLower() == CommonProperty.ServiceSubcomponent.Concierge).Count() > 0)
						{
							NavigationManager?.NavigateTo("/garage-selection-concierge");
						}
						else
						{
							NavigationManager?.NavigateTo("/garage-selection");
						}
					}



				}
                else if (response != null && response.Messages != null && response.Messages.Any())
                {
                    // Only the first server message is shown.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                #region LogError
                // Logged under the action name "Save", not the method name.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { diagnosticServiceTypeRequest }));
                #endregion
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
