/*
 * Loads accident-scene and damage details for the booking passed in as a parameter and copies any
 * returned registration-document and licence-plate media into two image slots on the view model.
 * The page can upload or remove an image in either slot, and it can save the mileage back to the
 * booking. All methods share one view model: its Loader flag, its BaseRequest, its response object
 * and the two BlobFilePropertiesModel slots. OnInitializedAsync must create BaseRequest before the
 * first load, because the load method only sets fields on it. Save ends by calling
 * OnChangeServicesClose, which leaves edit mode and reloads the details from the server.
 */
using Application.Models;
using Application.Models.ResponseModel;
using Fleet.Constants;
using Fleet.Environments;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    /// <summary>
    /// Code-behind for the accidental-damage vehicle details component; every handler below reads
    /// and writes the single ViewModel instance.
    /// </summary>
    public class AccidantalVehicleDetailsBase : ComponentBase
    {
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<AccidantalVehicleDetailsBase> Logger { get; set; }
        [Inject] public IStringLocalizer<ResourceCommon> Localizer { get; set; }
        [Inject]
        private IBookingService BookingService { get; set; }
        [Inject]
        public IAccidentDamageService AccidentDamageService { get; set; }
        [Inject]
        public ICommonService CommonService { get; set; }
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; }
        [Inject]
        private IImageHelper ImageHelper { get; set; }
        /// <summary>
        /// Holds all page state: the loader flag, the request reused for every load, the loaded
        /// damage details, the edit-mode flags and the two image slots.
        /// </summary>
        public AccidantalVehicleDetailsView ViewModel { get; set; } = new AccidantalVehicleDetailsView();
        /// <summary>
        /// Supplies the booking Id used in every request. It defaults to an empty model so reading
        /// Id does not throw before the parent binds it, and Save writes the saved mileage back
        /// into this same object.
        /// </summary>
        [Parameter]
        public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ViewModel.Loader = true;
                // GetAccidentSceneAndDamageDetail assigns PageName, ActionName and Id onto
                // ViewModel.BaseRequest without creating it, so the object is built here before
                // the first load.
                ViewModel.BaseRequest = new BaseModel
                {
                    PageName = ViewModel.PageName,
                    Id = GetBookingByIdResponse.Id
                };
                // A failure inside the load is caught and shown by that method itself, so this
                // catch only sees errors thrown while building the request.
                await GetAccidentSceneAndDamageDetail();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // The load method also clears Loader in its own finally, so the flag is false on
                // every exit path.
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Leaves edit mode and reloads from the server. The reload replaces
        /// AccidentDamageDetailsResponse whenever data comes back, which drops any unsaved edits
        /// such as a typed mileage. Loader is not raised here because the load method raises it
        /// itself.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            try
            {
                ViewModel.IsChangeServices = false;
                ViewModel.IsChangeEnabled = false;
                await GetAccidentSceneAndDamageDetail();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,nameof(OnChangeServicesClose), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Enters edit mode by setting both flags, then reloads so editing starts from the server's
        /// current values.
        /// </summary>
        public async Task OnChangeServices()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;
                await GetAccidentSceneAndDamageDetail();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Fills BaseRequest from the booking, calls the damage service and, when Data is present,
        /// replaces the stored response. It then copies media into the slots by key. When Data is
        /// null but messages exist, only the first message is shown; a null result or an empty
        /// message list changes nothing.
        /// </summary>
        public async Task GetAccidentSceneAndDamageDetail()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.BaseRequest.PageName = ViewModel.PageName;
                ViewModel.BaseRequest.ActionName = nameof(GetAccidentSceneAndDamageDetail);
                ViewModel.BaseRequest.Id = GetBookingByIdResponse.Id;
                var result = await AccidentDamageService.GetAccidentSceneAndDamageDetail<AccidentDamageDetailsResponseModel>(ViewModel.BaseRequest);

                if (result is not null && result.Data != null)
                {
                    ViewModel.AccidentDamageDetailsResponse = result.Data;
                    // For each matching key, every media item overwrites the same four slot
                    // fields, so the last item wins. For example, registration media with Ids 5
                    // then 9 leave the slot with Id 9. Keys other than the two checked are
                    // ignored, and a slot whose key is absent keeps its previous values.
                    foreach (var item in ViewModel.AccidentDamageDetailsResponse.BookingMedias)
                    {
                        if (item.Key == nameof(MediaKeyName.AccidentalDamageRegistrationDocument))
                        {
                            foreach (var registrationMedia in item.Value)
                            {
                                ViewModel.BlobFileRegistrationProperties.Id = registrationMedia.Id;
                                ViewModel.BlobFileRegistrationProperties.MediaTakenAtLocation = registrationMedia.MediaTakenAtLocation;
                                ViewModel.BlobFileRegistrationProperties.MediaCategoryKeyName = registrationMedia.MediaCategoryKeyName;
                                ViewModel.BlobFileRegistrationProperties.ImageUrl = registrationMedia.MediaUrl;
                            }
                        }
                        if (item.Key == nameof(MediaKeyName.AccidentalDamageLicencePlateNumber))
                        {
                            foreach (var carPlateMedia in item.Value)
                            {
                                ViewModel.BlobFileCarPlateProperties.Id = carPlateMedia.Id;
                                ViewModel.BlobFileCarPlateProperties.MediaTakenAtLocation = carPlateMedia.MediaTakenAtLocation;
                                ViewModel.BlobFileCarPlateProperties.MediaCategoryKeyName = carPlateMedia.MediaCategoryKeyName;
                                ViewModel.BlobFileCarPlateProperties.ImageUrl = carPlateMedia.MediaUrl;
                            }
                        }
                    }
                }
                else if (result is not null && result.Messages != null && result.Messages.Any())
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
            }
            catch (Exception ex)
            {
                  // The logged payload is the response as it stood when the exception occurred,
                  // which may still be the previous load's data.
                  Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAccidentSceneAndDamageDetail), JsonHelper.ToJson(new { ViewModel.AccidentDamageDetailsResponse }));
                  ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// One fileId is generated for the whole selection, so if several files are accepted, each
        /// one is uploaded under the same id and the slot ends up holding the last one.
        /// </summary>
        public async Task OnRegistrationSelectHandler(FileSelectEventArgs args)
        {
            ViewModel.BlobFileRegistrationProperties.ImageLoader = true;
            var fileId = Guid.NewGuid().ToString();
            // The data URL uses this generic MIME type for both .jpg and .png files.
            var format = "image/*";

            foreach (var file in args.Files)
            {
                // The extension is compared case-insensitively, so ".JPG" passes, but ".jpeg" and
                // every other extension are skipped without any message.
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    // Convert the file content to a byte array
                    var fileBytes = new byte[file.Stream.Length];

                    // Read the stream into the byte array
                    await file.Stream.ReadExactlyAsync(fileBytes);
                    ViewModel.BlobFileRegistrationProperties.FileName = file.Name;
                    ViewModel.BlobFileRegistrationProperties.FileId = fileId;
                    ViewModel.BlobFileRegistrationProperties.FileData = fileBytes;
                    ViewModel.BlobFileRegistrationProperties.FileExtension = file.Extension;
                    ViewModel.BlobFileRegistrationProperties.MediaTakenAtLocation = nameof(MediaKeyName.AccidentalDamageRegistrationDocument);
                    ViewModel.BlobFileRegistrationProperties.MediaCategoryKeyName = nameof(MediaKeyName.AccidentalDamageRegistrationDocument);
                    ViewModel.BlobFileRegistrationProperties.IfAddNewToExistingKey = false;
                    // The preview is set before the upload, and UploadImageBlob clears it again if
                    // the server reports failure.
                    ViewModel.BlobFileRegistrationProperties.ImageUrl = $"data:{format};base64,{Convert.ToBase64String(fileBytes)}";
                    await UploadImageBlob(ViewModel.BlobFileRegistrationProperties);
                }
            }
            ViewModel.BlobFileRegistrationProperties.ImageLoader = false;
        }
        /// <summary>
        /// Only resets the slot locally; no server delete is made, unlike RemoveRegistrationPhoto.
        /// </summary>
        public void HandleRegistrationRemoveFiles(FileSelectEventArgs args)
        {
            // Clear the ImageUrl once the file is removed
            ViewModel.BlobFileRegistrationProperties = new BlobFilePropertiesModel();
        }
        /// <summary>
        /// A server delete is sent only when the slot has an Id above zero, such as media loaded
        /// from the server. The slot is then reset whatever the delete returns, because its bool
        /// result is not inspected.
        /// </summary>
        public async Task RemoveRegistrationPhoto(BlobFilePropertiesModel item)
        {
            BaseModel baseRequest = new BaseModel();
            try
            {
                if (item.Id > 0)
                {
                    // Convert.ToInt32 throws OverflowException for a value outside int range. That
                    // exception lands in the catch below, before the slot is reset.
                    baseRequest.Id = Convert.ToInt32(item.Id);
                    baseRequest.PageName = ViewModel.PageName;
                    baseRequest.ActionName = nameof(CRUDOperations.Delete);
                    await CommonService.RemoveBookingMedia<bool>(baseRequest);
                }
                ViewModel.BlobFileRegistrationProperties = new BlobFilePropertiesModel();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveRegistrationPhoto), JsonHelper.ToJson(new { baseRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Same flow as OnRegistrationSelectHandler, but it fills the licence-plate slot and tags
        /// the media with the licence-plate key.
        /// </summary>
        public async Task OnCarPlateSelectHandler(FileSelectEventArgs args)
        {
            ViewModel.BlobFileCarPlateProperties.ImageLoader = true;
            var fileId = Guid.NewGuid().ToString();
            var format = "image/*";

            foreach (var file in args.Files)
            {
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    // Convert the file content to a byte array
                    var fileBytes = new byte[file.Stream.Length];

                    // Read the stream into the byte array
                    await file.Stream.ReadExactlyAsync(fileBytes);
                    ViewModel.BlobFileCarPlateProperties.FileName = file.Name;
                    ViewModel.BlobFileCarPlateProperties.FileId = fileId;
                    ViewModel.BlobFileCarPlateProperties.FileData = fileBytes;
                    ViewModel.BlobFileCarPlateProperties.FileExtension = file.Extension;
                    ViewModel.BlobFileCarPlateProperties.MediaTakenAtLocation = nameof(MediaKeyName.AccidentalDamageLicencePlateNumber);
                    ViewModel.BlobFileCarPlateProperties.MediaCategoryKeyName = nameof(MediaKeyName.AccidentalDamageLicencePlateNumber);
                    ViewModel.BlobFileCarPlateProperties.IfAddNewToExistingKey = false;
                    ViewModel.BlobFileCarPlateProperties.ImageUrl = $"data:{format};base64,{Convert.ToBase64String(fileBytes)}";

                    await UploadImageBlob(ViewModel.BlobFileCarPlateProperties);
                }
            }
            ViewModel.BlobFileCarPlateProperties.ImageLoader = false;
        }
        /// <summary>
        /// Local reset only, with no server call.
        /// </summary>
        public void HandleCarPlateRemoveFiles(FileSelectEventArgs args)
        {
            // Clear the ImageUrl once the file is removed
            ViewModel.BlobFileCarPlateProperties = new BlobFilePropertiesModel();
        }
        /// <summary>
        /// Mirrors RemoveRegistrationPhoto for the licence-plate slot. The literal "Delete" gives
        /// the same action name as nameof(CRUDOperations.Delete) used there.
        /// </summary>
        public async Task RemoveCarPlatePhoto(BlobFilePropertiesModel item)
        {
            var baseRequest = new BaseModel();
            try
            {
                if (item.Id > 0)
                {
                    baseRequest.Id = Convert.ToInt32(item.Id);
                    baseRequest.PageName = ViewModel.PageName;
                    baseRequest.ActionName = "Delete";
                    await CommonService.RemoveBookingMedia<bool>(baseRequest);
                }
                ViewModel.BlobFileCarPlateProperties = new BlobFilePropertiesModel();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveCarPlatePhoto), JsonHelper.ToJson(new { baseRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Works in two steps: first it stores the bytes in blob storage through ImageHelper and
        /// gets back a path, then it posts a metadata record linking that path, file id and media
        /// keys to the booking.
        /// </summary>
        public async Task UploadImageBlob(BlobFilePropertiesModel blobFilePropertiesModel)
        {
            try
            {

                string blobPath = await ImageHelper.UploadFileToBlobAsync(blobFilePropertiesModel.FolderNameAsBookingNo, blobFilePropertiesModel.FileId, blobFilePropertiesModel.FileName, blobFilePropertiesModel.FileData, blobFilePropertiesModel.FileExtension, ProductEnvironment);
                var fileProps = new AzureBlobStorageModel
                {
                    BookingId = GetBookingByIdResponse.Id,
                    FileName = blobFilePropertiesModel.FileName,
                    MediaTakenAtLocation = blobFilePropertiesModel.MediaTakenAtLocation,
                    FileId = blobFilePropertiesModel.FileId,
                    FilePath = blobPath,
                    MediaCategoryKeyName = blobFilePropertiesModel.MediaCategoryKeyName,
                    IfAddNewToExistingKey = blobFilePropertiesModel.IfAddNewToExistingKey,
                    MediaUserType =string.Empty,
                };

                // A null response is treated as neither success nor failure, so the preview stays
                // and nothing is shown.
                var response = await CommonService.PostToUploadFile<AzureBlobStorageModel>(fileProps);
                if (response is not null && !response.Succeeded)
                {
                    // Clearing ImageUrl removes the data-URL preview, so the slot no longer shows
                    // an image the server rejected.
                    blobFilePropertiesModel.ImageUrl = null;
                    if (response.Messages != null && response.Messages.Any())
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    else
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UploadImageBlob), JsonHelper.ToJson(new { blobFilePropertiesModel }));
                // On an exception the preview set by the caller is left in place; only the log and
                // a generic message are produced.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Validates the mileage, then sends a JSON Patch that replaces MileageSelectedForBooking
        /// on the booking. On success it mirrors the value into the parameter model and returns to
        /// view mode with a fresh reload.
        /// </summary>
        public async Task Save()
        {
            PatchBaseModel baseModel = new PatchBaseModel();
            try
            {
                // Mileage is nullable, and a null Nullable<T> returns an empty string from
                // ToString(), so only a missing value is rejected. A mileage of 0 becomes "0" and
                // passes this check.
                if (string.IsNullOrEmpty(ViewModel.AccidentDamageDetailsResponse.Mileage.ToString()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(Localizer["enterMileage"]));
                    return;

                }
                ViewModel.Loader = true;
                var patchDocument = new Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<BookingModel>();
                // GetValueOrDefault cannot fall back here because the null case has already
                // returned above.
                patchDocument.Replace(e => e.MileageSelectedForBooking, ViewModel.AccidentDamageDetailsResponse.Mileage.GetValueOrDefault());
                // The patch is sent as serialized JSON text inside PatchRequestBody, not as an
                // object.
                var patchRequestBody = JsonConvert.SerializeObject(patchDocument);

                baseModel.ActionName = nameof(CRUDOperations.Patch);
                baseModel.PageName = ViewModel.PageName;
                baseModel.PatchRequestBody = patchRequestBody;

                // The booking Id is passed separately from baseModel, which carries no Id of its
                // own.
                var response = await BookingService.GarageAppointmentDateTime<int>(baseModel, GetBookingByIdResponse.Id);
                if (response.Succeeded)
                {
                    GetBookingByIdResponse.MileageSelectedForBooking = ViewModel.AccidentDamageDetailsResponse.Mileage.GetValueOrDefault();
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(Localizer["changesUpdated"]));
                    // This leaves edit mode and reloads the details; its finally clears Loader
                    // before this method's finally clears it again.
                    await OnChangeServicesClose();
                }
                else if (response is not null && !response.Succeeded && response.Messages.Count > 0)
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));

            }
            catch (Exception ex)
            {
                // Logs the booking Id with the request model, which holds the patch body once it
                // has been built.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save) , JsonHelper.ToJson(new { GetBookingByIdResponse.Id, baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
    }

}
