/*
 * Backs a Blazor page that creates or edits a client company under a parent company. On
 * initialization it builds a blank request with empty address and bank sub-objects, the parent id
 * and a default pricing model, then loads client types. When an Id above zero is given, it
 * replaces that request with the stored record and fills the city and state dropdowns from the
 * record's postcode. Postcode lookups fill the office address. Saving adds country codes to the
 * phone numbers only for the service call, then creates or updates the record and uploads any
 * selected logos in chunks. Each async step sets and clears the shared GlobalValueState loader
 * flag, and the EditContext is rebuilt whenever the request object is replaced.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Text.RegularExpressions;

namespace Fleet.Pages.Account.CompanyClients
{
    /// <summary>
    /// Code-behind base class for the edit page. The markup binds to ViewModel, editContext and the
    /// handler methods here, and the parameters ParentCompanyId and Id select between create mode
    /// and edit mode.
    /// </summary>
    public class EditCompanyClientBase : ComponentBase
    {
        /// <summary>
        /// Validation context for ViewModel.CreateCompanyCommandRequest. An EditContext is tied to
        /// one model instance, so a new one is built every time that request object is assigned a
        /// different instance.
        /// </summary>
        protected EditContext editContext;
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }
        [Inject]
        private IMetaDataService MetaDataService { get; set; }
        [Inject]
        private ICompanyService CompanyService { get; set; }
        [Inject]
        private IAddressService AddressService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        public ILogger<EditCompanyClientBase> Logger { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        /// <summary>
        /// Shared by the lookup and load methods. Each caller overwrites PageName and ActionName
        /// before its service call, so the values seen by a call are those of the most recent
        /// caller.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Sent as PageName on the lookup, metadata and delete requests built here.
        /// </summary>
        protected string pageName = "CreateCompanyCommandRequestModel";
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }

        [Parameter]
        public int ParentCompanyId { get; set; }

        [Parameter]
        public int? Id { get; set; }

        /// <summary>
        /// Holds the request being edited, plus the dropdown lists, the selected logo files, the
        /// button state and the confirm-dialog state the markup renders.
        /// </summary>
        public EditCompanyClientView ViewModel = new EditCompanyClientView();

        /// <summary>
        /// Communication logo shown in the form. It holds the stored URL after a load, a base64
        /// data URI after a new file is picked, and null after a delete. Setting it never changes
        /// EmailLogoUrl on the request.
        /// </summary>
        public string TempEmailLogoUrl { get; set; }

        #region "Events"
        /// <summary>
        /// Runs before OnInitializedAsync, so the form has an EditContext on first render.
        /// Subscribing StateHasChanged to OnChange makes changes to the global state, such as the
        /// loader flag, re-render this page.
        /// </summary>
        protected override void OnInitialized()
        {
            editContext = new EditContext(ViewModel.CreateCompanyCommandRequest);
            ValueStateManagement.OnChange += StateHasChanged;
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                ValueStateManagement.Loader = true;
                StaticData.LoadCountryCodes(ViewModel.CountyCodes);
                // Empty address and bank objects let the form bind to nested fields such as
                // PostCode without hitting a null.
                ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails = new OfficeAddresses();
                ViewModel.CreateCompanyCommandRequest.CompanyBankDetail = new CompanyBankDetails();
                ViewModel.CreateCompanyCommandRequest.ParentCompanyId = ParentCompanyId;
                // The default "Dynamic" matches one of the two MetadataValue entries built just
                // below, so the pricing dropdown starts on a valid choice.
                ViewModel.CreateCompanyCommandRequest.PricingModel = "Dynamic";
                editContext = new EditContext(ViewModel.CreateCompanyCommandRequest);
                // Only two pricing models exist and they are not fetched. MetadataValue is what
                // the request stores, and DisplayValue is the localized label.
                ViewModel.PricingModels = new List<MetaDataModel>() { new MetaDataModel { MetadataValue = "Fixed", DisplayValue = LocalizerComman["Fixed"] },
                    new MetaDataModel { MetadataValue = "Dynamic", DisplayValue = LocalizerComman["Dynamic"] }};
                // Runs after the defaults above. In edit mode the fetched record then replaces the
                // whole request, defaults included.
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { ParentCompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        #endregion

        #region "Private Method"
        /// <summary>
        /// Fetches client types first, then the record being edited. Both inner methods catch their
        /// own exceptions, so a failed client-type fetch still lets the record load.
        /// </summary>
        public async Task Load()
        {
            try
            {
                ValueStateManagement.Loader = true;
                await GetClientType();
                await GetCompanyClientInfoById();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { ParentCompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        /// <summary>
        /// Passing false for forceLoad keeps navigation as client-side routing inside the app
        /// rather than a full page reload.
        /// </summary>
        public void Navigate(string PageURL)
        {
            NavigationManager.NavigateTo(PageURL, false);
        }

        /// <summary>
        /// Fills the client-type dropdown from metadata named "ClientType". It uses a local
        /// MetaDataBaseModel rather than the shared field, and an unsuccessful result leaves
        /// ViewModel.ClientType as it was.
        /// </summary>
        public async Task GetClientType()
        {
            try
            {
                ValueStateManagement.Loader = true;
                var baseModel = new MetaDataBaseModel();
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetClientType";
                baseModel.MetaDataName = "ClientType";
                var metaData = await MetaDataService.GetByMetadataName<MetaDataModel>(baseModel);
                if (metaData.Succeeded)
                {
                    ViewModel.ClientType = metaData.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientType), JsonHelper.ToJson(new { ParentCompanyId, ClientType = ViewModel.ClientType }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        /// <summary>
        /// Does nothing in create mode. A null Id compares false against 0, so only a positive Id
        /// loads a record and switches ViewModel.PageName to "Update".
        /// </summary>
        public async Task GetCompanyClientInfoById()
        {
            IResult<DefaultPostalCodeModel> data = null;
            try
            {
                ValueStateManagement.Loader = true;
                if (Id > 0)
                {
                    ViewModel.PageName = "Update";
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "GetCompanyClientInfoById";
                    var response = await CompanyService.GetById<CreateCompanyCommandRequestModel>(baseModel, Id ?? 0);
                    if (response.Succeeded && response.Data != null)
                    {
                        ViewModel.CreateCompanyCommandRequest = response.Data;
                        // A stored record may lack address or bank details, so missing ones are
                        // replaced with empty objects to keep the nested form bindings working.
                        ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails ??= new Application.Models.OfficeAddresses();
                        ViewModel.CreateCompanyCommandRequest.CompanyBankDetail ??= new Application.Models.CompanyBankDetails();
                        // Drops the first two characters after trimming, so the form shows the
                        // number without the prefix SaveCompany adds. For example, "447000000"
                        // becomes "7000000".
                        ViewModel.CreateCompanyCommandRequest.Mobile = ViewModel.CreateCompanyCommandRequest.Mobile.Trim().Substring(2);
                        // The null-conditional chain leaves a missing additional number as null
                        // instead of throwing.
                        ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber = ViewModel?.CreateCompanyCommandRequest?.AdditionalPhoneNumber?.Trim().Substring(2);
                        TempEmailLogoUrl = ViewModel.CreateCompanyCommandRequest.EmailLogoUrl;
                        // Looks up the saved postcode only to fill the city and state dropdowns.
                        // The address fields keep the stored values rather than the lookup's.
                        data = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode, "B2B");
                        if (data.Data != null && data.Succeeded)
                        {
                            // City options come first, filtered by the lookup's state id, then the
                            // state options for the lookup's country and postcode.
                            await LoadCityDropDownByPostCode(data.Data.PostalCode, data.Data.StateId);
                            await LoadStateDropDownByCountryId(data.Data.CountryId, data.Data.PostalCode);

                        }
                    }
                    // Rebuilt even when the fetch failed, so that validation always tracks
                    // whichever request instance ViewModel now holds.
                    editContext = new EditContext(ViewModel.CreateCompanyCommandRequest);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCompanyInfoById", JsonHelper.ToJson(new { ParentCompanyId, CreateCompanyCommandRequest = ViewModel.CreateCompanyCommandRequest, data }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }
        /// <summary>
        /// A new postcode makes the earlier city and state invalid, so both are cleared. Because
        /// SaveCompany refuses to save without a city, the user must run the postcode lookup again
        /// before saving.
        /// </summary>
        protected void valueChangeHandler(string value)
        {
            ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode = value;
            ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City = null;
            ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.State = null;
            editContext?.Validate();
        }
        #endregion

        #region Private Method


        /// <summary>
        /// Fills city, state and country from the typed postcode. An empty postcode only shows a
        /// warning and returns before the loader is turned on.
        /// </summary>
        public async Task GetCityStateCountryFromPostCode()
        {
            IResult<DefaultPostalCodeModel> response = null;
            try
            {
                if (string.IsNullOrEmpty(ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["PostcodeRequired"]));
                    return;
                }
                ValueStateManagement.Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetCityStateCountryFromPostCode";
                response = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode, "B2B");
                if (response.Data != null && response.Succeeded)
                {
                    // On success the address takes the lookup's values, and both dropdowns are
                    // reloaded to match them.
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City = response.Data.City;
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Country = response.Data.Country;
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.State = response.Data.State;
                    await LoadCityDropDownByPostCode(response.Data.PostalCode, response.Data.StateId);
                    await LoadStateDropDownByCountryId(response.Data.CountryId, response.Data.PostalCode);
                }
                else
                {
                    // On failure the postcode itself is cleared along with city, state, country
                    // and both option lists. This forces a new entry, and SaveCompany stays
                    // blocked because City is null.
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City = null;
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.Country = null;
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.State = null;
                    ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.PostCode = null;
                    ViewModel.CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                    ViewModel.StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(response.Messages.FirstOrDefault().ToString()));
                }
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCityStateCountryFromPostCode), JsonHelper.ToJson(new { OfficeAddresses = ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails, Response = response }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }
        /// <summary>
        /// Replaces the state options for a country and postcode. A null CountryId becomes an empty
        /// string through ToString. An unsuccessful or empty result always leaves an empty list,
        /// never the previous options.
        /// </summary>
        public async Task LoadStateDropDownByCountryId(int? CountryId, string postcode)
        {
            try
            {
                ValueStateManagement.Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadStateDropDownByCountryId";
                var data = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel, CountryId.ToString(), postcode);
                if (data.Succeeded && data.Data.Count > 0)
                {
                    ViewModel.StateByCountryIdResponse = data.Data;
                }
                else
                {
                    ViewModel.StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                }
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadStateDropDownByCountryId), JsonHelper.ToJson(new { CountryId, postcode, State = ViewModel.StateByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        /// <summary>
        /// Replaces the city options for a postcode and state id in the same way. Any unsuccessful
        /// or empty result becomes an empty list, and the form is validated again afterwards.
        /// </summary>
        public async Task LoadCityDropDownByPostCode(string postcode, int? stateId)
        {
            try
            {
                ValueStateManagement.Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadCityDropDownByPostCode";
                var data = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel, postcode, stateId.ToString());
                if (data.Succeeded && data.Data.Count > 0)
                {
                    ViewModel.CityByCountryIdResponse = data.Data;
                }
                else
                {
                    ViewModel.CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                }
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadCityDropDownByPostCode), JsonHelper.ToJson(new { stateId, postcode, City = ViewModel.CityByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        /// <summary>
        /// Saves the form. City is set only by a postcode lookup or a loaded record, so an empty
        /// City blocks the save with a warning before anything is changed.
        /// </summary>
        public async Task SaveCompany()
        {
            string mobile = null;
            string additionalPhoneNumber = null;
            var isPrefixed = false;
            try
            {
                if (string.IsNullOrEmpty(ViewModel.CreateCompanyCommandRequest.CompanyOfficeAddressDetails.City))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));
                    return;
                }
                ValueStateManagement.Loader = true;
                ViewModel.IsButtonDisabled = true;
                // The unprefixed numbers are kept first, and isPrefixed is set only after that.
                // The finally block therefore restores them only when there is something to
                // restore, and the early return above leaves the fields as they were.
                mobile = ViewModel.CreateCompanyCommandRequest.Mobile;
                additionalPhoneNumber = ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber;
                isPrefixed = true;
                // string.Concat treats null as empty. A CountryCode of "44" and a Mobile of
                // "7000000" sends "447000000", and a missing code sends the number unchanged.
                ViewModel.CreateCompanyCommandRequest.Mobile = string.Concat(ViewModel.CreateCompanyCommandRequest.CountryCode, ViewModel.CreateCompanyCommandRequest.Mobile);
                ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber = string.Concat(ViewModel.CreateCompanyCommandRequest.PhoneCountryCode, ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber);
                // An existing request Id selects update. Zero or less creates a new client.
                if (ViewModel.CreateCompanyCommandRequest.Id > 0)
                    await UpdateCreateCompanyCommandRequestModel();
                else
                    await CreateCreateCompanyCommandRequestModel();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveCompany), JsonHelper.ToJson(new { ParentCompanyId, CreateCompanyCommandRequian = ViewModel.CreateCompanyCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Putting the unprefixed numbers back makes the form show them again even if the
                // save failed, so a retry does not add the country code twice.
                if (isPrefixed)
                {
                    ViewModel.CreateCompanyCommandRequest.Mobile = mobile;
                    ViewModel.CreateCompanyCommandRequest.AdditionalPhoneNumber = additionalPhoneNumber;
                }
                ValueStateManagement.Loader = false;
                ViewModel.IsButtonDisabled = false;
            }
        }



        #region Delete
        /// <summary>
        /// Only opens the confirm dialog and wires its answer to DeletCommunicationLogoResponce.
        /// The delete itself happens in that callback.
        /// </summary>
        public void DeleteCommunicationLogo()
        {
            try
            {
                ViewModel.IsDeleteConfirmDialogVisible = true;
                ViewModel.UserResponse = EventCallback.Factory.Create<bool>(this, DeletCommunicationLogoResponce);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Delete", JsonHelper.ToJson(new { Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// The dialog is hidden whatever the answer. Only a confirmed answer deletes the logo of
        /// the client given by the page Id, using 0 when Id is null.
        /// </summary>
        public async Task DeletCommunicationLogoResponce(bool isConfirmed)
        {
            var baseModel = new BaseModel();
            ViewModel.IsDeleteConfirmDialogVisible = false;
            try
            {
                if (isConfirmed)
                {
                    ValueStateManagement.Loader = true;
                    baseModel.Id = Id ?? 0;
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "Delete";
                    var result = await CompanyService.DeleteClientLogo<int>(baseModel);
                    // The result message is shown for both success and failure. Only on success
                    // are the stored URL, the pending file and the preview cleared.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForDelete(result, LocalizerComman["communication-logo"]));
                    if (result.Succeeded)
                    {
                        ViewModel.CreateCompanyCommandRequest.EmailLogoUrl = null;
                        ViewModel.SelectedCommunicationLogoFiles = null;
                        TempEmailLogoUrl = null;
                    }
                    ValueStateManagement.Loader = false;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletCommunicationLogoResponce), JsonHelper.ToJson(new { Id, baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

        #region Add
        /// <summary>
        /// Posts a new client. The returned id becomes the page Id, so the logos upload against the
        /// new record and the reload that follows runs in edit mode before leaving for the list
        /// page.
        /// </summary>
        public async Task CreateCreateCompanyCommandRequestModel()
        {
            try
            {
                ValueStateManagement.Loader = true;
                // ViewModel.PageName is "Update" only after an edit-mode load, so in create mode
                // this sends whatever default the view model holds.
                ViewModel.CreateCompanyCommandRequest.PageName = ViewModel.PageName;
                ViewModel.CreateCompanyCommandRequest.ActionName = "Create";
                var data = await CompanyService.Post<int>(ViewModel.CreateCompanyCommandRequest);
                if (data.Succeeded)
                {
                    Id = data.Data;
                    await UploadImage(data.Data);
                    ViewModel.SelectedFiles = null;
                    ViewModel.SelectedCommunicationLogoFiles = null;
                    await GetCompanyClientInfoById();
                    Navigate("/compnay-client-list");
                }
                // Runs after any navigation and on failure as well, so the user always sees the
                // create result message.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(data, LocalizerComman["client-information"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CreateCreateCompanyCommandRequestModel), JsonHelper.ToJson(new { ParentCompanyId, CreateCompanyCommandRequian = ViewModel.CreateCompanyCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        #endregion

        #region Edit
        /// <summary>
        /// Sends the edited request under its own Id. The message is shown first, and logo upload
        /// and navigation happen only on success, using the int the service returns as the upload
        /// id.
        /// </summary>
        public async Task UpdateCreateCompanyCommandRequestModel()
        {
            try
            {
                ValueStateManagement.Loader = true;
                ViewModel.CreateCompanyCommandRequest.PageName = "CreateCompanyCommandRequestModel";
                ViewModel.CreateCompanyCommandRequest.ActionName = "Update";
                var data = await CompanyService.PutCompanyClients<int>(ViewModel.CreateCompanyCommandRequest, ViewModel.CreateCompanyCommandRequest.Id);
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(data, LocalizerComman["client-information"]));
                if (data.Succeeded)
                {
                    await UploadImage(data.Data);
                    ViewModel.SelectedFiles = null;
                    ViewModel.SelectedCommunicationLogoFiles = null;
                    Navigate("/compnay-client-list");
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateCreateCompanyCommandRequestModel), JsonHelper.ToJson(new { ParentCompanyId, CreateCompanyCommandRequian = ViewModel.CreateCompanyCommandRequest }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }
        #endregion


        #endregion


        #region UploadFileOperation
        /// <summary>
        /// Picks up to 10 files but checks and previews only the first. A JPEG or PNG is passed
        /// through the chunk helper with 640 and 480, and its bytes become a data URI in LogoUrl
        /// for display. The file itself stays in SelectedFiles until a successful save uploads it.
        /// </summary>
        protected async void SelectedFilesChanged(InputFileChangeEventArgs e)
        {
            AzureBlobStorageModel data = new AzureBlobStorageModel();
            try
            {
                ViewModel.SelectedFiles = e.GetMultipleFiles(10);
                if (ViewModel.SelectedFiles[0].ContentType == "image/jpeg" || ViewModel.SelectedFiles[0].ContentType == "image/jpg" || ViewModel.SelectedFiles[0].ContentType == "image/png")
                {
                    var fileData = new GetImageChunksHelper();
                    string fileType = "image/*";
                    data = await fileData.GetChunksData(ViewModel.SelectedFiles, null, "company logo", Convert.ToInt32(ViewModel.CreateCompanyCommandRequest.CompanyId), "", 640, 480);
                    ViewModel.CreateCompanyCommandRequest.LogoUrl = string.Concat("data:", fileType, ";base64,", Convert.ToBase64String(data.ChunkData));
                    StateHasChanged();
                    editContext?.Validate();
                }
                else
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["OnlyJpegJpgPngFormatAllowed"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectedFilesChanged), JsonHelper.ToJson(new { ParentCompanyId, CreateCompanyCommandRequian = ViewModel.CreateCompanyCommandRequest, data }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Works like SelectedFilesChanged but for the communication logo. The preview goes to
        /// TempEmailLogoUrl instead of the request, and the form is not validated again.
        /// </summary>
        protected async void SelectedCommunicationLogoChanged(InputFileChangeEventArgs e)
        {
            AzureBlobStorageModel data = new AzureBlobStorageModel();
            try
            {
                ViewModel.SelectedCommunicationLogoFiles = e.GetMultipleFiles(10);
                if (ViewModel.SelectedCommunicationLogoFiles[0].ContentType == "image/jpeg" || ViewModel.SelectedCommunicationLogoFiles[0].ContentType == "image/jpg" || ViewModel.SelectedCommunicationLogoFiles[0].ContentType == "image/png")
                {
                    var fileData = new GetImageChunksHelper();
                    string fileType = "image/*";
                    data = await fileData.GetChunksData(ViewModel.SelectedCommunicationLogoFiles, null, "company logo", Convert.ToInt32(ViewModel.CreateCompanyCommandRequest.CompanyId), "", 640, 480);
                    TempEmailLogoUrl = string.Concat("data:", fileType, ";base64,", Convert.ToBase64String(data.ChunkData));
                    StateHasChanged();
                }
                else
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["OnlyJpegJpgPngFormatAllowed"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectedFilesChanged), JsonHelper.ToJson(new { ParentCompanyId, CreateCompanyCommandRequian = ViewModel.CreateCompanyCommandRequest, data }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Uploads the company logo first, marked by an empty ImageType, then the communication
        /// logo. Each upload happens only when a file was selected for it.
        /// </summary>
        public async Task UploadImage(int Id)
        {
            try
            {
                ValueStateManagement.Loader = true;
                if (ViewModel.SelectedFiles != null)
                    await ConvertFileToChunk(Id, string.Empty);
                if (ViewModel.SelectedCommunicationLogoFiles != null)
                    await ConvertFileToChunk(Id, "CommunicationLogo");

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UploadImage), JsonHelper.ToJson(new { Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        /// <summary>
        /// Reads the first selected file for the given ImageType into numbered byte chunks and
        /// hands them to UploadFile. Reading stops when the stream position reaches its length, and
        /// the stream is capped at 1 GiB.
        /// </summary>
        private async Task ConvertFileToChunk(int Id, string ImageType)
        {
            try
            {
                ValueStateManagement.Loader = true;
                var file = ImageType.Equals("CommunicationLogo") ? ViewModel.SelectedCommunicationLogoFiles.FirstOrDefault() : ViewModel.SelectedFiles.FirstOrDefault();
                if (file.ContentType == "image/jpeg" || file.ContentType == "image/jpg" || file.ContentType == "image/png")
                {
                    var chunks = new Dictionary<int, byte[]>();
                    // Each chunk holds 1,024,000 bytes. A 2,500,000-byte file becomes keys 1, 2
                    // and 3 with 1,024,000, 1,024,000 and 452,000 bytes.
                    var maxchunkSize = 1024 * 1000;
                    using (var stream = file.OpenReadStream(1024 * 1024 * 1024))
                    {
                        var start = 0;
                        var index = 1;
                        while (stream.Position < stream.Length)
                        {
                            byte[] chunk;
                            // The last chunk is sized to the bytes left, because ReadExactlyAsync
                            // throws if the stream ends before the buffer is full.
                            if (start + maxchunkSize > stream.Length)
                            {
                                chunk = new byte[(int)stream.Length - start];
                                await stream.ReadExactlyAsync(chunk);
                            }
                            else
                            {
                                chunk = new byte[maxchunkSize];
                                await stream.ReadExactlyAsync(chunk);
                            }
                            chunks.Add(index, chunk);
                            start = (int)stream.Position;
                            index++;
                        }
                    }
                    await UploadFile(Id, file, chunks, ImageType);
                }
                else
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["OnlyJpegJpgPngFormatAllowed"]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ConvertFileToChunk), JsonHelper.ToJson(new { Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }
        /// <summary>
        /// Sends the chunks one call at a time under a single new GUID file id. Each pass takes the
        /// first remaining entry and removes it, and the loop ends when the dictionary is empty.
        /// </summary>
        private async Task UploadFile(int Id, IBrowserFile file, Dictionary<int, byte[]> chunks, string ImageType)
        {
            var data = new AzureBlobStorageModel();
            try
            {
                ValueStateManagement.Loader = true;
                var guid = Guid.NewGuid();
                string fileId = guid.ToString();
                var chunkId = 1;
                data = new AzureBlobStorageModel();
                while (chunks.Count() != 0)
                {
                    var chunk = chunks.First();
                    data.ChunkData = chunk.Value;
                    data.OriginalChunkId = chunk.Key.ToString();
                    data.ChunkId = chunk.Key.ToString();
                    data.FileId = fileId;
                    // IsCompleted is true only for the chunk sent while it is the last one left in
                    // the dictionary.
                    data.IsCompleted = chunks.Count() == 1;
                    data.FileMimeType = file.ContentType.ToString();
                    data.FileName = file.Name;
                    data.Size = chunk.Value.Length;
                    data.Id = Id;
                    data.MediaType = "Thumbnail";
                    data.ActionName = "Upload service image";
                    data.PageName = ViewModel.PageName;
                    // "CommunicationLogo" goes to the client-logo endpoint. Any other ImageType,
                    // including the empty string from UploadImage, goes to the company-logo
                    // endpoint.
                    if (ImageType.Equals("CommunicationLogo"))
                        await CompanyService.UploadClientLogo<string>(data);
                    else
                        await CompanyService.UploadCompanyLogo<string>(data);
                    chunks.Remove(chunk.Key);
                    chunkId++;

                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UploadFile), JsonHelper.ToJson(new { Id, data }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { ValueStateManagement.Loader = false; }
        }

        #endregion


        #region CountryCodeChng

        /// <summary>
        /// Stores the chosen dialing code for the number named by numberType. Any value other than
        /// "Mobile" or "AdditionalPhoneNumber" changes nothing, and the code is added to the number
        /// only during SaveCompany.
        /// </summary>
        public void CountryCodeChanged(string theUserChoice, string numberType)
        {
            try
            {
                Regex reg = new Regex("^\\+?\\d{0,2}");
                if (numberType == "Mobile")
                {
                    ViewModel.CreateCompanyCommandRequest.CountryCode = theUserChoice;
                }
                if (numberType == "AdditionalPhoneNumber")
                {
                    ViewModel.CreateCompanyCommandRequest.PhoneCountryCode = theUserChoice;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CountryCodeChanged), JsonHelper.ToJson(new { theUserChoice, numberType }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }


        #endregion
    }
}
