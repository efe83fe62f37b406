/*
 * Code-behind for a Blazor page that lists, adds, edits and deletes replacement mobility records
 * for one booking, and attaches an invoice file to a record. On initialisation it creates the
 * display helper and loads the list through the replacement mobility service. addNewRecord and
 * EditReplacementMobility fill the shared form model, the three plate fields and the upload model,
 * then open the form by setting addUpdateRecord. addUpdateNewRecord validates the input, builds
 * the plate and phone values, updates or creates the record, uploads any selected invoice under
 * the record id, reloads the list and closes the form. Record and invoice deletes are two steps:
 * one method stores the target and shows a confirmation dialog, and the callback it wires runs the
 * service call once the user confirms.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.RegularExpressions;
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;

namespace Fleet.Pages.FleetBookings;
public class ReplacementMobilityBase : ComponentBase
{
    #region [Variable]
    /// <summary>
    /// Rows shown in the list; replaced as a whole by each LoadAllMobility call.
    /// </summary>
    protected List<ReplacementMobilityModel> replacementMobilityModels = new List<ReplacementMobilityModel>();
    /// <summary>
    /// Record currently bound to the add/edit form; the date handlers, the save path and the
    /// invoice delete all read or write this same instance.
    /// </summary>
    protected ReplacementMobilityModel replacementMobilityModel = new ReplacementMobilityModel();
    /// <summary>
    /// Record waiting for the user to confirm deletion, set by Delete and consumed by
    /// DeletUserResponse.
    /// </summary>
    public ReplacementMobilityModel modelDeleteObject { get; set; } = new();
    private string pageName { get; set; } = "Replacement Mobility";
    /// <summary>
    /// Record whose invoice is waiting for delete confirmation, set by DeleteInvoice and consumed
    /// by DeletedInvoice.
    /// </summary>
    public ReplacementMobilityModel deleteReplacementMobilityModel { get; set; } = new ReplacementMobilityModel();
    private int PageNumber { get; set; } = 1;
    [Inject]
    public GlobalValueState ValueStateManagement { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }
    [Inject]
    private IMetaDataService MetaDataService { get; set; }
    [Inject]
    private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }
    [Inject]
    public Microsoft.Extensions.Logging.ILogger<ReplacementMobilityBase> Logger { get; set; }
    [Inject]
    private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
    [Inject]
    private IReplacementMobilityService ReplacementMobilityService { get; set; }
    /// <summary>
    /// Created in OnInitializedAsync, so it is null until then; every use goes through ?. and shows
    /// nothing while it is null.
    /// </summary>
    private DisplayHelper DisplayHelper { get; set; }
    /// <summary>
    /// True while the add/edit form is open.
    /// </summary>
    protected bool addUpdateRecord;
    /// <summary>
    /// The plate is edited as three parts, joined with "-" on save and split on "-" on edit.
    /// </summary>
    protected string CarPlateNo1 = string.Empty;
    protected string CarPlateNo2 = string.Empty;
    [Required(ErrorMessageResourceName = "enterValidLicensePlateNumber", ErrorMessageResourceType = typeof(ResourceValidation))]
    protected string CarPlateNo3 = string.Empty;
    public List<MetaDataModel> ReplacementCarTypes = new List<MetaDataModel>();
    protected bool Loader { get; set; } = false;
    [Parameter]
    public string BookingId { get; set; }
    /// <summary>
    /// 1048576 bytes is 1024 × 1024, i.e. 1 MiB.
    /// </summary>
    protected int MaxFileSize { get; set; } = 1048576;
    /// <summary>
    /// Prefixed to the contact number on save and stripped again on edit or on a failed create, so
    /// the form field never shows it.
    /// </summary>
    protected string contryCode = "49";
    protected Dictionary<string, string> contryCodes;
    protected List<string> AllowedExtensions { get; set; } = new List<string> { ".docx", ".pdf", ".jpg" };
    public EventCallback<bool> UserResponse { get; set; }
    public bool IsDeleteConfirmDialogVisible { get; set; } = false;
    protected DateTime Min = new DateTime(1990, 1, 1, 8, 15, 0);
    protected DateTime Max = new DateTime(2025, 1, 1, 19, 30, 45);
    public UploadReplacementMobilityInvoiceModel uploadReplacementMobilityInvoiceModel = new UploadReplacementMobilityInvoiceModel();
    public EventCallback<bool> UserDeleteInvocie { get; set; }
    public bool InvoiceDeleteConfirmDialogVisible { get; set; } = false;
    /// <summary>
    /// Shared request context for Load and Edit; each caller overwrites ActionName and PageName
    /// before use.
    /// </summary>
    private BaseModel baseModel = new BaseModel();
    #endregion
    #region [Functions]
    protected override async Task OnInitializedAsync()
    {
        try
        {
            DisplayHelper = new DisplayHelper(LocalizerComman);
            // The single entry maps the displayed "+49" to the same digits held in contryCode.
            contryCodes = new Dictionary<string, string>
            {
                {"+49","49" }
            };
            await LoadAllMobility();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { BookingId = BookingId }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
    }
    protected async Task LoadAllMobility()
    {
        try
        {
            Loader = true;
            baseModel.ActionName = "Load";
            baseModel.PageName = pageName;
            PaginatedResult<ReplacementMobilityModel> replacementModelResult = await ReplacementMobilityService.GetAll<ReplacementMobilityModel>(baseModel, this.BookingId);
            // If the service returns no result, the dereference throws into the catch below, which
            // logs it and keeps the previous list.
            replacementMobilityModels = replacementModelResult.Data;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { BookingId = BookingId }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }
    protected async Task addNewRecord()
    {
        // Car types are fetched before the form opens; failures are handled inside, so the form
        // still opens with whatever list was loaded before.
        await GetReplacementCarTypes();
        // Clears the plate parts so values from the previously edited record do not carry over
        // into the new one.
        CarPlateNo1 = string.Empty; CarPlateNo2 = string.Empty; CarPlateNo3 = string.Empty;
        replacementMobilityModel = new ReplacementMobilityModel();
        uploadReplacementMobilityInvoiceModel = new UploadReplacementMobilityInvoiceModel();
        addUpdateRecord = true;
    }
    protected void closeNewRecord()
    {
        addUpdateRecord = false;
    }
    /// <summary>
    /// RentingDays is the whole-day part of end minus start, truncated toward zero: 1 Jan 10:00 to
    /// 3 Jan 09:00 is 1 day 23 hours, giving 1. An end before the start gives a negative value, and
    /// clearing either date sets it to 0.
    /// </summary>
    protected void StartDateChangeHandler(DateTime? theUserInput)
    {
        replacementMobilityModel.StartDateAndtimeOfRent = theUserInput;
        if (replacementMobilityModel.StartDateAndtimeOfRent.HasValue && replacementMobilityModel.EndDateAndTimeofRent.HasValue)
        {
            TimeSpan TimeDifference = Convert.ToDateTime(replacementMobilityModel.EndDateAndTimeofRent) - Convert.ToDateTime(replacementMobilityModel.StartDateAndtimeOfRent);
            replacementMobilityModel.RentingDays = TimeDifference.Days;
        }
        else
        {
            replacementMobilityModel.RentingDays = 0;
        }
    }
    /// <summary>
    /// Same calculation as StartDateChangeHandler, triggered from the end picker, so RentingDays
    /// stays current whichever date changes last.
    /// </summary>
    protected void EndDateChangeHandler(DateTime? theUserInput)
    {
        replacementMobilityModel.EndDateAndTimeofRent = theUserInput;
        if (replacementMobilityModel.StartDateAndtimeOfRent.HasValue && replacementMobilityModel.EndDateAndTimeofRent.HasValue)
        {
            TimeSpan TimeDifference = Convert.ToDateTime(replacementMobilityModel.EndDateAndTimeofRent) - Convert.ToDateTime(replacementMobilityModel.StartDateAndtimeOfRent);
            replacementMobilityModel.RentingDays = TimeDifference.Days;
        }
        else
        {
            replacementMobilityModel.RentingDays = 0;
        }
    }
    protected async Task addUpdateNewRecord()
    {
        try
        {
            // Set before validation; the early returns below still pass through finally, which
            // resets it.
            Loader = true;
            // Checks run in order: plate, dates, mileage, phone characters, phone length. The
            // first failure shows a warning and returns, and nothing is saved.
            if ((CarPlateNo1 == null || CarPlateNo1 == string.Empty) || (CarPlateNo2 == null || CarPlateNo2 == string.Empty) || (CarPlateNo3 == null || CarPlateNo3 == string.Empty))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(LocalizerComman["enterCarPlateno"]));
                return;
            }
            // Both dates are nullable, so the lifted comparison is false when either is missing,
            // and missing dates pass this check.
            if (replacementMobilityModel.EndDateAndTimeofRent < replacementMobilityModel.StartDateAndtimeOfRent)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(LocalizerComman["notLessThenEndDate"]));
                return;
            }
            if (replacementMobilityModel.MileageOnEnd < replacementMobilityModel.MileageOnStart)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(LocalizerComman["notLessThenMileage"]));
                return;
            }
            // Only ASCII digits are allowed, so a number typed with a leading "+" or spaces is
            // rejected here.
            if (replacementMobilityModel.ContactNumber != null && !IsDigitsOnly(replacementMobilityModel.ContactNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(LocalizerComman["minPhoneLenght"]));
                return;
            }
            // Fewer than 9 digits is rejected, for example "15112345" (8 digits); the warning key
            // is the same one used for the digit check.
            if (replacementMobilityModel.ContactNumber != null && replacementMobilityModel.ContactNumber.Length < 9)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(LocalizerComman["minPhoneLenght"]));
                return;
            }
            // For parts "B", "AB" and "1234" the stored plate is "B-AB-1234", which
            // EditReplacementMobility later splits back on "-".
            replacementMobilityModel.CarPlateNumber = CarPlateNo1.Trim() + "-" + CarPlateNo2.Trim() + "-" + CarPlateNo3.Trim();
            // "1511234567" is stored as "491511234567"; EditReplacementMobility removes the first
            // two characters again.
            if (!string.IsNullOrEmpty(replacementMobilityModel.ContactNumber))
                replacementMobilityModel.ContactNumber = contryCode + replacementMobilityModel.ContactNumber;

            // TotalMileage is set only when an end reading exists: start 12000 and end 12350 give
            // 350; otherwise the existing value is kept.
            if (replacementMobilityModel.MileageOnEnd > 0)
            {
                replacementMobilityModel.TotalMileage = replacementMobilityModel.MileageOnEnd - replacementMobilityModel.MileageOnStart;
            }
            // A null BookingId converts to 0, and a non-numeric one throws into the catch below.
            replacementMobilityModel.BookingId = Convert.ToInt32(BookingId);
            // An Id above zero means the record already exists and is updated; otherwise it is
            // created.
            if (replacementMobilityModel.Id > 0)
            {
                var putResult = await ReplacementMobilityService.Put<int>(replacementMobilityModel);
                // Whether or not the update succeeds, control continues to the invoice upload and
                // reload below.
                if (putResult.Succeeded)
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["successfullyUpdatedReplacement"]));
                else if (putResult.Messages != null && putResult.Messages.Any())
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(putResult.Messages[0]));
            }
            else
            {
                var postResult = await ReplacementMobilityService.Post<int>(replacementMobilityModel);
                if (postResult.Succeeded)
                {
                    // The new id is kept on the form model because the invoice upload below needs
                    // it.
                    replacementMobilityModel.Id = postResult.Data;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["successfullyAddedReplacement"]));
                }
                else
                {
                    if (postResult.Messages != null && postResult.Messages.Any())
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(postResult.Messages[0]));
                    // Removes the prefix added above so the form shows the number as typed, and a
                    // retry does not prefix it twice: "491511234567" becomes "1511234567".
                    if (!string.IsNullOrEmpty(replacementMobilityModel.ContactNumber))
                        replacementMobilityModel.ContactNumber = replacementMobilityModel.ContactNumber.Remove(0, contryCode.Length);
                    return;
                }
            }
            // Runs after the save because the invoice is linked by the record id, which exists
            // only once the record has been saved.
            await UploadReplacementMobilityInvoice(replacementMobilityModel.Id);
            await LoadAllMobility();
            // The form closes only after the upload and reload; an exception anywhere above leaves
            // it open.
            addUpdateRecord = false;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetReplacementCarTypes", JsonHelper.ToJson(new { BookingId = BookingId }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }
    /// <summary>
    /// Returns true only if every character is '0' through '9'; an empty string returns true and is
    /// then rejected by the length check.
    /// </summary>
    private bool IsDigitsOnly(string str)
    {
        foreach (char c in str)
        {
            if (c < '0' || c > '9')
                return false;
        }
        return true;
    }
    /// <summary>
    /// Does not delete anything itself: it remembers the record, shows the invoice confirmation
    /// dialog and wires DeletedInvoice as the dialog's answer callback.
    /// </summary>
    public async Task DeleteInvoice(ReplacementMobilityModel deleteObject)
    {
        try
        {
            deleteReplacementMobilityModel = deleteObject;
            InvoiceDeleteConfirmDialogVisible = true;
            UserDeleteInvocie = EventCallback.Factory.Create<bool>(this, DeletedInvoice);
            StateHasChanged();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Delete", JsonHelper.ToJson(new { modelDeleteObject = deleteObject }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
    }
    /// <summary>
    /// Hides the dialog first. On confirmation it deletes through the service. On success it clears
    /// the invoice URL on the form model (replacementMobilityModel), not on the stored target, and
    /// resets the pending upload.
    /// </summary>
    protected async Task DeletedInvoice(bool isConfirmed)
    {
        try
        {
            InvoiceDeleteConfirmDialogVisible = false;
            Loader = true;
            if (isConfirmed)
            {
                // Uses the Delete overload that also receives the record id as a string, unlike
                // the one-argument overload used for whole-record deletion.
                var result = await ReplacementMobilityService.Delete<int>(deleteReplacementMobilityModel, deleteReplacementMobilityModel.Id.ToString());
                if (result.Succeeded)
                {
                    replacementMobilityModel.ReplacementMobilityInvoiceUrl = null;
                    uploadReplacementMobilityInvoiceModel = new UploadReplacementMobilityInvoiceModel();
                }
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetReplacementCarTypes", JsonHelper.ToJson(new { uploadReplacementMobilityInvoiceModel }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }
    /// <summary>
    /// Tags the pending upload with the record id and sends it only when a file was selected,
    /// meaning ChunkData was filled by OnSelectHandler; any message the service returns is shown as
    /// a warning.
    /// </summary>
    protected async Task UploadReplacementMobilityInvoice(int replacementId)
    {
        try
        {
            this.uploadReplacementMobilityInvoiceModel.ReplacementId = replacementId;
            if (uploadReplacementMobilityInvoiceModel.ChunkData != null)
            {
                IResult<int> result = await ReplacementMobilityService.UploadInvoice<int>(uploadReplacementMobilityInvoiceModel);
                if (result.Messages != null && result.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                }
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetReplacementCarTypes", JsonHelper.ToJson(new { uploadReplacementMobilityInvoiceModel }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
    }
    /// <summary>
    /// Asks the metadata service for the "ReplacementCarType" list and replaces ReplacementCarTypes
    /// with its Data; this method does not touch Loader.
    /// </summary>
    protected async Task GetReplacementCarTypes()
    {
        try
        {
            MetaDataBaseModel metaDataBaseModel = new MetaDataBaseModel();
            metaDataBaseModel.PageName = pageName;
            metaDataBaseModel.ActionName = "GetReplacementCarTypes";
            metaDataBaseModel.MetaDataName = "ReplacementCarType";
            PaginatedResult<MetaDataModel> result = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
            ReplacementCarTypes = result.Data;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetReplacementCarTypes", JsonHelper.ToJson(new { BookingId = BookingId }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
    }
    /// <summary>
    /// Resets the pending upload, reloads car types, fetches the record by id and fills the form
    /// fields from it. A plate with fewer than two "-" makes the index below throw, so the form
    /// stays closed and an error message is shown.
    /// </summary>
    protected async Task EditReplacementMobility(int replacementId)
    {
        try
        {
            Loader = true;
            baseModel.PageName = pageName;
            baseModel.ActionName = "EditReplacementMobility";
            uploadReplacementMobilityInvoiceModel = new UploadReplacementMobilityInvoiceModel();
            await GetReplacementCarTypes();
            replacementMobilityModel = new ReplacementMobilityModel();
            IResult<ReplacementMobilityModel> model = await ReplacementMobilityService.GetById<ReplacementMobilityModel>(baseModel, replacementId.ToString());
            replacementMobilityModel = model.Data;
            string[] carPlateNo = replacementMobilityModel.CarPlateNumber.Split("-");
            CarPlateNo1 = carPlateNo[0]; CarPlateNo2 = carPlateNo[1]; CarPlateNo3 = carPlateNo[2];

            if (!string.IsNullOrEmpty(replacementMobilityModel.ContactNumber))
                replacementMobilityModel.ContactNumber = replacementMobilityModel.ContactNumber.Remove(0, 2);
            addUpdateRecord = true;
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeletUserResponse", JsonHelper.ToJson(new { modelDeleteObject = modelDeleteObject }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }

    }
    /// <summary>
    /// Stores the record and shows the delete confirmation; the deletion itself happens in
    /// DeletUserResponse when the dialog invokes the wired callback.
    /// </summary>
    public async Task Delete(ReplacementMobilityModel deleteObject)
    {
        try
        {
            modelDeleteObject = deleteObject;
            IsDeleteConfirmDialogVisible = true;
            UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
            StateHasChanged();
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Delete", JsonHelper.ToJson(new { modelDeleteObject = deleteObject }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }

    }
    /// <summary>
    /// Hides the dialog first. Only on confirmation does it tag the stored record with page and
    /// action names and delete it. On success it reloads the list before showing the success
    /// message.
    /// </summary>
    protected async Task DeletUserResponse(bool isConfirmed)
    {
        try
        {
            IsDeleteConfirmDialogVisible = false;
            Loader = true;
            if (isConfirmed)
            {
                modelDeleteObject.PageName = pageName;
                modelDeleteObject.ActionName = "Delete";
                var result = await ReplacementMobilityService.Delete<int>(modelDeleteObject);
                if (result.Succeeded)
                {
                    await LoadAllMobility();
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["successfullyDeletedReplacement"]));
                }
                else if (result.Messages != null && result.Messages.Any())
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                }
            }
        }
        catch (Exception ex)
        {
            Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeletUserResponse", JsonHelper.ToJson(new { modelDeleteObject = modelDeleteObject }));
            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
        }
        finally
        {
            Loader = false;
        }
    }
    /// <summary>
    /// Reads each selected file fully into memory as a single chunk with id "1". The loop
    /// overwrites the same model, so only the last file is kept. FileMimeType receives the
    /// extension, for example ".pdf".
    /// </summary>
    protected async Task OnSelectHandler(FileSelectEventArgs args)
    {
        string fileId = Guid.NewGuid().ToString();
        foreach (var file in args.Files)
        {
            // The buffer is sized from the stream length, and ReadExactlyAsync either fills it
            // completely or throws.
            byte[] buffer = new byte[file.Stream.Length];
            await file.Stream.ReadExactlyAsync(buffer);
            uploadReplacementMobilityInvoiceModel.ChunkData = buffer;
            uploadReplacementMobilityInvoiceModel.OriginalChunkId = "1";
            uploadReplacementMobilityInvoiceModel.ChunkId = "1";
            uploadReplacementMobilityInvoiceModel.FileId = fileId;
            uploadReplacementMobilityInvoiceModel.FileMimeType = file.Extension;
            uploadReplacementMobilityInvoiceModel.FileName = file.Name;
            uploadReplacementMobilityInvoiceModel.Size = buffer.Length;
            uploadReplacementMobilityInvoiceModel.ActionName = "Upload invoice";
            uploadReplacementMobilityInvoiceModel.PageName = pageName;
        }
    }
    /// <summary>
    /// Removing a file discards the whole pending upload, including the target id, which is set
    /// again on the next upload.
    /// </summary>
    protected void HandleRemoveFiles(FileSelectEventArgs args)
    {
        uploadReplacementMobilityInvoiceModel = new UploadReplacementMobilityInvoiceModel();
    }
    /// <summary>
    /// Accepts one to three letters or digits and stores them in upper case, for example "ab1"
    /// becomes "AB1"; any other input, such as "ab-", empties the first plate part.
    /// </summary>
    protected void ValidateCarPlateNumber1(string value)
    {
        Regex regex = new Regex("^[A-Za-z0-9]{1,3}$", RegexOptions.IgnoreCase);
        if (regex.IsMatch(value))
        {
            if (value.Length == 3)
            {
                string input1 = value.Substring(0, 2).ToUpper();
                char input2 = char.ToUpper(value[2]);
                CarPlateNo1 = input1 + input2;
            }
            else
            {
                CarPlateNo1 = value.ToUpper();
            }

        }
        else
        {
            CarPlateNo1 = string.Empty;
        }
    }
    /// <summary>
    /// Same rule as ValidateCarPlateNumber1, applied to the second plate part.
    /// </summary>
    protected void ValidateCarPlateNumber2(string value)
    {
        Regex regex = new Regex("^[A-Za-z0-9]{1,3}$", RegexOptions.IgnoreCase);
        if (regex.IsMatch(value))
        {
            if (value.Length == 3)
            {
                string input1 = value.Substring(0, 2).ToUpper();
                char input2 = char.ToUpper(value[2]);
                CarPlateNo2 = input1 + input2;
            }
            else
            {
                CarPlateNo2 = value.ToUpper();
            }
        }
        else
        {
            CarPlateNo2 = string.Empty;
        }
    }
    /// <summary>
    /// Accepts one to four letters or digits, optionally followed by one letter from the set in the
    /// pattern, case-insensitive. "1234e" becomes "1234E". "12345" fails because the fifth
    /// character is not in the set, so the third plate part is emptied.
    /// </summary>
    protected void ValidateCarPlateNumber3(string value)
    {
        Regex regex = new Regex("^[A-Za-z0-9]{1,4}[EHESTGZ]?$", RegexOptions.IgnoreCase);
        if (regex.IsMatch(value))
        {
            if (value.Length == 5)
            {
                string input1 = value.Substring(0, 4).ToUpper();
                char input2 = char.ToUpper(value[4]);
                CarPlateNo3 = input1 + input2;
            }
            else
            {
                CarPlateNo3 = value.ToUpper();
            }
        }
        else
        {
            CarPlateNo3 = string.Empty;
        }
    }
    #endregion
}
