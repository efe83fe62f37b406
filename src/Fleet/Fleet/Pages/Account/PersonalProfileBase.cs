/*
 * Backs the fleet manager's personal profile page. On start it reads the user id from session
 * storage, loads the ID-type metadata, then fetches the manager record and, through its CompanyId,
 * the company and its office addresses. Load removes the first two characters of each phone number
 * for display, and Save puts contryCode back in front before sending and removes two characters
 * again afterwards. Each service method sets the shared PageProcessing flag, and on failure it
 * logs, shows a generic notification and does not rethrow. The two validation methods check
 * licence and identity-document fields in a fixed order, show the first failing message and return
 * false.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Helper;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Security.Claims;
using System.Text.RegularExpressions;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.StateManagement;
using Fleet.Constants;
using Fleet.Services.Interface;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Code-behind base for the PersonalProfile component, which is also the logger's category
    /// type; the component reads the protected fields below to render.
    /// </summary>
    public class PersonalProfileBase : ComponentBase
    {
        #region Fields

        /// <summary>
        /// Sent as PageName on every request model so that each call carries the page it came from.
        /// </summary>
        private readonly string pageName = "PersonalProfile";
        /// <summary>
        /// Filled from session storage in OnInitializedAsync; Load treats empty or "0" as no
        /// signed-in user and skips fetching.
        /// </summary>
        private string AspNetUserId = string.Empty;

        [Inject]
        private IManagerService ManagerService { get; set; } = null!;

        [Inject]
        private ICompanyAddressService CompanyAddressService { get; set; } = null!;

        [Inject]
        public ILogger<PersonalProfile> Logger { get; set; } = null!;

        [Inject]
        private IMetaDataService MetaDataService { get; set; } = null!;
        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;


        [Inject]
        private IStringLocalizer<ResourceMainAccount> Localizer { get; set; } = null!;
        /// <summary>
        /// Not injected: OnInitializedAsync creates it from LocalizerComman, and every catch block
        /// below uses it to build the error message.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; } = null!;

        [Inject]
        private ILocalStorageService LocalStorage { get; set; } = null!;

        [Inject]
        private ISessionStorageService SessionStorage { get; set; } = null!;
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = null!;


        [Inject]
        private ICompanyService CompanyService { get; set; } = null!;

        /// <summary>
        /// One instance for the page's lifetime; the methods below replace its FleetManager and
        /// FleetCompany members but never the view model itself.
        /// </summary>
        protected readonly PersonalProfileView ViewModel = new();
        /// <summary>
        /// Busy flag shared by all loaders, each of which clears it in finally. Nested calls clear
        /// it early: GetFleetCompany sets it to false before Load's own finally runs.
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// Two-character prefix that Save puts in front of both phone numbers; it matches the two
        /// characters that Load and Save strip with Substring(2).
        /// </summary>
        protected string? contryCode = "49";
        /// <summary>
        /// Currently selected tab (1 or 2); Active1 and Active2 hold the "active" CSS class for the
        /// matching tab header.
        /// </summary>
        protected int tab = 1;
        protected string Active1 = "active";
        protected string Active2 = string.Empty;
        /// <summary>
        /// Maps the displayed dial code "+49" to the stored prefix "49"; it is filled with only
        /// that one entry.
        /// </summary>
        protected Dictionary<string, string>? contryCodes;
        [Inject]
        private GlobalValueState ValueStateManagement { get; set; } = null!;

        #endregion Fields
        private string UserRole = string.Empty;


        /// <summary>
        /// Request model reused by both company lookups in GetFleetCompany.
        /// </summary>
        private BaseModel baseModel = new();
        /// <summary>
        /// Order matters: the user id must be read before Load runs, and the licence classes and ID
        /// types are filled first so the form's lists are ready when the profile arrives.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // May be null or empty if the session has no id; Load then leaves the default
                // FleetManager in place.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                contryCodes = new Dictionary<string, string> { { "+49", "49" } };

                // Fills the view model's own DriverLicenseClasses collection in place instead of
                // returning a new list.
                StaticData.GetDriverLicenseClasses(ViewModel.DriverLicenseClasses);

                await IDCardTypes();
                await Load();
            }
            catch (Exception ex)
            {
                // Logs the user id as JSON so that a failed start can be traced to the account.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Loads the manager for AspNetUserId and then that manager's company. It is also called
        /// again each time tab 1 is selected.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                ViewModel.FleetManager.PageName = this.pageName;
                ViewModel.FleetManager.ActionName = "Load";
                // Skipping the call for "0" keeps a placeholder id from reaching the service.
                if (!string.IsNullOrEmpty(AspNetUserId) && AspNetUserId != "0")
                {
                    var response = await this.ManagerService.ById<MyFleetManagerModel>(ViewModel.FleetManager, AspNetUserId);
                    ViewModel.FleetManager = response.Data;
                    // Removes the two-character country prefix for editing, so "4917612345678" is
                    // shown as "17612345678". A null or shorter value throws here and ends up in
                    // the catch below.
                    ViewModel.FleetManager.Mobile = ViewModel.FleetManager.Mobile!.Substring(2);
                    ViewModel.FleetManager.AdditionalPhoneNumber = ViewModel.FleetManager.AdditionalPhoneNumber!.Substring(2);
                    // Chained here so the company always matches the manager that was just loaded.
                    await GetFleetCompany(ViewModel.FleetManager.CompanyId);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, ViewModel.FleetManager }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {

                PageProcessing = false;
            }
        }

        /// <summary>
        /// Switches tabs by clearing both header classes and then marking only the selected one.
        /// Any index other than 1 or 2 leaves both headers inactive but still sets tab.
        /// </summary>
        protected async Task ChangeTab(int index)
        {
            // Cleared so a switch never leaves the page in its busy state; tab 1 then sets it
            // again through Load.
            PageProcessing = false;
            this.Active1 = string.Empty;
            this.Active2 = string.Empty;

            // Only tab 1 reloads from the server, which throws away unsaved edits made on that
            // tab.
            if (index == 1)
            {
                this.Active1 = "active";
                await this.Load();
            }
            else if (index == 2)
            {
                this.Active2 = "active";
            }

            this.tab = index;
        }



        /// <summary>
        /// Stores the company id and, for a positive id, fetches the company and its addresses with
        /// two separate service calls.
        /// </summary>
        protected async Task GetFleetCompany(int companyId)
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = this.pageName;
                baseModel.ActionName = "GetFleetCompany";

                // Written to both stores before the id is checked, so 0 or a negative id is also
                // stored.
                await LocalStorage.SetItemAsync("CompanyId", companyId);
                await SessionStorage.SetItemAsync("CompanyId", companyId);
                this.ViewModel.FleetCompany.PageName = pageName;
                // Ids of zero or below skip both lookups and leave the current FleetCompany in
                // place.
                if (companyId > 0)
                {
                    var fleetCompanyResponse = await this.CompanyService.GetById<FleetCompanyModel>(baseModel, companyId);
                    ViewModel.FleetCompany = fleetCompanyResponse.Data;
                    if (this.ViewModel.FleetCompany.OfficeAddresses != null)
                    {
                        // Picks the first address whose type is "HQ"; it becomes null when the
                        // company has addresses but none with that type.
                        ViewModel.OfficeAddresses = this.ViewModel.FleetCompany.OfficeAddresses.FirstOrDefault(o => o.AddressType == "HQ");
                    }
                    // A separate call keyed by the company id; its result goes to
                    // getOfficeAddresses, apart from the HQ address chosen above.
                    var officeAddressesResponse = await this.CompanyAddressService.ById<OfficeAddresses>(this.baseModel, companyId);
                    this.ViewModel.getOfficeAddresses = officeAddressesResponse.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetFleetCompany), JsonHelper.ToJson(new { AspNetUserId, companyId, ViewModel.FleetManager, ViewModel.FleetCompany }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {

                PageProcessing = false;
            }
        }

        /// <summary>
        /// Sends the edited profile with the phone prefix and the session role attached, then
        /// restores the unprefixed numbers and navigates to /profile.
        /// </summary>
        protected async Task Save()
        {
            // These locals let the catch block put the user's unprefixed input back if anything
            // fails after the numbers were prefixed.
            bool prefixed = false;
            string? mobile = null;
            string? additionalPhoneNumber = null;
            try
            {
                PageProcessing = true;
                ViewModel.FleetManager.PageName = this.pageName;
                ViewModel.FleetManager.ActionName = "Update";
                mobile = ViewModel.FleetManager.Mobile;
                additionalPhoneNumber = ViewModel.FleetManager.AdditionalPhoneNumber;
                // Set before the concatenation, so even a failure during prefixing restores the
                // original values.
                prefixed = true;
                // Example: contryCode "49" and Mobile "17612345678" give "4917612345678", the form
                // that Load expects to strip.
                ViewModel.FleetManager.Mobile = contryCode + ViewModel.FleetManager.Mobile;
                ViewModel.FleetManager.AdditionalPhoneNumber = contryCode + ViewModel.FleetManager.AdditionalPhoneNumber;
                // Trims whitespace from the model's strings; the returned object replaces
                // FleetManager, so later steps work on that result.
                ViewModel.FleetManager = WhiteSpaceHelper.RtrimLtrim(ViewModel.FleetManager);
                UserRole = await SessionStorage.GetItemAsync<string>("UserRole");
                // Any earlier role list is replaced by a single entry, the UserRole value from
                // session storage.
                ViewModel.FleetManager.Roles = new List<string>();
                ViewModel.FleetManager.Roles.Add(UserRole);
                // Keyed by the AspnetUserId carried on the model itself, not the AspNetUserId
                // field read at start.
                var response = await this.ManagerService.MyProfileUpdate<Guid?>(ViewModel.FleetManager, ViewModel.FleetManager.AspnetUserId);
                if (response.Succeeded)
                {
                    this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(this.LocalizerComman["managerDetailsUpdated"]));
                }
                else if (response != null && !response.Succeeded && response.Messages.Count > 0)
                {
                    // Only the first server message is shown, even when several are returned.
                    this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
                }
                // Strips the prefix again whatever the result, so the form shows the same numbers
                // the user entered.
                ViewModel.FleetManager.Mobile = ViewModel.FleetManager.Mobile!.Substring(2);
                ViewModel.FleetManager.AdditionalPhoneNumber = ViewModel.FleetManager.AdditionalPhoneNumber!.Substring(2);
                prefixed = false;
                // Runs after both success and a failure reported by the server; only an exception
                // skips it.
                this.NavigationManager?.NavigateTo("/profile", forceLoad: false, replace: false);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { AspNetUserId, ViewModel.FleetManager, ViewModel.FleetCompany }));
                // Once the numbers are prefixed, any exception restores the user's values so that
                // a retry does not prefix them twice.
                if (prefixed && ViewModel.FleetManager != null)
                {
                    ViewModel.FleetManager.Mobile = mobile;
                    ViewModel.FleetManager.AdditionalPhoneNumber = additionalPhoneNumber;
                }
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }


        /// <summary>
        /// Loads the "IDType" metadata list for the ID-type selector and stores it on the view
        /// model.
        /// </summary>
        public async Task IDCardTypes()
        {
            try
            {
                PageProcessing = true;
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = this.pageName;
                metaDataBaseModel.ActionName = "IDCardTypes";
                // This metadata name chooses which list the service returns.
                metaDataBaseModel.MetaDataName = "IDType";
                var metaData = await this.MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                this.ViewModel.IDTypes = metaData.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(IDCardTypes), JsonHelper.ToJson(new { this.ViewModel.IDTypes }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Checks the licence fields in order and stops at the first failure with its own localized
        /// message. Number, issue date and class are required; the issue date must not be later
        /// than today (UTC), the control date must not be before today, and the issue date must be
        /// before the control date.
        /// </summary>
        private bool ValidateUsersDrivingLicenseInputes()
        {
            // Anchored pattern: exactly 11 characters from the listed ranges, with nothing before
            // or after.
            Regex regex1 = new Regex(@"^[A-z0-9]{11}$");
            if (string.IsNullOrEmpty(ViewModel.FleetManager.DrivingLicenceNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-driver-license-number"]));
                return false;
            }

            if (!regex1.IsMatch(ViewModel.FleetManager.DrivingLicenceNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-driver-license-number"]));
                return false;
            }
            if (!ViewModel.FleetManager.DateOfLicenseIssue.HasValue)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-driver-license-date-of-issue"]));
                return false;
            }
            // Compared with the UTC date, so an issue date of today passes and tomorrow fails.
            if (ViewModel.FleetManager.DateOfLicenseIssue > DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-driver-license-date-of-issue"]));
                return false;
            }
            if (string.IsNullOrEmpty(ViewModel.FleetManager.LicenseClass))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-driver-license-class"]));
                return false;
            }
            // A control date of today still passes; only dates before today count as expired.
            if (ViewModel.FleetManager.LicenseControlDate < DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["driver-license-is-expried"]));
                return false;
            }
            // Together with the equality check below, this requires the issue date to be before
            // the control date; for example, issue 2020-05-01 and control 2020-05-01 is rejected.
            if (ViewModel.FleetManager.DateOfLicenseIssue > ViewModel.FleetManager.LicenseControlDate)
            {
                this.ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["licenseDateValidation"]));
                return false;
            }
            if (ViewModel.FleetManager.DateOfLicenseIssue == ViewModel.FleetManager.LicenseControlDate)
            {
                this.ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["driver-licesne-date-of-issue-and-license-control-date-should-not-be-same-date"]));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the identity-document fields in order with the same rules as the licence check:
        /// type and number are required, the number must fit the format for its type, then place of
        /// issue, the issue date rules and the valid-until rules follow.
        /// </summary>
        private bool ValidateUsersIdentityCardInputes()
        {
            // Driving-licence numbers need 11 characters; passports and identity cards need 9 and
            // use two identical patterns.
            Regex regex1 = new Regex(@"^[A-z0-9]{11}$");
            Regex regexPassport = new Regex(@"^[A-z0-9]{9}$");
            Regex regexIdentityCard = new Regex(@"^[A-z0-9]{9}$");

            if (string.IsNullOrEmpty(ViewModel.FleetManager.IDtype))
            {
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["select-id-card-type"]));
                return false;
            }
            if (string.IsNullOrEmpty(ViewModel.FleetManager.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-id-card-number"]));
                return false;
            }
            // Only these three type values have a format rule; any other type needs only a
            // non-empty number.
            if (ViewModel.FleetManager.IDtype == "DrivingLicense")
            {
                if (!regex1.IsMatch(ViewModel.FleetManager.IDcardNumber))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-driver-license-number"]));
                    return false;
                }
            }
            if (ViewModel.FleetManager.IDtype == "IdentityCard")
            {
                if (!regexIdentityCard.IsMatch(ViewModel.FleetManager.IDcardNumber))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-identity-card-number"]));
                    return false;
                }
            }
            if (ViewModel.FleetManager.IDtype == "Passport")
            {
                if (!regexPassport.IsMatch(ViewModel.FleetManager.IDcardNumber))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-passport-number"]));
                    return false;
                }
            }
            // Checked after the number format, so a badly formatted number is reported before a
            // missing place of issue.
            if (string.IsNullOrEmpty(ViewModel.FleetManager.PlaceOfIssue))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-id-card-place-of-issue"]));
                return false;
            }
            if (!ViewModel.FleetManager.DateOfIdissue.HasValue)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-id-card-date-of-issue"]));
                return false;
            }
            if (ViewModel.FleetManager.DateOfIdissue > DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-id-card-date-of-issue"]));
                return false;
            }
            // A valid-until date of today passes; only dates before today count as expired.
            if (ViewModel.FleetManager.IDvalidUntilDate < DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["id-card-valid-unitl-date-is-expried"]));
                return false;
            }
            if (ViewModel.FleetManager.DateOfIdissue > ViewModel.FleetManager.IDvalidUntilDate)
            {
                this.ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["idDateValidation"]));
                return false;
            }
            // The issue and valid-until dates must differ, so both the later and the equal cases
            // fail and the issue date must come first.
            if (ViewModel.FleetManager.DateOfIdissue == ViewModel.FleetManager.IDvalidUntilDate)
            {
                this.ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(this.LocalizerComman["id-card-date-of-issue-and-valid-until-date-should-not-be-same-date"]));
                return false;
            }
            return true;
        }
    }
}
