/*
 * Loads, edits and saves the accident scene description and photos for one booking in a Blazor
 * component. On initialization it builds a shared BaseRequest, fetches metadata that defines fixed
 * car-overview and damage-detail photo slots, then fetches the saved accident detail to fill those
 * slots and to rebuild the open-ended scene and additional-photo lists. Select handlers read a
 * chosen .jpg or .png, show it as a data URL and upload it to blob storage straight away, while
 * remove handlers clear a slot and delete stored media that already has an id. Save posts the
 * description first and, only on success, posts each newly filled photo, then reloads through
 * OnChangeServicesClose. GetMetadata must run before GetAccidentSceneAndDamageDetail, because the
 * second fills slots that the first creates.
 */
using Application.Models;
using Application.Models.ResponseModel;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Fleet.Constants;
using Microsoft.AspNetCore.Components.Authorization;
using Blazored.SessionStorage;
using Fleet.Environments;
using Telerik.SvgIcons;
using Telerik.FontIcons;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    public class AccidentalSceneAndDamageBase : ComponentBase
    {
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        public ILogger<AccidentalSceneAndDamageBase> Logger { get; set; }

        [Inject]
        public IStringLocalizer<ResourceCommon> Localizer { get; set; }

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
        /// Holds all page state: the shared BaseRequest, the four photo lists, the loaded detail,
        /// and the Loader and edit flags that the markup reads.
        /// </summary>
        public AccidentalSceneAndDamageView ViewModel { get; set; } = new AccidentalSceneAndDamageView();

        /// <summary>
        /// Booking supplied by the parent component; its Id keys every request and its BookingNo
        /// names the blob folder for uploads.
        /// </summary>
        [Parameter]
        public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();

        /// <summary>
        /// Running count of scene photos read by GetAccidentSceneAndDamageDetail, used as each
        /// photo's PhotoNo. Only OnChangeServices and OnChangeServicesClose reset it, so a load
        /// from OnInitializedAsync starts from its current value.
        /// </summary>
        private int i = 0;
        /// <summary>
        /// Running count for additional photos, kept the same way as i.
        /// </summary>
        private int j = 0;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                ViewModel.Loader = true;
                // BaseRequest has to exist before GetMetadata runs, because that method only sets
                // its properties. The same object is reused later, and each call overwrites its
                // ActionName.
                ViewModel.BaseRequest = new BaseModel() { PageName = ViewModel.PageName, Id = GetBookingByIdResponse.Id };

                // Order matters: GetMetadata creates the overview and damage-detail slots, and the
                // detail call then matches saved media onto them by location.
                await GetMetadata();
                await GetAccidentSceneAndDamageDetail();
                ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            }
            catch (Exception exception)
            {
                // Both inner calls catch and report their own exceptions, so this handler mostly
                // sees failures in building the request or reading the booking.
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Each inner finally block has already cleared Loader. This makes sure it also
                // ends false when the outer code throws.
                ViewModel.Loader = false;
            }
        }

        public async Task GetMetadata()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.BaseRequest.PageName = ViewModel.PageName;
                ViewModel.BaseRequest.ActionName = nameof(GetMetadata);
                ViewModel.BaseRequest.Id = GetBookingByIdResponse.Id;
                // Both lists are replaced before the request, so a failed or empty response leaves
                // no slots from an earlier load.
                ViewModel.ImageDamageDetailPhotos = new List<AzureBlobStorageModel>();
                ViewModel.ImageCarOverviewPhotos = new List<AzureBlobStorageModel>();

                // If Data comes back null, the foreach below throws. The catch handles it, and
                // both slot lists stay empty.
                var result = await CommonService.GetMetadata<MetaDataModel>(ViewModel.BaseRequest, ViewModel.MetadataName);
                ViewModel.MetaDataResponse = result.Data;
                // Each matching metadata entry becomes one empty slot whose MediaTakenAtLocation
                // is the metadata value, which is the key that saved media are matched on later.
                // Entries with any other name are ignored.
                foreach (var item in ViewModel.MetaDataResponse)
                {
                    if (item.MetadataName == "AccidentalDamageCarOverview")
                    {
                        ViewModel.ImageCarOverviewPhotos.Add(new AzureBlobStorageModel { BookingId = GetBookingByIdResponse.Id, MediaCategoryKeyName = item.MetadataName, MediaTakenAtLocation = item.MetadataValue, MetadataDisplyValue = item.DisplayValue });
                    }
                    else if (item.MetadataName == "AccidentalDamageDamageDetail")
                    {
                        ViewModel.ImageDamageDetailPhotos.Add(new AzureBlobStorageModel { BookingId = GetBookingByIdResponse.Id, MediaCategoryKeyName = item.MetadataName, MediaTakenAtLocation = item.MetadataValue, MetadataDisplyValue = item.DisplayValue });
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetMetadata), JsonHelper.ToJson(new { ViewModel.MetadataName }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        public async Task GetAccidentSceneAndDamageDetail()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.BaseRequest.PageName = ViewModel.PageName;
                ViewModel.BaseRequest.ActionName = nameof(GetAccidentSceneAndDamageDetail);
                ViewModel.BaseRequest.Id = GetBookingByIdResponse.Id;

                // The scene and additional lists are rebuilt on every load, so photos picked but
                // not saved drop out of view.
                ViewModel.ImageAccidentScenePhotos = new List<AzureBlobStorageModel>();
                ViewModel.ImageAdditionalPhotos = new List<AzureBlobStorageModel>();
                var result = await AccidentDamageService.GetAccidentSceneAndDamageDetail<AccidentDamageDetailsResponseModel>(ViewModel.BaseRequest);
                // A null result or null Data fills nothing. At most the first returned message is
                // shown.
                if (result != null && result.Data != null)
                {
                    ViewModel.AccidentDamageDetailsResponse = result.Data;
                    // BookingMedias is walked as key/value pairs. Only these four keys are
                    // handled, and any other key is ignored.
                    foreach (var item in ViewModel.AccidentDamageDetailsResponse.BookingMedias)
                    {
                        if (item.Key == "AccidentalDamageScene")
                        {
                            foreach (var scene in item.Value)
                            {
                                // Example: with i at 0 and two saved scene photos, they get
                                // PhotoNo 1 and 2, and i ends at 2.
                                i++;
                                ViewModel.ImageAccidentScenePhotos.Add(new AzureBlobStorageModel { Id = scene.Id, MediaTakenAtLocation = scene.MediaTakenAtLocation, MediaCategoryKeyName = scene.MediaCategoryKeyName, FilePath = scene.MediaUrl, ImageUrl = scene.MediaUrl, PhotoNo = i });

                            }
                        }
                        if (item.Key == "AccidentalDamageCarOverview")
                        {
                            // For each metadata slot, the first saved media with the same location
                            // supplies the Id, category and URL. Unmatched slots stay empty. A
                            // positive Id then lets RemoveCarOverviewPhoto delete the stored
                            // media.
                            foreach (var cors in ViewModel.ImageCarOverviewPhotos)
                            {
                                if (item.Value.Where(x => x.MediaTakenAtLocation == cors.MediaTakenAtLocation).Count() > 0)
                                {
                                    // The location is written back with the same value it matched
                                    // on, so the lookups on the lines that follow still find the
                                    // same saved item.
                                    cors.Id = item.Value.Where(x => x.MediaTakenAtLocation == cors.MediaTakenAtLocation).FirstOrDefault().Id;
                                    cors.MediaTakenAtLocation = item.Value.Where(x => x.MediaTakenAtLocation == cors.MediaTakenAtLocation).FirstOrDefault().MediaTakenAtLocation;
                                    cors.MediaCategoryKeyName = item.Value.Where(x => x.MediaTakenAtLocation == cors.MediaTakenAtLocation).FirstOrDefault().MediaCategoryKeyName;
                                    cors.FilePath = item.Value.Where(x => x.MediaTakenAtLocation == cors.MediaTakenAtLocation).FirstOrDefault().MediaUrl;
                                    cors.ImageUrl = item.Value.Where(x => x.MediaTakenAtLocation == cors.MediaTakenAtLocation).FirstOrDefault().MediaUrl;
                                }
                            }
                        }
                        if (item.Key == "AccidentalDamageDamageDetail")
                        {
                            // Damage-detail slots are filled the same way as the car-overview
                            // slots above, matched by location within this key's media.
                            foreach (var detail in ViewModel.ImageDamageDetailPhotos)
                            {
                                if (item.Value.Where(x => x.MediaTakenAtLocation == detail.MediaTakenAtLocation).Count() > 0)
                                {
                                    detail.Id = item.Value.Where(x => x.MediaTakenAtLocation == detail.MediaTakenAtLocation).FirstOrDefault().Id;
                                    detail.MediaTakenAtLocation = item.Value.Where(x => x.MediaTakenAtLocation == detail.MediaTakenAtLocation).FirstOrDefault().MediaTakenAtLocation;
                                    detail.MediaCategoryKeyName = item.Value.Where(x => x.MediaTakenAtLocation == detail.MediaTakenAtLocation).FirstOrDefault().MediaCategoryKeyName;
                                    detail.FilePath = item.Value.Where(x => x.MediaTakenAtLocation == detail.MediaTakenAtLocation).FirstOrDefault().MediaUrl;
                                    detail.ImageUrl = item.Value.Where(x => x.MediaTakenAtLocation == detail.MediaTakenAtLocation).FirstOrDefault().MediaUrl;
                                }
                            }
                        }
                        if (item.Key == "AccidentalDamageAdditionalPhoto")
                        {
                            foreach (var scene in item.Value)
                            {
                                // Numbers additional photos the same way as i numbers scene
                                // photos.
                                j++;
                                ViewModel.ImageAdditionalPhotos.Add(new AzureBlobStorageModel { Id = scene.Id, MediaTakenAtLocation = scene.MediaTakenAtLocation, MediaCategoryKeyName = scene.MediaCategoryKeyName, FilePath = scene.MediaUrl, ImageUrl = scene.MediaUrl, PhotoNo = j });
                            }
                        }
                    }
                }
                else
                {
                    // When there is no message, the failure passes without any notification.
                    if (result != null && result.Messages != null && result.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAccidentSceneAndDamageDetail), JsonHelper.ToJson(new { ViewModel.AccidentDamageDetailsResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        public async Task OnChangeServices()
        {
            try
            {
                // The counters are reset so that the reloaded photos are numbered from 1 again.
                i = 0;
                j = 0;
                ViewModel.Loader = true;
                // Switching into edit mode. The two flags are set before the reload so that the
                // markup reflects edit mode while the data loads.
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;
                await GetMetadata();
                await GetAccidentSceneAndDamageDetail();
                // Appends an empty slot for a new pick. Example: after two saved scene photos i is
                // 2, giving PhotoNo 3; with none, i is 0, giving 1.
                ViewModel.ImageAccidentScenePhotos.Add(new AzureBlobStorageModel { PhotoNo = i == 0 ? 1 : i + 1 });
                ViewModel.ImageAdditionalPhotos.Add(new AzureBlobStorageModel { PhotoNo = j == 0 ? 1 : j + 1 });
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        public async Task OnChangeServicesClose()
        {
            try
            {
                i = 0;
                j = 0;
                // The reload rebuilds all four lists, so selections that were not saved disappear
                // from view, even though the select handlers have already uploaded their files to
                // blob storage.
                ViewModel.IsChangeServices = false;
                ViewModel.IsChangeEnabled = false;
                await GetMetadata();
                await GetAccidentSceneAndDamageDetail();
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServicesClose), JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        public async Task OnAccidentSenceSelectHandler(FileSelectEventArgs args, AzureBlobStorageModel item)
        {
            // Set again here so that the upload folder does not depend on initialization having
            // reached its last step.
            ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            // One id is made per selection event. If several files arrive together they share it,
            // and each one overwrites the same item, so the last file wins.
            var fileId = Guid.NewGuid().ToString();
            foreach (var file in args.Files)
            {
                // The extension is compared in lower case. Only .jpg and .png are accepted; other
                // files, including .jpeg, are skipped without notice.
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    var format = "image/*";
                    item.ImageLoader = true;
                    // The buffer is sized to the stream's reported length. ReadExactlyAsync fills
                    // it completely or throws if the stream ends early. This handler has no
                    // try/catch, so read and upload errors reach the caller.
                    var buffer = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(buffer);
                    item.BookingId = Convert.ToInt32(GetBookingByIdResponse.Id);
                    // The base64 data URL lets the page preview the image before anything is
                    // saved.
                    item.ImageUrl = $"data:{format};base64,{Convert.ToBase64String(buffer)}";
                    item.FileName = file.Name;
                    item.FileId = fileId;
                    // FileMimeType receives the extension, for example ".png", and that same value
                    // is passed to the blob upload.
                    item.FileMimeType = file.Extension;
                    // Scene photos get a fixed location and category, unlike overview and
                    // damage-detail slots, which keep the values set from metadata.
                    item.MediaTakenAtLocation = "AccidentalDamageScene";
                    item.MediaCategoryKeyName = "AccidentalDamageScene";
                    item.IfAddNewToExistingKey = true;
                    item.ImageLoader = false;
                    // The file goes to blob storage at selection time, and FilePath keeps the
                    // value returned. Save later posts this item's record.
                    item.FilePath = await ImageHelper.UploadFileToBlobAsync(ViewModel.FolderNameAsBookingNo, item.FileId, item.FileName, buffer, item.FileMimeType, ProductEnvironment);
                    // Appends the next empty slot. Example: filling the slot numbered 3 appends
                    // slot 4. Each accepted file appends one slot, even when the item already held
                    // a photo.
                    ViewModel.ImageAccidentScenePhotos.Add(new AzureBlobStorageModel { PhotoNo = item.PhotoNo + 1 });
                }
            }
        }
        public async Task RemoveAccidentPhoto(AzureBlobStorageModel item)
        {
            // Declared outside the try so that the catch can log it.
            BaseModel baseRequest = new BaseModel();
            try
            {
                // Clearing FileName makes Save skip this slot. The item stays in its list with its
                // Id unchanged.
                item.ImageUrl = null;
                item.FileName = null;
                item.FileId = null;
                // Only media already stored, which carry an Id from the loaded detail, are deleted
                // on the server. New picks are only cleared locally, and the delete result is not
                // examined.
                if (item.Id > 0)
                {
                    baseRequest.Id = item.Id;
                    baseRequest.PageName = ViewModel.PageName;
                    baseRequest.ActionName = "Delete";
                    var response = await CommonService.RemoveBookingMedia<bool>(baseRequest);
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveAccidentPhoto), JsonHelper.ToJson(new { baseRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Overview slots keep the location, category and BookingId set in GetMetadata. No slot is
        /// appended, because metadata fixes the number of overview slots.
        /// </summary>
        public async Task OnCarOverviewSelectHandler(FileSelectEventArgs args, AzureBlobStorageModel item)
        {
            ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            var fileId = Guid.NewGuid().ToString();
            foreach (var file in args.Files)
            {
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    var format = "image/*";
                    item.ImageLoader = true;
                    var buffer = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(buffer);
                    item.ImageUrl = $"data:{format};base64,{Convert.ToBase64String(buffer)}";
                    item.FileName = file.Name;
                    item.FileId = fileId;
                    item.FileMimeType = file.Extension;
                    item.IfAddNewToExistingKey = true;
                    item.ImageLoader = false;
                    item.FilePath = await ImageHelper.UploadFileToBlobAsync(ViewModel.FolderNameAsBookingNo, item.FileId, item.FileName, buffer, item.FileMimeType, ProductEnvironment);
                }
            }
        }
        /// <summary>
        /// Same clearing and delete rule as RemoveAccidentPhoto, applied to a car-overview slot.
        /// </summary>
        public async Task RemoveCarOverviewPhoto(AzureBlobStorageModel item)
        {
            BaseModel baseRequest = new BaseModel();
            try
            {
                item.ImageUrl = null;
                item.FileName = null;
                item.FileId = null;
                if (item.Id > 0)
                {
                    baseRequest.Id = item.Id;
                    baseRequest.PageName = ViewModel.PageName;
                    baseRequest.ActionName = "Delete";
                    var response = await CommonService.RemoveBookingMedia<bool>(baseRequest);
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveCarOverviewPhoto), JsonHelper.ToJson(new { baseRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Works like OnCarOverviewSelectHandler: it fills a fixed damage-detail slot in place and
        /// appends nothing.
        /// </summary>
        public async Task OnDamageDetailSelectHandler(FileSelectEventArgs args, AzureBlobStorageModel item)
        {
            ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            var fileId = Guid.NewGuid().ToString();
            foreach (var file in args.Files)
            {
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    var format = "image/*";
                    item.ImageLoader = true;
                    var buffer = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(buffer);
                    item.ImageUrl = $"data:{format};base64,{Convert.ToBase64String(buffer)}";
                    item.FileName = file.Name;
                    item.FileId = fileId;
                    item.FileMimeType = file.Extension;
                    item.IfAddNewToExistingKey = true;
                    item.ImageLoader = false;
                    item.FilePath = await ImageHelper.UploadFileToBlobAsync(ViewModel.FolderNameAsBookingNo, item.FileId, item.FileName, buffer, item.FileMimeType, ProductEnvironment);
                }
            }
        }
        /// <summary>
        /// Same clearing and delete rule as RemoveAccidentPhoto, applied to a damage-detail slot.
        /// </summary>
        public async Task RemoveDamageDetailPhoto(AzureBlobStorageModel item)
        {
            BaseModel baseRequest = new BaseModel();
            try
            {
                item.ImageUrl = null;
                item.FileName = null;
                item.FileId = null;
                if (item.Id > 0)
                {
                    baseRequest.Id = item.Id;
                    baseRequest.PageName = ViewModel.PageName;
                    baseRequest.ActionName = "Delete";
                    var response = await CommonService.RemoveBookingMedia<bool>(baseRequest);
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveDamageDetailPhoto), JsonHelper.ToJson(new { baseRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        public async Task OnAdditionalPhotosSelectHandler(FileSelectEventArgs args, AzureBlobStorageModel item)
        {
            ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            var fileId = Guid.NewGuid().ToString();
            foreach (var file in args.Files)
            {
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    var format = "image/*";
                    item.ImageLoader = true;
                    var buffer = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(buffer);
                    item.BookingId = GetBookingByIdResponse.Id;
                    item.ImageUrl = $"data:{format};base64,{Convert.ToBase64String(buffer)}";
                    item.FileName = file.Name;
                    item.FileId = fileId;
                    item.FileMimeType = file.Extension;
                    // Additional photos get their own fixed location and category, so
                    // GetAccidentSceneAndDamageDetail files them under that key when they come
                    // back from the server.
                    item.MediaTakenAtLocation = "AccidentalDamageAdditionalPhoto";
                    item.MediaCategoryKeyName = "AccidentalDamageAdditionalPhoto";
                    item.IfAddNewToExistingKey = true;
                    item.ImageLoader = false;
                    // The empty slot is appended before the upload, so it shows even if the upload
                    // then throws. Example: filling slot 2 appends slot 3.
                    ViewModel.ImageAdditionalPhotos.Add(new AzureBlobStorageModel { PhotoNo = item.PhotoNo + 1 });
                    item.FilePath = await ImageHelper.UploadFileToBlobAsync(ViewModel.FolderNameAsBookingNo, item.FileId, item.FileName, buffer, item.FileMimeType, ProductEnvironment);
                }
            }
        }
        /// <summary>
        /// Same clearing and delete rule as RemoveAccidentPhoto, applied to an additional photo.
        /// </summary>
        public async Task RemoveAdditionalPhoto(AzureBlobStorageModel item)
        {
            BaseModel baseRequest = new BaseModel();
            try
            {
                item.ImageUrl = null;
                item.FileName = null;
                item.FileId = null;
                if (item.Id > 0)
                {
                    baseRequest.Id = item.Id;
                    baseRequest.PageName = ViewModel.PageName;
                    baseRequest.ActionName = "Delete";
                    var response = await CommonService.RemoveBookingMedia<bool>(baseRequest);
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveAdditionalPhoto), JsonHelper.ToJson(new { baseRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Uploads the bytes and posts the media record in one step, whereas the select handlers
        /// leave the record for Save. The returned URL becomes FilePath, and MediaUserType is sent
        /// as an empty string.
        /// </summary>
        public async Task UploadImageBlob(BlobFilePropertiesModel blobFilePropertiesModel)
        {
            try
            {
                string blobFileUrl = await ImageHelper.UploadFileToBlobAsync(blobFilePropertiesModel.FolderNameAsBookingNo, blobFilePropertiesModel.FileId,
                                                                    blobFilePropertiesModel.FileName, blobFilePropertiesModel.FileData,
                                                                    blobFilePropertiesModel.FileExtension, ProductEnvironment);
                AzureBlobStorageModel azureBlobStorageModel = new AzureBlobStorageModel();
                azureBlobStorageModel.BookingId = GetBookingByIdResponse.Id;
                azureBlobStorageModel.FileName = blobFilePropertiesModel.FileName;
                azureBlobStorageModel.MediaTakenAtLocation = blobFilePropertiesModel.MediaTakenAtLocation;
                azureBlobStorageModel.FileId = blobFilePropertiesModel.FileId;
                azureBlobStorageModel.FilePath = blobFileUrl;
                azureBlobStorageModel.MediaCategoryKeyName = blobFilePropertiesModel.MediaCategoryKeyName;
                azureBlobStorageModel.IfAddNewToExistingKey = blobFilePropertiesModel.IfAddNewToExistingKey;
                azureBlobStorageModel.MediaUserType = string.Empty;
                await CommonService.PostToUploadFile<AzureBlobStorageModel>(azureBlobStorageModel);
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UploadImageBlob), JsonHelper.ToJson(new { blobFilePropertiesModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        public async Task Save()
        {
            try
            {
                // If an earlier load failed and AccidentDamageDetailsResponse is null, this check
                // throws, and the catch below reports it.
                if (string.IsNullOrEmpty(ViewModel.AccidentDamageDetailsResponse.DescriptionOrAddress))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(Localizer["enterDescriptionOrAddress"]));
                    return;
                }
                ViewModel.Loader = true;
                // Booking id, page name and action are stamped onto the loaded detail object
                // itself, which is then sent as the request body.
                ViewModel.AccidentDamageDetailsResponse.BookingId = GetBookingByIdResponse.Id;
                ViewModel.AccidentDamageDetailsResponse.PageName = ViewModel.PageName;
                ViewModel.AccidentDamageDetailsResponse.ActionName = "Post";
                // Photos are posted only after the details succeed. A failure leaves the selected
                // photos unposted, although their files are already in blob storage.
                var result = await AccidentDamageService.PostAccidentScenceDetails<bool>(ViewModel.AccidentDamageDetailsResponse);
                if (result != null && result.Succeeded)
                {
                    // Only items with a FileName are posted, which means new picks: loaded items
                    // never get a FileName, and removed ones have it cleared. Lists go in order of
                    // scene, overview, damage detail and additional. An exception stops the
                    // remaining posts and the reload.
                    foreach (var item in ViewModel.ImageAccidentScenePhotos)
                    {
                        if (!string.IsNullOrEmpty(item.FileName))
                        {
                            await CommonService.PostToUploadFile<AzureBlobStorageModel>(item);
                        }
                    }
                    foreach (var item in ViewModel.ImageCarOverviewPhotos)
                    {
                        if (!string.IsNullOrEmpty(item.FileName))
                        {
                            await CommonService.PostToUploadFile<AzureBlobStorageModel>(item);
                        }
                    }
                    foreach (var item in ViewModel.ImageDamageDetailPhotos)
                    {
                        if (!string.IsNullOrEmpty(item.FileName))
                        {
                            await CommonService.PostToUploadFile<AzureBlobStorageModel>(item);
                        }
                    }
                    foreach (var item in ViewModel.ImageAdditionalPhotos)
                    {
                        if (!string.IsNullOrEmpty(item.FileName))
                        {
                            await CommonService.PostToUploadFile<AzureBlobStorageModel>(item);
                        }
                    }
                    // The reload leaves edit mode and replaces the lists with the saved state, so
                    // the posted photos come back carrying server Ids.
                    await OnChangeServicesClose();
                }
                else
                {
                    if (result != null && result.Messages != null && result.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { ViewModel.AccidentDamageDetailsResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // This also runs after the early validation return, when Loader was never set. It
                // clears Loader again after OnChangeServicesClose's own finally block.
                ViewModel.Loader = false;
            }
        }
    }
}
