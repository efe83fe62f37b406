/*
 * Drives the police accident report step of a booking. It loads the report and its
 * "AccidentalDamageAccidentNote" photos into ViewModel, and switches between view mode and edit
 * mode. In edit mode it reads picked jpg or png files into numbered photo slots and uploads each
 * one to blob storage straight away. It then posts the report and the picked photos on Save.
 * OnInitializedAsync must run first, because it creates the BaseRequest that
 * GetAccidentPoliceReport writes into and sets the folder used for uploads. The counter i is
 * shared: GetAccidentPoliceReport advances it, and the edit-mode methods reset it to zero before
 * each reload.
 */
using Application.Models;
using Fleet.Pages.FleetBookings.AccidentalDamage;
using Infrastructure.Wrapper;
using Application.Models.ResponseModel;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Fleet.Environments;
using Fleet.Resources.Common;

namespace Fleet.Pages.FleetBookings.AccidentalDamage
{
    public partial class PoliceAccidentReportBase : ComponentBase
    {
        #region Decarations
        /// <summary>
        /// Running photo number. GetAccidentPoliceReport adds to it but never resets it, so callers
        /// set it to 0 before reloading, or numbering would continue from the previous load. After
        /// a load it equals the number of loaded note photos.
        /// </summary>
        private int i;
        private int j;
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<PoliceAccidentReportBase> Logger { get; set; }
        [Inject] public IStringLocalizer<ResourceCommon> Localizer { get; set; }
        [Inject] public IAccidentDamageService AccidentDamageService { get; set; }
        [Inject] public ICommonService CommonService { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] private IProductEnvironment ProductEnvironment { get; set; }
        [Inject] private IImageHelper ImageHelper { get; set; }
        #endregion

        #region Declaration
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>The view model.</value>
        public PoliceAccidentReportView ViewModel { get; set; } = new PoliceAccidentReportView();

        /// <summary>
        /// Gets or sets the booking detail response.
        /// </summary>
        /// <value>The booking detail response.</value>
        [Parameter] public BookingModel GetBookingByIdResponse { get; set; } = new BookingModel();
        #endregion

        #region Constructor Methods
        /// <summary>
        /// Performms on initialized async.
        /// </summary>
        /// <returns>The Task Action Result.</returns>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Maps the report's yes/no choice to localized labels.
                ViewModel.AccidentPoliceReport = new Dictionary<bool, string>
                    {
                        { true, Localizer["Yes"] },
                        { false, Localizer["No"] }
                    };
                ViewModel.Loader = true;

                // Created here so that later loads can overwrite Id and PageName and add
                // ActionName on the same object.
                ViewModel.BaseRequest = new BaseModel
                {
                    PageName = ViewModel.PageName,
                    Id = GetBookingByIdResponse.Id
                };

                // GetAccidentPoliceReport catches its own exceptions, so the line below still runs
                // when the load fails.
                await GetAccidentPoliceReport();
                // Folder name that OnAccidentReportNoteHandler passes to the blob upload.
                ViewModel.FolderNameAsBookingNo = GetBookingByIdResponse.BookingNo;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Perform Action on Change Service Close.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            try
            {
                // Resets the counter so the reload numbers photos from 1 again.
                i = 0;
                j = 0;
                ViewModel.IsChangeServices = false;
                ViewModel.IsChangeEnabled = false;
                // The reload replaces AccidentReportNotePhotos with a new list. This drops the
                // empty slot and any unsaved picks from edit mode.
                await GetAccidentPoliceReport();
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "OnChangeServicesClose", JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Perform Action on Change Service.
        /// </summary>
        public async Task OnChangeServices()
        {
            try
            {
                // Resets the counter so that, after the reload, i holds just the loaded photo
                // count.
                i = 0;
                j = 0;
                ViewModel.Loader = true;
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;
                await GetAccidentPoliceReport();
                // Appends one empty slot for the next pick, numbered after the loaded photos. For
                // example, with 3 loaded photos i is 3, so the slot gets PhotoNo 4; with none it
                // gets 1.
                ViewModel.AccidentReportNotePhotos.Add(new AzureBlobStorageModel()
                {
                    PhotoNo = i == 0 ? 1 : i + 1
                });
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "OnChangeServices", JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }

        }


        #endregion

        #region Event Handler Method
        /// <summary>
        /// Get Accident Report Response.
        /// </summary>
        /// <returns>The Task Action Result.</returns>
        public async Task GetAccidentPoliceReport()
        {
            try
            {
                // A new list on every call keeps repeated loads from duplicating slots.
                ViewModel.AccidentReportNotePhotos = new List<AzureBlobStorageModel>();
                // The request fields are refreshed on every call, so this works whether it is
                // called from initialization or from the edit-mode methods.
                ViewModel.BaseRequest.Id = GetBookingByIdResponse.Id;
                ViewModel.BaseRequest.PageName = ViewModel.PageName;
                ViewModel.BaseRequest.ActionName = "GetAccidentPoliceReport";
                var response = await AccidentDamageService.GetAccidentPoliceReport<GetPoliceReportAccidentResponseModel>(ViewModel.BaseRequest);
                // A null response or null Data falls to the else branch, which shows a message
                // only if the response carries at least one.
                if (response?.Data is not null)
                {
                    ViewModel.GetPoliceReportAccidentResponse = response.Data;

                    // Of all the media groups, only the "AccidentalDamageAccidentNote" group
                    // becomes photo slots.
                    foreach (var bookMedia in ViewModel.GetPoliceReportAccidentResponse.BookingMedias)
                    {
                        if (bookMedia.Key == "AccidentalDamageAccidentNote")
                        {
                            foreach (var accidentPhotoItem in bookMedia.Value)
                            {
                                // Incremented before use, so starting from 0 the photos get
                                // PhotoNo 1, 2, 3 in the order returned.
                                i = i + 1;
                                // Loaded photos show through their stored URL and leave FileName
                                // unset, so Save does not post them again.
                                ViewModel.AccidentReportNotePhotos.Add(new AzureBlobStorageModel()
                                {
                                    Id = accidentPhotoItem.Id,
                                    MediaTakenAtLocation = accidentPhotoItem.MediaTakenAtLocation,
                                    MediaCategoryKeyName = accidentPhotoItem.MediaCategoryKeyName,
                                    FilePath = accidentPhotoItem.MediaUrl,
                                    ImageUrl = accidentPhotoItem.MediaUrl,
                                    PhotoNo = i,
                                });
                            }
                        }
                    }

                }
                else
                {
                    if (response is not null && response.Messages is not null && response.Messages.Any())
                    {
                        // Only the first message is shown.
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "GetAccidentPoliceReport", JsonHelper.ToJson(new { ViewModel.GetPoliceReportAccidentResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the loader for callers too, for example after OnChangeServices has set
                // it.
                ViewModel.Loader = false;
            }

        }

        /// <summary>
        /// Fills the slot item from the picked files. It has no try/catch, so read or upload errors
        /// propagate to the caller.
        /// </summary>
        public async Task OnAccidentReportNoteHandler(FileSelectEventArgs args, AzureBlobStorageModel item)
        {
            // One id for the whole selection. If several files are picked, each overwrites item's
            // fields, so the last accepted file ends up in item.
            var fileId = Guid.NewGuid().ToString();
            foreach (var file in args.Files)
            {
                // The comparison ignores case. Any other extension, including ".jpeg", is skipped
                // without a message.
                if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".png")
                {
                    const string format = "image/*";
                    item.ImageLoader = true;

                    // Buffers the whole file. ReadExactlyAsync throws if the stream ends before
                    // the buffer is full.
                    var imageData = new byte[file.Stream.Length];
                    await file.Stream.ReadExactlyAsync(imageData);
                    item.BookingId = Convert.ToInt32(GetBookingByIdResponse.Id);
                    // A base64 data URL lets the new image preview before it has a stored URL.
                    item.ImageUrl = "data:" + format + ";base64," + Convert.ToBase64String(imageData);
                    item.FileName = file.Name;
                    item.FileId = fileId;
                    // Holds the extension, such as ".png", which is also what the blob upload
                    // receives.
                    item.FileMimeType = file.Extension;
                    item.MediaTakenAtLocation = "AccidentalDamageAccidentNote";
                    item.MediaCategoryKeyName = "AccidentalDamageAccidentNote";
                    item.IfAddNewToExistingKey = true;
                    item.ImageLoader = false;
                    // Adds the next empty slot numbered after this one; picking into slot 2 adds
                    // slot 3. It is added before the upload finishes.
                    ViewModel.AccidentReportNotePhotos.Add(new AzureBlobStorageModel()
                    {
                        PhotoNo = item.PhotoNo + 1
                    });
                    // Only the file goes to blob storage here. The media record is posted later by
                    // Save, for slots that have a FileName.
                    item.FilePath = await ImageHelper.UploadFileToBlobAsync(ViewModel.FolderNameAsBookingNo, item.FileId, item.FileName, imageData, item.FileMimeType, ProductEnvironment);
                }
            }
        }


        /// <summary>
        /// Remove the Report Note Photo.
        /// </summary>
        /// <param name="item">The item</param>
        /// <returns>The Task Action Result.</returns>
        public async Task RemoveAccidentReportNotePhoto(AzureBlobStorageModel item)
        {
            // Declared outside the try so the catch can log it.
            var removeBookingMediaRequest = new BaseModel();
            try
            {
                // Clearing FileName makes Save skip this slot. The slot itself stays in the list.
                item.ImageUrl = null;
                item.FileName = null;
                item.FileId = null;
                // A positive Id marks media already stored on the server, so only such media is
                // deleted there.
                if (item.Id > 0)
                {
                    removeBookingMediaRequest.Id = item.Id;
                    removeBookingMediaRequest.PageName = ViewModel.PageName;
                    removeBookingMediaRequest.ActionName = "Delete";
                    await CommonService.RemoveBookingMedia<bool>(removeBookingMediaRequest);
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "RemoveAccidentPhoto", JsonHelper.ToJson(new { removeBookingMediaRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
    
        /// <summary>
        /// Perform on Upload Image Blob.
        /// </summary>
        /// <param name="blobFilePropertiesModel">The blobFilePropertiesModel</param>
        public async Task UploadImageBlob(BlobFilePropertiesModel blobFilePropertiesModel)
        {
            try
            {
                // Uploads the file and then posts its media record at once, rather than waiting
                // for Save.
                var filePath = await this.ImageHelper.UploadFileToBlobAsync(blobFilePropertiesModel.FolderNameAsBookingNo,
                    blobFilePropertiesModel.FileId, blobFilePropertiesModel.FileName, blobFilePropertiesModel.FileData,
                    blobFilePropertiesModel.FileExtension, ProductEnvironment);

                var uploadImageRequest = new AzureBlobStorageModel
                {
                    BookingId = GetBookingByIdResponse.Id,
                    FileName = blobFilePropertiesModel.FileName,
                    MediaTakenAtLocation = blobFilePropertiesModel.MediaTakenAtLocation,
                    FileId = blobFilePropertiesModel.FileId,
                    FilePath = filePath,
                    MediaCategoryKeyName = blobFilePropertiesModel.MediaCategoryKeyName,
                    IfAddNewToExistingKey = blobFilePropertiesModel.IfAddNewToExistingKey,
                    MediaUserType = string.Empty
                };
                await this.CommonService.PostToUploadFile<AzureBlobStorageModel>(uploadImageRequest);
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "UploadImageBlob", JsonHelper.ToJson(new { blobFilePropertiesModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Perform Action on Save.
        /// </summary>
        public async Task Save()
        {
            try
            {
                // Stamps the booking id and action onto the loaded report before posting it back.
                ViewModel.Loader = true;
                ViewModel.GetPoliceReportAccidentResponse.BookingId = GetBookingByIdResponse.Id;
                ViewModel.GetPoliceReportAccidentResponse.PageName = ViewModel.PageName;
                ViewModel.GetPoliceReportAccidentResponse.ActionName = "PostAccidentPoliceReport";
                var response = await AccidentDamageService.PostAccidentPoliceReport<bool>(ViewModel.GetPoliceReportAccidentResponse);
                // Photos are posted only after the report succeeds. An exception partway through
                // the loop is caught, and the remaining photos are not posted.
                if (response is not null && response.Succeeded)
                {
                    foreach (var accidentReport in ViewModel.AccidentReportNotePhotos)
                    {
                        // Posts only the slots that hold a picked, unremoved file.
                        if (!string.IsNullOrEmpty(accidentReport.FileName))
                        {
                            await CommonService.PostToUploadFile<AzureBlobStorageModel>(accidentReport);
                        }
                    }
                    // Leaves edit mode and reloads, so the saved photos come back with their
                    // stored URLs.
                    await OnChangeServicesClose();
                }
                else
                {
                    // On failure, shows only the first message, if there is one.
                    if (response is not null && response.Messages is not null && response.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    "PostAccidentPoliceReport", JsonHelper.ToJson(new { ViewModel.GetPoliceReportAccidentResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        #endregion

    }
}
