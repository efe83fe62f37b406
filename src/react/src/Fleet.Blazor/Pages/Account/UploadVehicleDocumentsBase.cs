/*
 * Backs a vehicle's document page: it uploads files for the vehicle, lists and deletes its stored
 * documents, shows booking invoice and refuel history, and opens the checklist documents of one
 * booking. Initialization loads the booking checklist list and then the refuel history. The two
 * grids page their data through ReadItems and ReadHistoryItems, which set the shared paging fields
 * and call the load methods. Selected files build up in memory on uploadVehicleDocumentModel until
 * Save posts them and then resets both the model and its edit context. Every service call goes
 * through the one baseModel, whose PageName and ActionName each call overwrites before use.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;

namespace Fleet.Pages.Account
{
    public class UploadVehicleDocumentsBase : ComponentBase
    {
        #region Inject
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IBookingCheckListDocumentService BookingCheckListDocumentService { get; set; }
        [Inject] private IVehicleDocumentService VehicleDocumentService { get; set; }
        [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; }
        [Inject] public ILogger<UploadVehicleDocumentsBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        /// <summary>
        /// Route value sent as a string to every service call; only Save converts it to an int.
        /// </summary>
        [Parameter] public string VehicleId { get; set; }
        #endregion
        protected bool Loader = true;
        /// <summary>
        /// Starts true so the checklist area shows as loading until the first GetCheckListDocuments
        /// call finishes.
        /// </summary>
        protected bool LoaderDocument = true;
        private readonly string pageName = "UploadVehicleDocuments";
        /// <summary>
        /// One busy flag shared by all load, upload and save methods; whichever method finishes
        /// first clears it, even if another call is still running.
        /// </summary>
        protected bool PageProcessing = true;
        protected List<UploadVehicleDocumentModel> uploadVehicleDocuments = new List<UploadVehicleDocumentModel>();
        /// <summary>
        /// Rebind is called after a successful save or delete so the grid asks for its data again.
        /// </summary>
        protected TelerikGrid<UploadVehicleDocumentModel> GridRef { get; set; } = new();
        /// <summary>
        /// The document grid pages with PageNumber and PageSize, and the invoice history grid with
        /// PageInvoiceNumber and PageInvoiceSize; the read handlers widen a size for a filtered
        /// read and then set it back.
        /// </summary>
        protected int PageNumber { get; set; } = 1;
        protected int PageSize { get; set; } = ConstantVariables.PageSize;
        protected int PageInvoiceNumber { get; set; } = 1;
        protected int PageInvoiceSize { get; set; } = ConstantVariables.PageSize;
        [CascadingParameter] public DialogFactory Dialogs { get; set; }
        /// <summary>
        /// Collects the files chosen for upload; Save replaces it with a new instance after a
        /// successful post, so editContext must be rebuilt around the new object.
        /// </summary>
        protected UploadVehicleDocumentModel uploadVehicleDocumentModel = new UploadVehicleDocumentModel();

        protected List<BookingInvoiceHistoryModel> bookingInvoiceHistoryModels = new();
        protected List<BookingRefuelInvoiceHistoryModel> bookingRefuelInvoiceHistoryModels = new List<BookingRefuelInvoiceHistoryModel>();
        protected List<VehicleBookingCheckListDocumentModel> vehicleBookingCheckListDocumentModels = new();
        protected List<BookingCheckListDocumentResponseModel> bookingCheckListDocumentResponseModels = new();

        /// <summary>
        /// OnSelectHandler checks extensions with its own literal comparisons, not this list, so
        /// adding a type here alone does not let it pass that check.
        /// </summary>
        protected List<string> AllowedExtensions { get; set; } = new List<string>() {
            ".png",
            ".jpg",
            ".jpeg",
            ".pdf",
            ".docx",
            ".xlsx",
            ".csv",
            ".txt"
        };
        /// <summary>
        /// Built in OnInitializedAsync and null before then, which is why every use goes through ?.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Server-side record counts, kept from the most recent load and used as the grid totals
        /// for unfiltered reads.
        /// </summary>
        protected int TotalRecord { get; set; }
        protected int TotalInvoiceRecord { get; set; }

        /// <summary>
        /// Callback for the delete confirmation dialog; Delete binds it to DeleteDocument.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        private int? BookingId { get; set; } = null;
        /// <summary>
        /// True shows the booking list; DocumentList sets it false to show one booking's checklist
        /// documents, and close sets it back.
        /// </summary>
        public bool BookingDocumentList = true;
        #region BaseModel
        /// <summary>
        /// Shared request context: Delete sets Id here, and no other method changes Id, so the
        /// value is still present when DeleteDocument runs after the dialog answer.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        #endregion

        #region OnInitializedAsync
        /// <summary>
        /// DisplayHelper and the UploadDetails list are set up before any load, because the catch
        /// blocks use DisplayHelper and OnSelectHandler adds to the list. The EditContext must wrap
        /// the same model instance the upload methods change.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            GridRef = new TelerikGrid<UploadVehicleDocumentModel>();
            DisplayHelper = new DisplayHelper(LocalizerComman);
            uploadVehicleDocumentModel.UploadDetails = new List<UploadDetails>();
            editContext = new EditContext(uploadVehicleDocumentModel);
            // The two loads run one after the other, so the checklist list arrives before the
            // refuel history request starts.
            await GetCheckListDocuments();
            await Load();
        }
        #endregion

        #region Load
        /// <summary>
        /// Fetches only the refuel invoice history; the documents and the booking invoice history
        /// arrive through the grid read handlers.
        /// </summary>
        public async Task Load()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";

                var getBookingRefuelInvoiceHistoryData = await CompanyVehicleService.GetBookingRefuelInvoiceHistory<BookingRefuelInvoiceHistoryModel>(baseModel, VehicleId);
                bookingRefuelInvoiceHistoryModels = getBookingRefuelInvoiceHistoryData.Data;
            }
            catch (Exception exception)
            {
                // A failure is logged and shown as a notification without rethrowing, so the
                // refuel list keeps its previous contents.
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { VehicleId, uploadVehicleDocuments, bookingInvoiceHistoryModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        #endregion

        #region LoadVehicleDocuments
        /// <summary>
        /// Fetches one page of the vehicle's documents, sending PageNumber and PageSize as strings,
        /// and stores the rows and the server total. Errors are handled here and not rethrown, so
        /// ReadItems then serves whatever list was there before.
        /// </summary>
        public async Task LoadVehicleDocuments()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadVehicleDocuments";

                var getUploadVehicleDocumentsData = await VehicleDocumentService.GetById<UploadVehicleDocumentModel>(baseModel, VehicleId, PageNumber.ToString(), PageSize.ToString());
                uploadVehicleDocuments = getUploadVehicleDocumentsData.Data;

                TotalRecord = getUploadVehicleDocumentsData.TotalCount;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { VehicleId, uploadVehicleDocuments, bookingInvoiceHistoryModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        #endregion

        #region LoadInvoiceHistory
        /// <summary>
        /// Same pattern as LoadVehicleDocuments, for booking invoice history with the invoice
        /// paging fields passed as ints.
        /// </summary>
        public async Task LoadInvoiceHistory()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadInvoiceHistory";

                var getBookingInvoiceHistoryData = await CompanyVehicleService.GetBookingInvoiceHistory<BookingInvoiceHistoryModel>(baseModel, VehicleId, PageInvoiceNumber, PageInvoiceSize);
                bookingInvoiceHistoryModels = getBookingInvoiceHistoryData.Data;

                TotalInvoiceRecord = getBookingInvoiceHistoryData.TotalCount;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { VehicleId, uploadVehicleDocuments, bookingInvoiceHistoryModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        #endregion

        #region OnSelectHandler
        /// <summary>
        /// For each chosen file, compares the lower-cased extension with the allowed set and reads
        /// the whole stream into memory as one completed chunk under a fresh GUID. Example:
        /// "Invoice.PDF" gives ".pdf" and is added, while "photo.gif" triggers a notification and
        /// is skipped, and the loop goes on with the other files.
        /// </summary>
        protected async Task OnSelectHandler(FileSelectEventArgs args)
        {
            try
            {
                PageProcessing = true;
                uploadVehicleDocumentModel.ActionName = "Upload invoice";
                uploadVehicleDocumentModel.PageName = pageName;

                foreach (var file in args.Files)
                {
                    var fileName = Guid.NewGuid().ToString();
                    if (file.Extension.ToLower() == ".jpg" || file.Extension.ToLower() == ".jpeg" || file.Extension.ToLower() == ".png" || file.Extension.ToLower() == ".pdf" || file.Extension.ToLower() == ".xlsx" || file.Extension.ToLower() == ".docx" || file.Extension.ToLower() == ".csv" || file.Extension.ToLower() == ".txt")
                    {
                        // The buffer is sized to the full stream length; ReadExactlyAsync throws
                        // if fewer bytes arrive, and the catch below handles that.
                        var BufferData = new byte[file.Stream.Length];
                        await file.Stream.ReadExactlyAsync(BufferData);

                        // Each file becomes one single-chunk entry ("1", completed). FileMimeType
                        // receives the extension string, such as ".pdf", and DocumentName keeps
                        // the original file name that HandleRemoveFiles later matches on.
                        uploadVehicleDocumentModel.UploadDetails.Add(new UploadDetails
                        {
                            ChunkData = BufferData,
                            OriginalChunkId = "1",
                            IsCompleted = true,
                            FileId = fileName,
                            FileMimeType = file.Extension,
                            DocumentName = file.Name
                        });
                        // Holds the name of the last accepted file, and Validate re-runs the
                        // model's rules against the now-filled model.
                        uploadVehicleDocumentModel.UploadFileName = file.Name;
                        editContext?.Validate();
                        BufferData = null;
                    }
                    else
                    {

                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["OnlydocxJpgPngPdfExcelFormatAllowed"]));
                    }
                    fileName = null;
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "UploadJobSheet", JsonHelper.ToJson(new { uploadVehicleDocumentModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        #endregion

        #region HandleRemoveFiles
        /// <summary>
        /// Removes entries by DocumentName, so removing one file also drops any other selected file
        /// with the same name. Once nothing is left, UploadFileName is cleared so the form no
        /// longer shows a chosen file.
        /// </summary>
        protected void HandleRemoveFiles(FileSelectEventArgs args)
        {
            foreach (var file in args.Files)
                uploadVehicleDocumentModel.UploadDetails.RemoveAll(b => b.DocumentName == file.Name);
            if (uploadVehicleDocumentModel.UploadDetails != null && uploadVehicleDocumentModel.UploadDetails.Count() == 0)
            {
                uploadVehicleDocumentModel.UploadFileName = null;
            }
        }
        #endregion

        #region Save
        protected async Task Save()
        {
            try
            {
                // Validate refreshes the validation messages, but its result is not checked; the
                // only thing that allows posting is a non-empty UploadDetails list.
                editContext?.Validate();
                PageProcessing = true;
                // Convert.ToInt32 turns a null string into 0 and throws FormatException on
                // non-numeric text, which the catch block reports.
                uploadVehicleDocumentModel.VehicleId = Convert.ToInt32(VehicleId);
                uploadVehicleDocumentModel.PageName = pageName;
                uploadVehicleDocumentModel.ActionName = "Post";

                // With no files selected nothing is sent and no message is shown.
                if (uploadVehicleDocumentModel.UploadDetails != null && uploadVehicleDocumentModel.UploadDetails.Count() > 0)
                {
                    var response = await VehicleDocumentService.Post<int>(uploadVehicleDocumentModel);
                    if (response.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["Successfullyuploadedallfiles"]));
                        uploadVehicleDocumentModel.UploadFileName = null;
                        // The model is replaced first and the EditContext rebuilt around it
                        // afterwards; the old context would still validate the discarded model.
                        uploadVehicleDocumentModel = new();
                        uploadVehicleDocumentModel.UploadDetails = new List<UploadDetails>();
                        GridRef?.Rebind();
                        editContext = new(uploadVehicleDocumentModel);
                        StateHasChanged();
                    }
                    else if (response is not null
                        && response.Messages is not null
                        && response.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(response.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { uploadVehicleDocumentModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Does not delete anything. It stores the id and action in baseModel, opens the
        /// confirmation dialog and points UserResponse at DeleteDocument. Example: Delete(42)
        /// leaves baseModel.Id = 42 until the user answers.
        /// </summary>
        public void Delete(int id)
        {
            try
            {
                baseModel.Id = id;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Delete";
                IsDeleteConfirmDialogVisible = true;
                UserResponse = EventCallback.Factory.Create<bool>(this, DeleteDocument);
                StateHasChanged();
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Delete), JsonHelper.ToJson(new { baseModel }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

        #region DeleteUserResponse
        /// <summary>
        /// The dialog is hidden for either answer, and the service is called only on confirmation,
        /// using the Id that Delete stored. On success a notification shows and the grid rebinds;
        /// on failure the first message shows as a validation notice.
        /// </summary>
        protected async Task DeleteDocument(bool isConfirmed)
        {
            try
            {
                this.IsDeleteConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    var response = await VehicleDocumentService.Delete<string>(baseModel, baseModel.Id);
                    if (response.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForDelete(response, "Vehicle document"));
                        GridRef?.Rebind();
                    }
                    else if (response is not null && !response.Succeeded && response.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                    }
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Delete), JsonHelper.ToJson(new { baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

        #region ReadItems
        /// <summary>
        /// Two modes. With filters it fetches every record in one request and lets
        /// ToDataSourceResult filter, sort and page in memory. Without filters it asks the server
        /// for the requested page and uses the server total.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var filterd = filter as CompositeFilterDescriptor;
                            var currentValue = (filterd.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var curMember = (filterd.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    // Example: TotalRecord 45 and a constant page size of 10 give PageSize 45, so
                    // page 1 holds all 45 rows; with TotalRecord 0 the size stays 10.
                    PageNumber = 1;
                    PageSize = Math.Max(TotalRecord, ConstantVariables.PageSize);
                    await LoadVehicleDocuments();
                    // The normal size is restored at once so the next unfiltered read pages
                    // normally again; TotalRecord has by now been refreshed by the wide load.
                    PageSize = ConstantVariables.PageSize;
                    var dataSourceResult = uploadVehicleDocuments.ToDataSourceResult(args.Request);
                    args.Data = dataSourceResult.Data;
                    args.Total = dataSourceResult.Total;
                }
                else
                {
                    PageNumber = args.Request.Page;
                    await LoadVehicleDocuments();
                    args.Data = uploadVehicleDocuments;
                    args.Total = TotalRecord;
                }

            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { VehicleId, uploadVehicleDocuments, bookingInvoiceHistoryModels }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

        #region ReadHistoryItems
        /// <summary>
        /// Same two-mode read as ReadItems, for the invoice history grid, using the invoice paging
        /// fields and TotalInvoiceRecord.
        /// </summary>
        protected async Task ReadHistoryItems(GridReadEventArgs args)
        {
            try
            {
                if (args.Request.Filters.Count > 0)
                {
                    foreach (var filter in args.Request.Filters)
                    {
                        if (filter.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var filterd = filter as CompositeFilterDescriptor;
                            var currentValue = (filterd.FilterDescriptors[0] as FilterDescriptor).Value.ToString();
                            var curMember = (filterd.FilterDescriptors[0] as FilterDescriptor).Member;
                        }
                    }
                    // Example: TotalInvoiceRecord 30 with a constant page size of 10 fetches all
                    // 30 invoices in one page before filtering in memory.
                    PageInvoiceNumber = 1;
                    PageInvoiceSize = Math.Max(TotalInvoiceRecord, ConstantVariables.PageSize);
                    await LoadInvoiceHistory();
                    PageInvoiceSize = ConstantVariables.PageSize;
                    var dataSourceResult = bookingInvoiceHistoryModels.ToDataSourceResult(args.Request);
                    args.Data = dataSourceResult.Data;
                    args.Total = dataSourceResult.Total;
                }
                else
                {
                    PageInvoiceNumber = args.Request.Page;
                    await LoadInvoiceHistory();
                    args.Data = bookingInvoiceHistoryModels;
                    args.Total = TotalInvoiceRecord;
                }

            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { VehicleId, uploadVehicleDocuments, bookingInvoiceHistoryModels }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

        #region checklist doucment
        /// <summary>
        /// Switches the view to one booking's checklist documents and loads them. A null bookingId
        /// becomes 0 through Convert.ToInt32. Any message in the result, whatever the outcome, is
        /// shown as a validation notification.
        /// </summary>
        protected async Task DocumentList(int? bookingId)
        {
            try
            {
                BookingDocumentList = false;
                LoaderDocument = true;

                BookingId = bookingId;
                baseModel.PageName = this.pageName;
                baseModel.ActionName = nameof(DocumentList);

                var getbookingCheckListDocumentData = await BookingCheckListDocumentService.GetByBookingId<BookingCheckListDocumentResponseModel>(baseModel, Convert.ToInt32(bookingId));

                bookingCheckListDocumentResponseModels = getbookingCheckListDocumentData.Data;

                if (getbookingCheckListDocumentData is not null && getbookingCheckListDocumentData.Messages is not null && getbookingCheckListDocumentData.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(getbookingCheckListDocumentData.Messages[0]));
                }

            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeletUserResponse", JsonHelper.ToJson(new { bookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Cleared in finally so the loading indicator goes away whether the fetch
                // succeeded or failed.
                LoaderDocument = false;
            }
        }

        /// <summary>
        /// Loads the vehicle's bookings that have checklist documents; it is called during
        /// initialization and again by close to refresh the list before it is shown.
        /// </summary>
        public async Task GetCheckListDocuments()
        {
            try
            {
                LoaderDocument = true;

                baseModel.PageName = this.pageName;
                baseModel.ActionName = nameof(GetCheckListDocuments);
                var getbookingCheckListDocumentData = await VehicleDocumentService.GetBookingDocuments<VehicleBookingCheckListDocumentModel>(baseModel, VehicleId);

                vehicleBookingCheckListDocumentModels = getbookingCheckListDocumentData.Data;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { VehicleId, uploadVehicleDocuments, bookingInvoiceHistoryModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {

                LoaderDocument = false;
            }
        }


        /// <summary>
        /// Created in OnInitializedAsync and recreated after every successful Save, so it always
        /// wraps the current uploadVehicleDocumentModel.
        /// </summary>
        protected EditContext editContext;
        /// <summary>
        /// Reloads the booking list before switching the view back, so the restored list reflects
        /// any change made while the detail view was open.
        /// </summary>
        protected async Task close()
        {
            await GetCheckListDocuments();
            BookingDocumentList = true;
        }

        #endregion
    }
}
