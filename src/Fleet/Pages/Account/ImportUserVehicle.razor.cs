/*
 * Lets a user pick an Excel file, send it to an import service for a company and optionally a
 * client, and list past import records in a Telerik grid. On start it reads the pricing model from
 * session storage and, only when it equals "Dynamic", loads the company's clients for a dropdown.
 * Choosing a client stores the ids and rebinds the grid, whose read handler fetches records from
 * the service or filters the cached list. File selection loads a whole file into the upload model,
 * and Save posts it and resets the model on success. Failures are logged and shown through the
 * shared notification component.
 */
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Blazored.SessionStorage;

namespace Fleet.Pages.Account
{
    public class ImportUserVehicleBase : ComponentBase
    {
        public List<MetaDataModel> IdentificationTypes = new List<MetaDataModel>();
        /// <summary>
        /// Bound to editContext, so whenever this model is replaced (as Save does) a new
        /// EditContext must be built over it, or validation keeps pointing at the old instance.
        /// </summary>
        public UploadVehicleDocumentModel uploadVehicleDocumentModel = new UploadVehicleDocumentModel();
        public IReadOnlyList<IBrowserFile>? SelectedFiles;

        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private ICompanyService CompanyService { get; set; }
        [Inject] private IImportUserVehicleService ImportVehicleService { get; set; }
        [Inject] public NavigationManager NavigationManager { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<ImportUserVehicleBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> Localizer { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }

        /// <summary>
        /// Cache of the records last returned by GetVehicleExcelRecords; ReadItems filters, sorts
        /// and pages this list in memory.
        /// </summary>
        public List<UserVehicleExcelImportResponseModel> VehicleExcelRecords = new();
        public List<GetAllCompanyForDropDownResponseModel> Clients { get; set; } = new();
        public int TotalRows { get; set; }
        protected EditContext? editContext;
        private string pageName = HeaderConstants.ImportUserAndVehicle;
        [Parameter] public int CompanyId { get; set; }
        /// <summary>
        /// Holds 0 when no client is chosen, because OnClientChanged maps a null selection to 0.
        /// </summary>
        public int ClientId;
        public bool IsDeleteConfirmDialogVisible { get; set; }
        /// <summary>
        /// Calling Rebind on the grid makes Telerik raise its read event again, which runs
        /// ReadItems.
        /// </summary>
        public TelerikGrid<UserVehicleExcelImportResponseModel> GridRef { get; set; } = new TelerikGrid<UserVehicleExcelImportResponseModel>();
        protected bool PageProcessing = true;
        /// <summary>
        /// The upload handler checks the same two extensions again, case-insensitively.
        /// </summary>
        protected List<string>? AllowedExtensions { get; set; } = new List<string>() { ".xlsx", ".xls" };
        public EventCallback<bool> UserResponse { get; set; }
        public string NavigationUrl { get; set; } = string.Empty;
        public string DownloadUploadedOriginalFileURL { get; set; } = string.Empty;
        protected bool IsDynamicPriceModel { get; set; }
        public string PricingModel { get; set; } = string.Empty;
        protected override void OnInitialized()
        {
            // Re-renders the page whenever the shared state object reports a change, such as the
            // Loader flag.
            ValueStateManagement.OnChange += StateHasChanged;
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Built before any file is chosen so the form has a context from the first render.
                editContext = new EditContext(uploadVehicleDocumentModel);
                GridRef = new TelerikGrid<UserVehicleExcelImportResponseModel>();

                // Any value other than "Dynamic", including a missing entry, makes Load skip the
                // client lookup.
                PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");

                await Load();
                    
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.OnInitializedAsync, JsonHelper.ToJson(new { CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Method for load clients when the pricing model is dynamic
        /// </summary>
        private async Task Load()
        {
            try
            {
                // GetAllClients also sets and clears Loader, so on the dynamic path the loader
                // goes off in its finally block before this method's finally runs again.
                ValueStateManagement.Loader = true;

                if (PricingModel == "Dynamic")
                {
                    await GetAllClients();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.Load, JsonHelper.ToJson(new { CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }

        /// <summary>
        /// To get all active clients for dropdown
        /// </summary>
        public async Task GetAllClients()
        {
            try
            {
                BaseModel baseModel = new();
                baseModel.PageName = pageName;
                baseModel.ActionName = ApiCurrentActions.GetClientsByCompanyForDropDown;

                ValueStateManagement.Loader = true;

                var response = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, Convert.ToInt32(CompanyId));
                // Replaces the whole dropdown list with the service data.
                Clients = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, ApiCurrentActions.GetClientsByCompanyForDropDown, JsonHelper.ToJson(new { CompanyId, Clients }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }

        /// <summary>
        /// Method for load vehicles
        /// </summary>
         public async Task GetVehicleExcelRecords()
        {

            try
            {
                // Set for the duration of the fetch and cleared in finally, even when the call
                // throws.
                PageProcessing = true;
             
                    BaseModel baseModel = new();
                    baseModel.PageName = pageName;
                    baseModel.ActionName = ApiCurrentActions.LoadVehicles;
               

                // Passes both the company id and the selected client id, which is 0 when no client
                // is chosen.
                var response = await ImportVehicleService.GetByClientIdOrCompanyId<UserVehicleExcelImportResponseModel>(baseModel, Convert.ToInt32(CompanyId), ClientId);

                // The cache is replaced wholesale and TotalRows takes the service's total, not a
                // count of the list.
                VehicleExcelRecords = response.Data;
                TotalRows = response.TotalCount;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.Load, JsonHelper.ToJson(new { CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Stores the selection on the upload model and on ClientId, then rebinds the grid; if the
        /// grid has active filters, ReadItems refilters the cached list instead of fetching records
        /// for the new client.
        /// </summary>
        public Task OnClientChanged(int? clientId)
        {
            uploadVehicleDocumentModel.CompanyId = CompanyId;
            uploadVehicleDocumentModel.ClientId = clientId ?? 0;

            ClientId = clientId ?? 0;

            GridRef?.Rebind();

            return Task.CompletedTask;
        }
        /// <summary>
        /// Method for handling file selection event for multiple files with validation.
        /// </summary>
        /// <param name="args">File selection event arguments (FileSelectEventArgs)</param>
        protected async Task OnSelectHandler(FileSelectEventArgs args)
        {
            try
            {
                PageProcessing = true;
                uploadVehicleDocumentModel.ActionName = "Upload vehicles";
                uploadVehicleDocumentModel.PageName = pageName;
                // Each accepted file overwrites the same model fields, so only the last valid file
                // is kept; selecting a.xlsx then b.xls leaves FileName as "b.xls".
                foreach (var file in args.Files)
                {
                    var fileGuid = Guid.NewGuid();
                    var fileGuidString = fileGuid.ToString();
                    // ToLower makes the check case-insensitive, so ".XLSX" is accepted; other
                    // files only raise a validation notice and leave the model unchanged.
                    if (file.Extension.ToLower() == ".xlsx" || file.Extension.ToLower() == ".xls")
                    {
                        // The whole file is read into memory in one buffer sized from the stream
                        // length and sent as a single chunk, hence chunk id "1" and IsCompleted
                        // true.
                        var buffer = new byte[file.Stream.Length];
                        await file.Stream.ReadExactlyAsync(buffer);
                        uploadVehicleDocumentModel.ChunkData = buffer;
                        uploadVehicleDocumentModel.OriginalChunkId = "1";
                        uploadVehicleDocumentModel.IsCompleted = true;
                        uploadVehicleDocumentModel.FileMimeType = file.Extension;
                        uploadVehicleDocumentModel.FileName = file.Name;
                        
                        buffer = null;
                    }
                    else
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(Localizer["OnlyXlsXlsxformatIsAllowed"]));
                    }
                }
                // Re-runs form validation so messages reflect the newly attached file.
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.UploadJobSheet, JsonHelper.ToJson(new { uploadVehicleDocumentModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Clears FileName so Save will not post, drops upload details whose DocumentName matches a
        /// removed file, clears UploadFileName once no details remain, and rebuilds the edit
        /// context over the model.
        /// </summary>
        protected void HandleRemoveFiles(FileSelectEventArgs args)
        {
            foreach (var file in args.Files)
            {
                uploadVehicleDocumentModel.FileName = null;
                uploadVehicleDocumentModel.UploadDetails.RemoveAll(x => x.DocumentName == file.Name);
            }

            if (uploadVehicleDocumentModel.UploadDetails != null && uploadVehicleDocumentModel.UploadDetails.Count() == 0)
            {
                uploadVehicleDocumentModel.UploadFileName = null;
            }
            editContext = new EditContext(uploadVehicleDocumentModel);
        }

        /// <summary>
        /// Method for save user's Vehicle 
        /// </summary>
        protected async Task Save()
        {
            try
            {
                ValueStateManagement.Loader = true;

                uploadVehicleDocumentModel.PageName = pageName;
                uploadVehicleDocumentModel.ActionName = ApiCurrentActions.Post;

                // With no file selected nothing is sent and no message is shown; only the loader
                // flickers.
                if (uploadVehicleDocumentModel.FileName != null)
                {
                    var result = await ImportVehicleService.Post<bool>(uploadVehicleDocumentModel);

                    // On success the model and edit context are recreated so the form is empty,
                    // and the grid is rebound so the new import appears.
                    if (result.Succeeded)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(Localizer["Successfullyuploadedallfiles"]));
                        uploadVehicleDocumentModel = new UploadVehicleDocumentModel();
                        editContext = new EditContext(uploadVehicleDocumentModel);
                        GridRef?.Rebind();
                    }
                    else if (result != null && result.Messages != null && result.Messages.Any())
                    {
                        // Only the first server message is shown; a failure with no messages shows
                        // nothing.
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForWarning(result.Messages[0]));
                    }

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.Save, JsonHelper.ToJson(new { uploadVehicleDocumentModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        /// <summary>
        /// Any grid filter makes the handler work on the cached records without calling the
        /// service; with no filters it reloads records first and then applies the request's sorting
        /// and paging.
        /// </summary>
        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                ValueStateManagement.Loader = true;

                if (args.Request.Filters.Count > 0)
                {
                    foreach (var item in args.Request.Filters)
                    {
                        if (item.GetType() == typeof(CompositeFilterDescriptor))
                        {
                            var filter = item as CompositeFilterDescriptor;
                            var value = ((filter.FilterDescriptors[0] as FilterDescriptor)).Value.ToString();
                            var member = ((filter.FilterDescriptors[0] as FilterDescriptor)).Member;
                        }
                    }
                    // ToDataSourceResult applies the request's filters, sorting and paging to the
                    // cached list; Total is the filtered count, so 40 cached rows with 5 matching
                    // gives Total 5.
                    var result = VehicleExcelRecords.ToDataSourceResult(args.Request);
                    args.Data = result.Data;
                    args.Total = result.Total;

                    // Returning here skips the service reload, while finally still clears the
                    // loader.
                    return;
                }
                ValueStateManagement.Loader = true;
                // GetVehicleExcelRecords catches its own errors, so on failure the previous cache
                // is still paged below.
                await GetVehicleExcelRecords();
                

                var recordsResult = VehicleExcelRecords.ToDataSourceResult(args.Request);
                args.Data = recordsResult.Data;
                args.Total = recordsResult.Total;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.ReadItems, JsonHelper.ToJson(new { CompanyId, VehicleExcelRecords }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        /// <summary>
        /// Rebinding triggers ReadItems, which reloads from the service unless filters are active.
        /// </summary>
        public void Refresh()
        {
            GridRef?.Rebind();
        }
        /// <summary>
        /// Opens the record's error file only when IssueFound is above zero; a null record or one
        /// with no issues shows an informational notice instead.
        /// </summary>
        public async Task DownloadErrorRecords(UserVehicleExcelImportResponseModel vehicleExcelRecordsResponseModel)
        {
            try
            {
                if (vehicleExcelRecordsResponseModel != null && vehicleExcelRecordsResponseModel.IssueFound > 0)
                {
                    // The extra arguments keep client-side navigation (no forced load) and add a
                    // history entry rather than replacing the current one.
                    NavigationManager.NavigateTo(vehicleExcelRecordsResponseModel.ErrorUrl, false, false);
                }
                else
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(Localizer["NoErrorRecordsFound"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, LoggerErrorMessageConstant.Download, JsonHelper.ToJson(new { CompanyId, vehicleExcelRecordsResponseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
    }
}
