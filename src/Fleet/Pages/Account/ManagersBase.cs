/*
 * Backs a Blazor page for adding or editing one fleet manager. On initialization it fills lookup
 * lists: country codes, license classes, ID types, company addresses and Fleet roles. It reads the
 * company name and client-manager flag from browser local storage, then loads the manager. Load
 * strips the first two characters from the stored phone numbers for editing, and
 * AddUpdateFleetManager prepends the selected country codes again before dispatching to Create or
 * Update. Those two strip the prefixes again when saving fails. Most service calls share one
 * mutable baseModel, whose page and action names each method overwrites just before its call, and
 * they raise Loader while they run.
 */
using Application.Models;
using Blazored.LocalStorage;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Each public method catches its own exceptions, logs them with the relevant ids, and shows a
    /// generic localized error, so callers never see a thrown exception.
    /// </summary>
    public class ManagersBase : ComponentBase
    {
        #region Vaiables
        #region Services
        [Inject] private IManagerService ManagerService { get; set; }
        [Inject] private IManagerAddressService ManagerAddressService { get; set; }
        [Inject] private ICompanyAddressService CompanyAddressService { get; set; }
        [Inject] private IAspNetRolesService AspNetRolesService { get; set; }
        [Inject] public GlobalValueState ValueContainer { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Inject] private ILocalStorageService LocalStorage { get; set; }
        [Inject] public ILogger<ManagersBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }


        #endregion Services
        #region Local Variables
        /// <summary>
        /// Created first in OnInitializedAsync because every catch block uses it to build
        /// notification messages.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Set for the length of AddUpdateFleetManager so the form cannot submit twice while a save
        /// is in flight.
        /// </summary>
        public bool IsButtonDisabled = false;
        /// <summary>
        /// Read from local storage. It decides whether the saved company is the CompanyId parameter
        /// (true) or the client picked in the dropdown (false).
        /// </summary>
        protected bool IsClientManager = false;
        /// <summary>
        /// Shared request descriptor reused by the service calls. Its Id, PageName and ActionName
        /// persist between calls, so each method sets the fields it needs right before calling.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        public List<CompanyAddressModel> CompanyAddresssInformation { get; set; } = new List<CompanyAddressModel>();

        protected List<ManagerAddressModel> ManagerAddresses = new List<ManagerAddressModel>();
        public FleetManagerModel FleetManager { get; set; } = new FleetManagerModel();
        public List<MetaDataModel> CountyCodes = new List<MetaDataModel>();
        public List<MetaDataModel> IDTypes = new List<MetaDataModel>();
        public List<MetaDataModel> DriverLicenseClasses = new List<MetaDataModel>();
        /// <summary>
        /// Roles for the "Fleet" application. Load picks the default "ClientManager" role from this
        /// list, so it must be filled before Load runs.
        /// </summary>
        protected List<ManagerRolesModel> managerRolesModels = new List<ManagerRolesModel>();
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse = new List<GetAllCompanyForDropDownResponseModel>();
        public List<FleetManagerModel> GetAllManagerResponse { get; set; }
        public string CompanyName = string.Empty;
        /// <summary>
        /// Sent as PageName with most requests. GetFleetRole overrides the shared model's PageName
        /// with "Fleet" instead.
        /// </summary>
        public string pageName = "Managers";
        #endregion Local Variables
        #region Parameter
        [Parameter]
        public int CompanyId { get; set; }

        [Parameter]
        public string ManagerAspNetUserId { get; set; }

        /// <summary>
        /// Reset to true at the start of every Load.
        /// </summary>
        public bool isVisible { get; set; }=true;
        #endregion Parameter
        #region Status
        protected bool Loader { get; set; } = false;
        #endregion Status

        #region Confirmation Dialog
        public bool IsDeleteConfirmDialogVisible { get; set; }
        public FleetManagerModel deleteManagerObject { get; set; }
        public EventCallback<bool> UserResponse { get; set; }
        #endregion Confirmation Dialog

        /// <summary>
        /// Raised with true when the add/edit view should close and the manager list take over,
        /// after a successful save or on cancel.
        /// </summary>
        [Parameter]
        public EventCallback ManagerListViewEvent { get; set; }

        #endregion Vaiables

        #region Base Events

        protected override void OnInitialized()
        {
            // Re-renders this component whenever the shared global state announces a change.
            ValueContainer.OnChange += StateHasChanged;
        }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // DisplayHelper is built before any awaited call so that a failure later in this
                // method can still produce an error message.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                StaticData.LoadCountryCodes(CountyCodes);
                StaticData.GetDriverLicenseClasses(DriverLicenseClasses);
                // The steps run in sequence. GetFleetRole must finish before Load, because a new
                // manager's default role is looked up in managerRolesModels.
                await IDCardTypes();
                CompanyName = await LocalStorage.GetItemAsync<string>("CompanyName");
                IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
                await GetCompanyAddress();
                await GetFleetRole();
                await Load();
                // This runs after Load because it writes into the FleetManager instance Load
                // produced. A client manager gets CustomerClientId 0. Otherwise the loaded
                // manager's CompanyId becomes the preselected client and the dropdown list is
                // fetched.
                if (IsClientManager)
                {
                    FleetManager.CustomerClientId = 0;
                }
                else
                {
                    FleetManager.CustomerClientId = FleetManager.CompanyId;
                    await GetClientsByCompanyForDropDown();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion Base Events

        #region Functions

        /// <summary>
        /// Either fetches an existing manager or prepares a blank one, depending on the
        /// ManagerAspNetUserId parameter. Both a missing id and the literal "0" mean "new manager".
        /// </summary>
        public async Task Load()
        {
            isVisible = true;
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                if (!string.IsNullOrEmpty(ManagerAspNetUserId) && ManagerAspNetUserId != "0")
                {
                    // Replaces the whole FleetManager instance with the server copy, discarding
                    // any unsaved edits.
                    FleetManager = (await ManagerService.GetById<FleetManagerModel>(baseModel, ManagerAspNetUserId)).Data;
                    var additionalPhone = FleetManager.AdditionalPhoneNumber?.Trim();
                    // Removes exactly two leading characters, the stored country-code prefix, so
                    // the input shows the local number. Example: stored " 4512345678" trims to
                    // "4512345678", and Substring(2) gives "12345678". Values shorter than two
                    // characters are kept as trimmed, and null stays null.
                    FleetManager.AdditionalPhoneNumber = additionalPhone != null && additionalPhone.Length >= 2 ? additionalPhone.Substring(2) : additionalPhone;
                    var mobile = FleetManager.Mobile?.Trim();
                    FleetManager.Mobile = mobile != null && mobile.Length >= 2 ? mobile.Substring(2) : mobile;

                    // Addresses are fetched only for existing managers. A new manager keeps the
                    // current address list.
                    await LoadManagerAddress();
                }
                else
                {
                    FleetManager = new FleetManagerModel();
                    // A new manager defaults to the "ClientManager" role. If no role has that
                    // name, Role is null.
                    FleetManager.Role = managerRolesModels.FirstOrDefault(x => x.Name == "ClientManager")?.Name;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, FleetManager }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        protected async Task GetFleetRole()
        {
            try
            {
                // Overwrites the shared model's PageName with "Fleet". Later callers reset it to
                // pageName themselves.
                baseModel.ActionName = "Get";
                baseModel.PageName = "Fleet";
                managerRolesModels = (await AspNetRolesService.GetByAppName<ManagerRolesModel>(baseModel, "Fleet"))?.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetFleetRole), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
        /// <summary>
        /// Prepares FleetManager for sending and then delegates to Update or Create. The phone
        /// numbers are mutated in place here, and Create and Update undo that on failure so the
        /// form shows local numbers again.
        /// </summary>
        public async Task AddUpdateFleetManager()
        {
            try
            {
                Loader = true;
                IsButtonDisabled = true;
                FleetManager.PageName = pageName;
                // Builds full numbers by string concatenation. Example: PhoneCountryCode "45" and
                // AdditionalPhoneNumber " 12345678 " give "4512345678". A null number makes Trim
                // throw, which the catch below logs before any request is sent.
                FleetManager.AdditionalPhoneNumber = FleetManager.PhoneCountryCode + FleetManager.AdditionalPhoneNumber.Trim();
                FleetManager.Mobile = FleetManager.CountryCode + FleetManager.Mobile.Trim();
                // The API takes a list of roles, but the form edits a single Role, so the list is
                // rebuilt with just that one entry on every save.
                FleetManager.Roles = new List<string>();
                FleetManager.Roles.Add(FleetManager.Role);
                if (IsClientManager)
                {
                    FleetManager.CompanyId = CompanyId;
                }
                else
                {
                    // For non-client managers the chosen dropdown client becomes the manager's
                    // company.
                    FleetManager.CompanyId = Convert.ToInt32(FleetManager.CustomerClientId);
                }
                // Updates only when the page was opened for an existing id and the loaded model
                // carries its AspnetUserId. Every other case creates a new manager.
                if (!string.IsNullOrEmpty(ManagerAspNetUserId) && ManagerAspNetUserId != "0" && !string.IsNullOrEmpty(FleetManager.AspnetUserId))
                {
                    await Update();
                }
                else
                {
                    await Create();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddUpdateFleetManager), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, FleetManager }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
                IsButtonDisabled = false;
            }
        }

        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                Loader = true;
                // Sets the shared model's Id to CompanyId. The value stays set for any later call
                // that reuses baseModel.
                baseModel.Id = CompanyId;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Get";
                GetAllCompanyForDropDownResponse = (await CompanyAddressService.GetAllClientsDropdown<GetAllCompanyForDropDownResponseModel>(baseModel)).Data;

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), JsonHelper.ToJson(new { baseModel, CompanyId }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Posts the prepared FleetManager. This only happens when the CompanyId parameter is
        /// positive; otherwise a validation notice is shown and nothing is sent.
        /// </summary>
        public async Task Create()
        {
            try
            {
                FleetManager.ActionName = "Create";
                if (CompanyId > 0)
                {
                    var result = (await ManagerService.Post<Guid?>(FleetManager));
                    // The create message is shown for both outcomes and is built from the result,
                    // so success and failure texts both come from DisplayHelper.
                    ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(result, LocalizerComman["Manager"]));
                    if (result.Succeeded)
                    {
                        await ManagerListViewEvent.InvokeAsync(true);
                        // After a successful create, the list view is notified and then
                        // CancelAddEditManager raises ManagerListViewEvent as well.
                        await CancelAddEditManager();
                    }
                    else
                    {
                        // On a failed create, the two characters that AddUpdateFleetManager
                        // prepended are removed again so the user can correct and resubmit.
                        // Example: "4512345678" becomes "12345678" again.
                        FleetManager.AdditionalPhoneNumber = FleetManager.AdditionalPhoneNumber.Trim().Substring(2);
                        FleetManager.Mobile = FleetManager.Mobile.Trim().Substring(2);
                    }
                }
                else
                {
                    ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["Companyinformationnotfound"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Create), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, FleetManager }));
                // The same prefix removal runs on an exception, so a retry does not prepend the
                // country code a second time.
                FleetManager.AdditionalPhoneNumber = FleetManager.AdditionalPhoneNumber.Trim().Substring(2);
                FleetManager.Mobile = FleetManager.Mobile.Trim().Substring(2);
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }


        /// <summary>
        /// Sends the prepared FleetManager keyed by its AspnetUserId. On success it closes the
        /// editor. On failure or exception it strips the two-character prefixes just as Create
        /// does.
        /// </summary>
        public async Task Update()
        {
            try
            {
                FleetManager.ActionName = "Update";
                var result = (await ManagerService.Put<Guid?>(FleetManager, FleetManager.AspnetUserId));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["Manager"]));
                if (result.Succeeded)
                {
                    await CancelAddEditManager();
                }
                else
                {
                    FleetManager.AdditionalPhoneNumber = FleetManager.AdditionalPhoneNumber.Trim().Substring(2);
                    FleetManager.Mobile = FleetManager.Mobile.Trim().Substring(2);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Update), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, FleetManager }));
                FleetManager.AdditionalPhoneNumber = FleetManager.AdditionalPhoneNumber.Trim().Substring(2);
                FleetManager.Mobile = FleetManager.Mobile.Trim().Substring(2);
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }

        public async Task GetCompanyAddress()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetCompanyAddress";
                // Skipped when CompanyId is not positive, which leaves CompanyAddresssInformation
                // as it was: empty, unless an earlier call filled it.
                if (CompanyId > 0)
                {
                    CompanyAddresssInformation = (await CompanyAddressService.ById<CompanyAddressModel>(baseModel, CompanyId))?.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCompanyAddress), JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, CompanyAddresssInformation }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Closes the editor by asking the parent to show the manager list.
        /// </summary>
        public async Task CancelAddEditManager()
        {
            await ManagerListViewEvent.InvokeAsync(true);
        }
        /// <summary>
        /// Stores the selected code on the field named by numberType. "Mobile" sets CountryCode and
        /// "AdditionalPhoneNumber" sets PhoneCountryCode. Any other numberType changes nothing.
        /// AddUpdateFleetManager later prepends these codes.
        /// </summary>
        public void CountryCodeChanged(string theUserChoice, string numberType)
        {
            try
            {
                Regex pattern = new Regex(@"^\+?\d{0,2}");
                if (numberType == "Mobile")
                {
                    FleetManager.CountryCode = theUserChoice;

                }
                if (numberType == "AdditionalPhoneNumber")
                {
                    FleetManager.PhoneCountryCode = theUserChoice;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CountryCodeChanged", JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, FleetManager }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task LoadManagerAddress()
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadManagerAddress";
                // Looks up addresses by the route's ManagerAspNetUserId, not by the id on the
                // loaded model.
                ManagerAddresses = (await ManagerAddressService.GetByManagerId<ManagerAddressModel>(baseModel,
                           ManagerAspNetUserId))?.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadManagerAddress),
                         JsonHelper.ToJson(new { CompanyId, ManagerAspNetUserId, ManagerAddresses }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        public async Task IDCardTypes()
        {
            try
            {
                Loader = true;
                // Uses its own MetaDataBaseModel rather than the shared baseModel. MetaDataName
                // "IDType" selects which metadata list the service returns.
                MetaDataBaseModel metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "IDCardTypes";
                metaDataBaseModel.MetaDataName = "IDType";

                IDTypes = (await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel))?.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(IDCardTypes),
                         JsonHelper.ToJson(new { IDTypes }));
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }


        /// <summary>
        /// Checks the driving-license fields in a fixed order, shows a warning for the first
        /// failure, and returns false at that point. It returns true only when all checks pass.
        /// </summary>
        private bool ValidateUsersDrivingLicenseInputes()
        {
            Regex dateFormatPattern = new Regex(@"\d{3}-\d{3}-\d{3}");
            // Requires exactly 11 characters from the A-z range or digits, with nothing before or
            // after them.
            Regex licenseFormatPattern = new Regex(@"^[A-z0-9]{11}$");
            if (string.IsNullOrEmpty(FleetManager.DrivingLicenceNumber))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-driver-license-number"]));
                return false;
            }
            if (!(licenseFormatPattern.IsMatch(FleetManager.DrivingLicenceNumber)))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-valid-driver-license-number"]));
                return false;
            }
            if (FleetManager.DateOfLicenseIssue == null)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-driver-license-date-of-issue"]));
                return false;
            }
            // Dates are compared with today's UTC date. An issue date later than today is
            // rejected, and an issue date equal to today passes.
            if (FleetManager.DateOfLicenseIssue > DateTime.UtcNow.Date)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-valid-driver-license-date-of-issue"]));
                return false;
            }
            if (string.IsNullOrEmpty(FleetManager.LicenseClass))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-driver-license-class"]));
                return false;
            }


            // Rejects a control date earlier than today's UTC date. A control date equal to today
            // is accepted.
            if (FleetManager.LicenseControlDate < DateTime.UtcNow.Date)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["driver-license-is-expried"]));
                return false;
            }


            // With the two checks below, the issue date must be strictly earlier than the control
            // date. Example: issue and control dates on the same day fail the equality check, and
            // an issue date one day later fails this one.
            if (FleetManager.DateOfLicenseIssue > FleetManager.LicenseControlDate)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["licenseDateValidation"]));
                return false;
            }

            if (FleetManager.DateOfLicenseIssue == FleetManager.LicenseControlDate)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["driver-licesne-date-of-issue-and-license-control-date-should-not-be-same-date"]));
                return false;
            }



            return true;
        }

        /// <summary>
        /// Validates the identity-document fields in a fixed order, warning on the first failure
        /// and returning false. It returns true only when every check passes.
        /// </summary>
        private bool ValidateUsersIdentityCardInputes()
        {

            Regex licenseFormatPattern = new Regex("^[A-z0-9]{11}$");
            // Passport and identity-card numbers both need exactly 9 characters, while
            // driving-license numbers need 11.
            Regex passportFormatPattern = new Regex("^[A-z0-9]{9}$");
            Regex idcardFormatPattern = new Regex("^[A-z0-9]{9}$");
            if (string.IsNullOrEmpty(FleetManager.IDtype))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["select-id-card-type"]));
                return false;
            }
            if (string.IsNullOrEmpty(FleetManager.IDcardNumber))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-id-card-number"]));
                return false;
            }

            // Format checks apply only to the IDtype values "DrivingLicense", "IdentityCard" and
            // "Passport". Any other type skips straight to the place-of-issue check.
            if (FleetManager.IDtype == "DrivingLicense" && !(licenseFormatPattern.IsMatch(FleetManager.IDcardNumber)))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-valid-driver-license-number"]));
                return false;
            }
            if (FleetManager.IDtype == "IdentityCard" && !(idcardFormatPattern.IsMatch(FleetManager.IDcardNumber)))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-valid-identity-card-number"]));
                return false;
            }
            if (FleetManager.IDtype == "Passport" && !(passportFormatPattern.IsMatch(FleetManager.IDcardNumber)))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-valid-passport-number"]));
                return false;
            }
            if (string.IsNullOrEmpty(FleetManager.PlaceOfIssue))
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-id-card-place-of-issue"]));
                return false;
            }
            if (FleetManager.DateOfIdissue == null)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-id-card-date-of-issue"]));
                return false;
            }
            // An issue date after today's UTC date is rejected. An issue date equal to today
            // passes.
            if (FleetManager.DateOfIdissue > DateTime.UtcNow.Date)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["enter-valid-id-card-date-of-issue"]));
                return false;
            }

            // The valid-until date may not be earlier than today's UTC date. Today itself is
            // accepted.
            if (FleetManager.IDvalidUntilDate < DateTime.UtcNow.Date)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["id-card-valid-unitl-date-is-expried"]));
                return false;
            }

            // With the equality check below, the issue date must fall strictly before the
            // valid-until date.
            if (FleetManager.DateOfIdissue > FleetManager.IDvalidUntilDate)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["idDateValidation"]));
                return false;
            }
            if (FleetManager.DateOfIdissue == FleetManager.IDvalidUntilDate)
            {
                ValueContainer?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["id-card-date-of-issue-and-valid-until-date-should-not-be-same-date"]));
                return false;
            }


            return true;
        }
        #endregion Functions
    }
}
