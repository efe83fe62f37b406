/*
 * Backs a Blazor component for viewing and editing the other party in an accident damage booking:
 * it loads metadata and the party's saved details and media, collects a number-plate file and a
 * growing list of car photos, and saves them. Start-up and each switch into or out of edit mode
 * call GetMetadata and then GetAccidentOtherPartyDetails, which rebuilds
 * ViewModel.OtherPartyAccidentPhotos and numbers the photos with the counter i. Car photos go to
 * blob storage as soon as they are picked. The plate file stays in memory until Save, which
 * uploads it only after the details post succeeds, then posts a record for each newly picked photo
 * and reloads. Most methods catch errors, log them and show a message through the shared
 * notification component.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Blazored.LocalStorage;

using Application.Models;
using Application.Models.ResponseModel;

using CoreLibrary;
using Fleet.Helper;
using Fleet.Constants;
using Fleet.Resources.Common;
using Fleet.StateManagement;
using Fleet.Environments;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    public class OtherAccidentPartyBase : ComponentBase
    {
        /// <summary>
        /// Running photo number; GetAccidentOtherPartyDetails increments it once per loaded car
        /// photo and never resets it, so callers must set it to 0 before each reload or numbering
        /// continues from the previous load.
        /// </summary>
        private int i;
        private int j;

        #region Properties
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; } = default!;
        [Inject]
        public ILogger<OtherAccidentPartyBase> Logger { get; set; } = default!;
        [Inject]
        public IStringLocalizer<ResourceCommon> Localizer { get; set; } = default!;
        [Inject]
        public Services.Interface.IAccidentDamageService AccidentDamageService { get; set; } = default!;
        [Inject]
        public Services.Interface.ICommonService CommonService { get; set; } = default!;
        [Inject]
        private Helper.IDisplayHelper DisplayHelper { get; set; } = default!;
        [Inject]
        private IProductEnvironment ProductEnvironment { get; set; } = default!;
        [Inject]
        private Helper.IImageHelper ImageHelper { get; set; } = default!;

        /// <summary>
        /// Holds all page state shared by the methods below: loader flag, edit flags, requests, the
        /// loaded response, the plate file and the photo slots.
        /// </summary>
        public OtherAccidentPartyView ViewModel { get; set; } = new OtherAccidentPartyView();
        [Parameter]
        public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();

        #endregion

        #region Page Override Method
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // BaseRequest must be created here before GetMetadata runs, because GetMetadata
                // assigns properties on the existing object and does not create it.
                ViewModel.Loader = true;
                ViewModel.BaseRequest = new BaseModel()
                {
                    PageName = ViewModel.PageName,
                    Id = GetBookingByIdResponse.Id
                };
                await GetMetadata();
                await GetAccidentOtherPartyDetails();

                // The photo upload handler reads this folder name, so it has to be set before any
                // car photo is picked.
                ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { ViewModel.Loader = false; }
        }
        #endregion

        #region Page event
        public async Task OnChangeServices()
        {
            try
            {
                // Restarts photo numbering so the reload below numbers the saved car photos from
                // 1.
                i = 0; j = 0;
                ViewModel.Loader = true;
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;

                await GetMetadata();
                await GetAccidentOtherPartyDetails();

                // Appends an empty slot after the loaded photos so the user can add one more;
                // after the reload i holds the number of saved car photos, and both branches give
                // i + 1. Example: three saved photos numbered 1 to 3 give a new slot numbered 4;
                // no saved photos give slot 1.
                ViewModel.OtherPartyAccidentPhotos.Add(new AzureBlobStorageModel { PhotoNo = (i == 0 ? 1 : i + 1) });
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnChangeServices", JsonHelper.ToJson(new { ViewModel.IsChangeServices }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ViewModel.Loader = false; }
        }
        public async Task OnChangeServicesClose()
        {
            try
            {
                // Leaves edit mode and reloads from the server, so unsaved slots and previews are
                // discarded and numbering restarts at 1.
                i = 0; j = 0;
                ViewModel.IsChangeServices = false;
                ViewModel.IsChangeEnabled = false;
                await GetMetadata();
                await GetAccidentOtherPartyDetails();
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnChangeServicesClose", JsonHelper.ToJson(new { ViewModel.IsChangeServices }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ViewModel.Loader = false; }
        }

        /// <summary>
        /// Reloads in read mode and then asks the component to re-render with the new data.
        /// </summary>
        public async Task RefreshMe()
        {
            await OnChangeServicesClose();
            StateHasChanged();
        }
        #endregion

        #region Repositories
        /// <summary>
        /// Fetches the metadata named by ViewModel.MetadataName for this page and booking and
        /// stores its Data on the view model. Because it reuses the shared BaseRequest, it
        /// overwrites the ActionName and Id set by earlier calls.
        /// </summary>
        public async Task GetMetadata()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.BaseRequest.PageName = ViewModel.PageName;
                ViewModel.BaseRequest.ActionName = "GetMetadata";
                ViewModel.BaseRequest.Id = GetBookingByIdResponse.Id;

                var response = await CommonService.GetMetadata<MetaDataModel>(ViewModel.BaseRequest, ViewModel.MetadataName);
                ViewModel.MetaDataResponse = response.Data;
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetMetadata", JsonHelper.ToJson(new { ViewModel.MetadataName }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { ViewModel.Loader = false; }
        }
        /// <summary>
        /// Loads the other party's details and media and splits the media by category key. A
        /// license entry fills the single plate slot, and car entries become numbered photo slots.
        /// </summary>
        public async Task GetAccidentOtherPartyDetails()
        {
            try
            {
                // The photo list is emptied before the call, so it stays empty if the request
                // fails or returns no data.
                ViewModel.OtherPartyAccidentPhotos = new List<AzureBlobStorageModel>();
                ViewModel.GetAccidentalDamageResponsiblePartyDetailQueryRequest.BookingId = Convert.ToInt64(GetBookingByIdResponse.Id);
                ViewModel.GetAccidentalDamageResponsiblePartyDetailQueryRequest.PageName = ViewModel.PageName;
                ViewModel.GetAccidentalDamageResponsiblePartyDetailQueryRequest.ActionName = "Get";

                var apiResult = await AccidentDamageService.GetAccidentOtherPartyDetails<GetAccidentalDamageResponsiblePartyResponseModel>(ViewModel.GetAccidentalDamageResponsiblePartyDetailQueryRequest);
                // With no data, only the first server message is shown. If there is no data and no
                // message, nothing is shown and the previous response stays in place.
                if (apiResult != null && apiResult.Data != null)
                {
                    ViewModel.GetAccidentalDamageResponsiblePartyResponse = apiResult.Data;
                    foreach (KeyValuePair<string, List<BookingMedia>> medias in ViewModel.GetAccidentalDamageResponsiblePartyResponse.BookingMedias)
                    {
                        if (medias.Key == "AccidentalDamageOtherPartyLicense")
                        {
                            // Each license item overwrites the same plate properties, so when
                            // several are returned only the last one is kept.
                            foreach (BookingMedia media in medias.Value)
                            {
                                ViewModel.BlobFileOtherCarPlateProperties.Id = media.Id;
                                ViewModel.BlobFileOtherCarPlateProperties.MediaTakenAtLocation = media.MediaTakenAtLocation;
                                ViewModel.BlobFileOtherCarPlateProperties.MediaCategoryKeyName = media.MediaCategoryKeyName;
                                ViewModel.BlobFileOtherCarPlateProperties.ImageUrl = media.MediaUrl;
                            }
                        }
                        if (medias.Key == "AccidentalDamageOtherPartyCar")
                        {
                            foreach (BookingMedia media in medias.Value)
                            {
                                // Numbers car photos in the order returned, starting from the
                                // current value of i.
                                i = i + 1;
                                ViewModel.OtherPartyAccidentPhotos.Add(new AzureBlobStorageModel
                                {
                                    Id = media.Id,
                                    MediaTakenAtLocation = media.MediaTakenAtLocation,
                                    MediaCategoryKeyName = media.MediaCategoryKeyName,
                                    FilePath = media.MediaUrl,
                                    ImageUrl = media.MediaUrl,
                                    PhotoNo = i
                                });
                            }
                        }
                    }
                }
                else if (apiResult != null && apiResult.Messages != null && apiResult.Messages.Any())
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(apiResult.Messages[0])!);
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetAccidentOtherPartyDetails", JsonHelper.ToJson(new { ViewModel.GetAccidentalDamageResponsiblePartyResponse }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ViewModel.Loader = false; }
        }
        #endregion

        #region Common Function

        /// <summary>
        /// Keeps the chosen plate file in memory for Save to upload later. Only .jpg, .png and .pdf
        /// pass the extension check, which ignores case; other files are skipped without a message.
        /// If several files are picked, each accepted file overwrites the previous one and all of
        /// them share one generated file id.
        /// </summary>
        public async Task OnCarPlateSelectHandler(Telerik.Blazor.Components.FileSelectEventArgs args)
        {
            ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            string fileId = Guid.NewGuid().ToString();
            string format = "image/*";
            foreach (var file in args.Files)
            {
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png" || file.Extension.ToLower() == ".pdf")
                {
                    // The buffer is sized from the stream length, and the whole file is read into
                    // memory.
                    byte[] buffer = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(buffer);
                    ViewModel.BlobFileOtherCarPlateProperties.FileName = file.Name;
                    ViewModel.BlobFileOtherCarPlateProperties.FileId = fileId;
                    ViewModel.BlobFileOtherCarPlateProperties.FileData = buffer;
                    ViewModel.BlobFileOtherCarPlateProperties.FileExtension = file.Extension;
                    ViewModel.BlobFileOtherCarPlateProperties.MediaTakenAtLocation = "AccidentalDamageOtherPartyLicense";
                    ViewModel.BlobFileOtherCarPlateProperties.MediaCategoryKeyName = "AccidentalDamageOtherPartyLicense";
                    ViewModel.BlobFileOtherCarPlateProperties.IfAddNewToExistingKey = false;
                    ViewModel.BlobFileOtherCarPlateProperties.ImageUrl = "data:" + format + ";base64," + Convert.ToBase64String(buffer);
                }
            }
        }
        /// <summary>
        /// Clears the plate slot. The stored record is deleted only when the slot has a positive
        /// Id, that is, when it came from the server; a file picked but not saved is just dropped.
        /// </summary>
        public async Task RemoveCarPlatePhoto(BlobFilePropertiesModel item)
        {
            BaseModel request = new BaseModel();
            try
            {

                if (item.Id > 0)
                {
                    request.Id = Convert.ToInt32(item.Id);
                    request.PageName = ViewModel.PageName;
                    request.ActionName = "Delete";

                    await CommonService.RemoveBookingMedia<bool>(request);
                }

                // Runs only if the delete did not throw. On failure the plate stays shown and an
                // error message appears.
                ViewModel.BlobFileOtherCarPlateProperties = new BlobFilePropertiesModel();

            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveCarPlatePhoto", JsonHelper.ToJson(new { request }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { request = null!; }
        }
        /// <summary>
        /// Fills the given photo slot with the picked image, adds the next empty slot, and uploads
        /// the bytes to blob storage at once. Only .jpg and .png are accepted. There is no catch
        /// here, so an upload failure reaches the caller. The record itself is posted later by
        /// Save.
        /// </summary>
        public async Task OnOtherPartyAccidentPhotosHandler(Telerik.Blazor.Components.FileSelectEventArgs args, AzureBlobStorageModel item)
        {
            string fileId = Guid.NewGuid().ToString();
            foreach (var file in args.Files)
            {
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    string format = "image/*";

                    item.ImageLoader = true;
                    byte[] buffer = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(buffer);
                    item.BookingId = Convert.ToInt32(GetBookingByIdResponse.Id);
                    item.ImageUrl = "data:" + format + ";base64," + Convert.ToBase64String(buffer);
                    item.FileName = file.Name;
                    item.FileId = fileId;
                    // The extension, not a MIME type, is stored here and passed to the blob upload
                    // as the type.
                    item.FileMimeType = file.Extension;
                    item.MediaTakenAtLocation = "AccidentalDamageOtherPartyCar";
                    item.MediaCategoryKeyName = "AccidentalDamageOtherPartyCar";
                    // Marks the photo as an addition to the existing car-photo category. A plate
                    // file uses false instead.
                    item.IfAddNewToExistingKey = true;
                    item.ImageLoader = false;

                    // Example: filling slot 4 appends an empty slot 5, so there is always one free
                    // slot after the newest photo.
                    ViewModel.OtherPartyAccidentPhotos.Add(new AzureBlobStorageModel { PhotoNo = item.PhotoNo + 1 });

                    // FilePath receives the blob location that Save later posts with the photo's
                    // record.
                    item.FilePath = await ImageHelper.UploadFileToBlobAsync(ViewModel.FolderNameAsBookingNo, item.FileId, item.FileName, buffer, item.FileMimeType, ProductEnvironment);
                }
            }
        }
        /// <summary>
        /// Empties a photo slot but keeps it in the list. Clearing FileName first means Save skips
        /// this slot even if the server delete below fails.
        /// </summary>
        public async Task RemoveOtherPartyAccidentPhotos(AzureBlobStorageModel item)
        {
            BaseModel request = new BaseModel();
            try
            {
                item.ImageUrl = null;
                item.FileName = null;
                item.FileId = null;

                // Only photos loaded from the server have a positive Id and a stored record to
                // delete.
                if (item.Id > 0)
                {
                    request.Id = item.Id;
                    request.PageName = ViewModel.PageName;
                    request.ActionName = "Delete";

                    await CommonService.RemoveBookingMedia<bool>(request);
                }

            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveAccidentPhoto", JsonHelper.ToJson(new { request }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { request = null!; }
        }

        /// <summary>
        /// Uploads the plate file's bytes to blob storage under the booking-number folder, then
        /// posts a media record that points at the returned path. Errors are logged and shown but
        /// not rethrown, so Save carries on with the car photos after a failed plate upload.
        /// </summary>
        public async Task UploadImageBlob(BlobFilePropertiesModel blobFilePropertiesModel)
        {
            try
            {
                string filePath = await ImageHelper.UploadFileToBlobAsync(blobFilePropertiesModel.FolderNameAsBookingNo, blobFilePropertiesModel.FileId!, blobFilePropertiesModel.FileName!, blobFilePropertiesModel.FileData!, blobFilePropertiesModel.FileExtension!, ProductEnvironment);

                AzureBlobStorageModel blobFile = new AzureBlobStorageModel();
                blobFile.BookingId = GetBookingByIdResponse.Id;
                blobFile.FileName = blobFilePropertiesModel.FileName!;
                blobFile.MediaTakenAtLocation = blobFilePropertiesModel.MediaTakenAtLocation!;
                blobFile.FileId = blobFilePropertiesModel.FileId!;
                blobFile.FilePath = filePath;
                blobFile.MediaCategoryKeyName = blobFilePropertiesModel.MediaCategoryKeyName!;
                blobFile.IfAddNewToExistingKey = blobFilePropertiesModel.IfAddNewToExistingKey;
                // An empty MediaUserType is sent for these records.
                blobFile.MediaUserType = string.Empty;

                await CommonService.PostToUploadFile<AzureBlobStorageModel>(blobFile);
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UploadImageBlob", JsonHelper.ToJson(new { blobFilePropertiesModel }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
        }
        #endregion

        #region Save Booking Operation Executor Detail Processor  
        /// <summary>
        /// Saves the party details first. Media is sent only if that post succeeds, and the page
        /// then reloads in read mode.
        /// </summary>
        public async Task Save()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.GetAccidentalDamageResponsiblePartyResponse.BookingId = Convert.ToInt64(GetBookingByIdResponse.Id);

                ViewModel.GetAccidentalDamageResponsiblePartyResponse.PageName = ViewModel.PageName;
                ViewModel.GetAccidentalDamageResponsiblePartyResponse.ActionName = "Post";
                var postResult = await AccidentDamageService.PostAccidentOtherPartyDetails<bool>(ViewModel.GetAccidentalDamageResponsiblePartyResponse);
                // A null result, or a failure with no messages, shows nothing, and the page stays
                // in edit mode with its unsaved data.
                if (postResult != null && postResult.Succeeded)
                {
                    // FileName is set only by OnCarPlateSelectHandler; a plate loaded from the
                    // server has none, so only a newly picked plate is uploaded.
                    if (!string.IsNullOrEmpty(ViewModel.BlobFileOtherCarPlateProperties.FileName))
                    {
                        ViewModel.BlobFileOtherCarPlateProperties.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
                        await UploadImageBlob(ViewModel.BlobFileOtherCarPlateProperties);
                    }
                    foreach (AzureBlobStorageModel item in ViewModel.OtherPartyAccidentPhotos)
                    {
                        // Skips loaded photos, empty slots and removed photos. None of these has a
                        // FileName, and their bytes were never uploaded here or are already
                        // stored.
                        if (string.IsNullOrEmpty(item.FileName))
                        {
                            continue;
                        }
                        // The bytes were uploaded when the photo was picked, so only the media
                        // record with its FilePath is posted now.
                        await CommonService.PostToUploadFile<AzureBlobStorageModel>(item);
                    }

                    // Resets the counter, leaves edit mode and reloads the saved state from the
                    // server.
                    await OnChangeServicesClose();
                }
                else if (postResult != null && postResult.Messages != null && postResult.Messages.Any())
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(postResult.Messages[0])!);
            }
            catch (Exception ex)
            {
                // Log error execution
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { ViewModel.GetAccidentalDamageResponsiblePartyResponse }));

                // Display user-friendly message
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { ViewModel.Loader = false; }
        }
        #endregion
    }
}
