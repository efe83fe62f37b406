/*
 * Backs a Blazor form that registers a company vehicle. On first render it reads the logged-in
 * user, the company and any car identification chosen on an earlier step from session storage, and
 * prefills the vehicle model from them. Load then fills the form's lookup lists from the services:
 * cost centers, employees, fuel types, manufacturers, models and variants, wheel data, leasing
 * modes, management options and clients. UI handlers then refine the shared vehicleModel: a
 * management type and client reload the candidate users, a leasing mode may load leasing
 * companies, plate parts are normalized and tire sizes are collected per season. Save validates
 * and clears fields that do not apply, then Create joins the plate and posts the model. One
 * baseModel instance carries page and action names into most service calls, and most methods catch
 * their own exceptions, log them and show a generic notification.
 */
using System.Text.RegularExpressions;
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Component base whose fields are the form state: vehicleModel is the object that gets posted,
    /// and the many lists are lookup data filled once by Load or refreshed by the handlers.
    /// </summary>
    public class AddUpdateVehicleInformationBase : ComponentBase
    {
        /// <summary>
        /// GetLeasingCompanies writes the chosen mode here and reads it back as the request
        /// argument; the cost center that is actually posted is vehicleModel.CostCenter.
        /// </summary>
        public CompanyVehicleCreateModel GetCustomerVehicleByIdResponse { get; set; } = new CompanyVehicleCreateModel();
        /// <summary>
        /// Options returned by the single metadata request in LoadLeasingCompanyMode.
        /// </summary>
        public List<MetaDataModel> LeasingCompanyMode = new List<MetaDataModel>();
        /// <summary>
        /// Management-type options filled by LoadVehicleManageBy.
        /// </summary>
        public List<MetaDataModel> VehicleManageBy = new List<MetaDataModel>();

        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        [Inject] private IManagerService ManagerService { get; set; }
        [Inject] private ICompanyAddressService CompanyAddressService { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Inject] private ICompanyService CompanyService { get; set; }
        [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; }
        [Inject] private IWheelHotelService WheelHotelService { get; set; }
        [Inject] private IVehicleModelService VehicleModelService { get; set; }
        [Inject] private IVehicleModelVariantService VehicleModelVariantService { get; set; }
        [CascadingParameter] public Task<AuthenticationState> AuthenticationState { get; set; }
        [Inject] public IServices ApiServices { get; set; }
        [Inject] public ILogger<UpdateVehicleInformation> Logger { get; set; }
        /// <summary>
        /// Used here only inside error-log payloads; saving always goes through
        /// CompanyVehicleService.Post in Create.
        /// </summary>
        [Parameter] public string VehicleId { get; set; }
        [Parameter] public string GoBackUrl { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Created at the start of OnInitializedAsync from the common localizer, so every later
        /// handler can format its notifications with it.
        /// </summary>
        private DisplayHelper DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }
        [Inject] private ILeasingCompanyService LeasingCompanyService { get; set; }
        /// <summary>
        /// Company of the logged-in user, read from session. Create copies it into
        /// vehicleModel.CompanyId under Fixed pricing, and OnUserChangeHandler loads users for it
        /// when pricing is not Dynamic.
        /// </summary>
        protected int CompanyId { get; set; } = 0;
        [Inject] private IEmployeeService EmployeeService { get; set; }
        [Inject] private IVehicleManufactureService VehicleManufactureService { get; set; }
        /// <summary>
        /// Page 1 is used for both paged queries here, employees and wheel hotels, each with
        /// ConstantVariables.PageSize.
        /// </summary>
        protected int PageNumber { get; set; } = 1;
        /// <summary>
        /// Declared as a parameter, but OnInitializedAsync and Load both overwrite it from session
        /// storage, so a value passed in by a parent does not survive initialization.
        /// </summary>
        [Parameter] public CarIdentificationDetail SelectedCarIdentification { get; set; }
        public VehicleModelDetailByNatcodeResponse VehicleModelDetailByNatcode { get; set; }
        /// <summary>
        /// Working model of the form: prefilled from the identification lookup, edited by the
        /// handlers, and posted unchanged by Create.
        /// </summary>
        protected VehicleModel vehicleModel = new VehicleModel();
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = [];
        protected int Years { get; set; } = 0;
        protected int Months { get; set; } = 0;
        protected int Days { get; set; } = 0;
        /// <summary>
        /// Session value compared against "Dynamic" and "Fixed". Dynamic makes employee lists load
        /// by the vehicle's client company and skips the automatic user reload in
        /// OnUserChangeHandler; Fixed makes Create save under the session CompanyId.
        /// </summary>
        public string PricingModel { get; set; } = string.Empty;
        /// <summary>
        /// True only while OnUserChangeHandler runs; its finally block resets it.
        /// </summary>
        protected bool VehicleLoader = false;
        private string LogedInUser = string.Empty;
        private string UserType = string.Empty;
        /// <summary>
        /// Stamped as PageName on every request model built in this class.
        /// </summary>
        private readonly string pageName = "AddUpdateVehicleInformation";
        /// <summary>
        /// Busy flag set by Load, LoadFleetEmployees and Create; Load and Create clear it in their
        /// finally blocks.
        /// </summary>
        protected bool PageProcessing = true;
        protected bool ViewCarIdentification = false;
        protected bool ViewCarIdentificationDetails = false;
        protected List<CostCenterModel> costCenterModels = new List<CostCenterModel>();
        protected List<MetaDataModel> metaDataModel = [];
        protected List<MetaDataModel> TyreProfiles = [];
        public SearchWheelHotelQuery searchWheelHotelQuery = new SearchWheelHotelQuery();
        protected SearchEmployeeQuery searchEmployeeQuery = new SearchEmployeeQuery();
        protected List<LeasingCompanyModel> leasingCompanyModels { get; set; } = new List<LeasingCompanyModel>();
        protected List<OfficeAddresses> companyOfficeAddresses = new List<OfficeAddresses>();
        protected string ErrorMessage = string.Empty;
        protected List<CarModel> CarModel { get; set; } = [];
        /// <summary>
        /// Stays true until OnInitializedAsync finishes, and its finally block clears it on failure
        /// as well.
        /// </summary>
        protected bool pageLoader = true;
        public List<MetaDataModel> WheelLocation = [];
        protected List<WheelHotelModel> wheelHotelModels = [];
        protected List<ManufacturerModel> CarManufacture { get; set; } = [];
        public List<VehicleModelVariantModel> VehicleVariant { get; set; } = [];
        /// <summary>
        /// Fixed once in UTC when the component instance is constructed.
        /// </summary>
        protected readonly DateTime DateOfRegistration = DateTime.UtcNow;
        protected List<EmployeeModel> GetAllEmployees { get; set; } = [];
        /// <summary>
        /// Written only by GetLeasingCompaniesByCompanyIdAndLeasingMode: true for the financial and
        /// full-service leasing modes, false for every other mode.
        /// </summary>
        protected bool showLeasingCompanyDropDown { get; set; } = false;
        protected List<MetaDataModel> WheelSeason = [];
        protected List<MetaDataModel> WheelSize = [];
        /// <summary>
        /// One request header object shared by many calls; each caller rewrites PageName and
        /// ActionName right before its own request, and because Load awaits its steps one by one
        /// each request carries its own action name.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        protected CarServicePlanByNatcodeResponseModel CarServicePlanByNatcodeResponse { get; set; } = new CarServicePlanByNatcodeResponseModel();
        protected CarServicePlanByNatcodeQueryModel CarServicePlanByNatcodeQuery { get; set; } = new CarServicePlanByNatcodeQueryModel();

        #region FleetOwner
        /// <summary>
        /// Candidates for the user dropdown. The loader that matches the management type replaces
        /// it, and OnUserChangeHandler empties it whenever the type changes.
        /// </summary>
        public List<VehicleUsers> vehicleUsers = [];
        public List<UserVehicleModel> FleetUser = new List<UserVehicleModel>();
        /// <summary>
        /// Logged-in user id from session. Save makes it the vehicle's AspnetUserId for Owned, and
        /// GetEmployeeByManagerId uses it as the manager key.
        /// </summary>
        protected string AspNetUserId = string.Empty;
        #endregion

        #region Start
        //OnInitializedAsync
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // The page-level spinner stays on until the finally block runs, whether loading
                // succeeds or fails.
                pageLoader = true;
                // Created before any awaited call so that the catch block below can format its
                // message.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Reads the identification chosen on an earlier step, plus the vehicle details
                // resolved for it, from session storage.
                SelectedCarIdentification = await SessionStorage.GetItemAsync<CarIdentificationDetail>("SelectedCarIdentification");
                VehicleModelDetailByNatcode = await SessionStorage.GetItemAsync<VehicleModelDetailByNatcodeResponse>("VehicleModelDetailByNatcode");
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                LogedInUser = await SessionStorage.GetItemAsync<string>("LogedInUser");
                // With no cached display name, take it from the authentication state and store it
                // in session, so later loads of the page skip this lookup.
                if (string.IsNullOrEmpty(LogedInUser))
                {
                    var authState = await AuthenticationState;
                    var user = authState.User;
                    if (user != null && user.Identity.IsAuthenticated && user.Identity.IsAuthenticated)
                    {
                        LogedInUser = user.Identity.Name;
                        await SessionStorage.SetItemAsync("LogedInUser", LogedInUser);
                    }
                }
                // Prefill only when an identification exists. VehicleModelDetailByNatcode is read
                // without a null check, so it must be in session whenever the identification is;
                // otherwise the catch below logs the error and Load does not run.
                if (SelectedCarIdentification != null)
                {
                    // The manufacturer, model and variant ids copied in the next lines decide
                    // which model and variant lists Load fetches.
                    vehicleModel.Natcode = VehicleModelDetailByNatcode.Natcode.Trim();
                    vehicleModel.FuelType = SelectedCarIdentification.Fuel;
                    vehicleModel.VehicleManufactureId = VehicleModelDetailByNatcode.VehicleManufactureId;
                    vehicleModel.VehicleModelId = VehicleModelDetailByNatcode.VehicleModelId;
                    vehicleModel.VehicleModelVariantId = VehicleModelDetailByNatcode.VehicleModelVariantId;
                    vehicleModel.PoweKw = VehicleModelDetailByNatcode.PowerKw;
                    vehicleModel.HorsePower = VehicleModelDetailByNatcode.HorsePower;
                    // The two KBA fields and the registration date come from their own session
                    // keys, not from the natcode detail.
                    vehicleModel.KbaField21 = await SessionStorage.GetItemAsync<string>("KbaField21");
                    vehicleModel.KbaField22 = await SessionStorage.GetItemAsync<string>("KbaField22");
                    vehicleModel.VehicleRegistrationDate = await SessionStorage.GetItemAsync<DateTime>("VRegistrationDate");
                }
                // Load runs after the prefill because BindCarModel and GetVariantByVehicle read
                // the manufacturer and model ids set above.
                await Load();
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                pageLoader = false;
            }
        }
        //GetLeasingCompnay
        protected async Task GetLeasingCompnay(string mode)
        {
            try
            {
                // The chosen mode is recorded as the vehicle's cost center before any lookup, so
                // it is kept even if the fetch throws.
                vehicleModel.CostCenter = mode;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetLeasingCompnay);

                // Owned triggers no lookup, and the previously loaded leasing company list is then
                // left unchanged.
                if (vehicleModel.CostCenter != null && mode != "Owned")
                {
                    var getAllLeasingCompanies = await LeasingCompanyService.GetAllByCompanyLeasingMode<LeasingCompanyModel>(baseModel, CompanyId.ToString(), mode);
                    leasingCompanyModels = getAllLeasingCompanies.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetLeasingCompnay), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, vehicleModel, mode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //GetLeasingCompanies
        private async Task GetLeasingCompanies(string leasingCompanyMode)
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetLeasingCompanies);
                // The mode is stored in GetCustomerVehicleByIdResponse and read back from there as
                // the request argument.
                GetCustomerVehicleByIdResponse.CostCenter = leasingCompanyMode;
                var getAllLeasingCompanies = await LeasingCompanyService.GetAllByCompanyLeasingMode<LeasingCompanyModel>(baseModel, CompanyId.ToString(), GetCustomerVehicleByIdResponse.CostCenter);
                // A failed call and an empty result both end in an empty list, so the dropdown
                // never keeps companies that belong to a previously chosen mode.
                if (getAllLeasingCompanies.Succeeded && getAllLeasingCompanies.Data.Any())
                {
                    leasingCompanyModels = getAllLeasingCompanies.Data;
                }
                else
                {
                    leasingCompanyModels = new List<LeasingCompanyModel>();
                }

                // Asks Blazor to re-render now with the replaced list.
                StateHasChanged();
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetLeasingCompanies), JsonHelper.ToJson(new { CompanyId, leasingCompanyMode, leasingCompanyModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //GetLeasingCompaniesByCompanyIdAndLeasingMode
        public async Task GetLeasingCompaniesByCompanyIdAndLeasingMode(string leasingCompanyMode)
        {
            // Set before the try, so the cost center is recorded even if the lookup below throws.
            vehicleModel.CostCenter = leasingCompanyMode;
            try
            {
                // Example: FinancialLeasing shows the dropdown and loads companies for that mode;
                // any other mode hides the dropdown and only records the mode in
                // GetCustomerVehicleByIdResponse.
                if (leasingCompanyMode == Fleet.Constants.CommonProperty.LeasingCompanyMode.FinancialLeasing || leasingCompanyMode == Fleet.Constants.CommonProperty.LeasingCompanyMode.FullServiceLeasing)
                {
                    showLeasingCompanyDropDown = true;
                    await GetLeasingCompanies(leasingCompanyMode);
                }
                else
                {
                    showLeasingCompanyDropDown = false;
                    this.GetCustomerVehicleByIdResponse.CostCenter = leasingCompanyMode;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetLeasingCompaniesByCompanyIdAndLeasingMode), JsonHelper.ToJson(new { CompanyId, leasingCompanyMode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //Load
        protected async Task Load()
        {
            try
            {
                // PageProcessing stays true for the whole sequence; the finally below clears it
                // even if a step throws.
                PageProcessing = true;
                // Re-reads the session values that OnInitializedAsync also read, so they are
                // current whenever Load runs.
                SelectedCarIdentification = await SessionStorage.GetItemAsync<CarIdentificationDetail>("SelectedCarIdentification");
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
                // Copied into the model so the pricing model travels with the posted vehicle.
                vehicleModel.PricingModel = PricingModel;
                // Steps are awaited one after another, and most catch their own errors, so a
                // failed lookup leaves its list at its earlier value while the remaining lists
                // still load.
                await GetCostCenter();
                await LoadFleetEmployees();
                await LoadFuelTypes();
                await LoadManufacturer();
                await GetWheelLocation();
                await GetWheelLocationAddress();
                // Model and variant lists follow the manufacturer and model ids prefilled in
                // OnInitializedAsync; GetVariantByVehicle sends no request for an id of 0 or less.
                await BindCarModel(vehicleModel.VehicleManufactureId);
                await GetVariantByVehicle(vehicleModel.VehicleModelId);
                await LoadLeasingCompanyMode();
                await GetTyreProfiles();
                await LoadVehicleManageBy();
                // Runs after LoadVehicleManageBy, which refreshes PricingModel, because its
                // Employee branch chooses the employee loader from PricingModel.
                await BindUserVehicleDetails();
                await GetWheelSeason();
                await GetWheelSize();
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, vehicleModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        //GetWheelSize
        protected async Task GetWheelSize()
        {
            try
            {
                // Metadata list named WheelSize; on a failed call the previous list is kept.
                var query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(GetWheelSize),
                    MetaDataName = "WheelSize"
                };
                var result = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                if (result.Succeeded)
                {
                    WheelSize = result.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelSize));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }

        }
        //GetWheelSeason
        protected async Task GetWheelSeason()
        {
            try
            {
                // Same pattern as GetWheelSize, for the metadata list named Season.
                var query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(GetWheelSeason),
                    MetaDataName = "Season"
                };
                var result = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                if (result.Succeeded)
                {
                    WheelSeason = result.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelSeason));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }

        }
        //OnUserChangeHandler

        protected async Task OnUserChangeHandler(string SelectedUserType)
        {
            try
            {
                // Marks the user list as loading; the finally block clears the flag.
                VehicleLoader = true;
                // Changing the management type clears the client and user chosen under the
                // previous type and empties the candidate list, so a user picked for the old type
                // cannot be saved.
                vehicleModel.SelectedValue = SelectedUserType;
                vehicleModel.CompanyId = default(int?);
                vehicleModel.SelectedUser = null;
                vehicleUsers = new List<VehicleUsers>();
                // When pricing is not Dynamic the list reloads at once for the logged-in company;
                // with Dynamic it stays empty until OnClientsByCompanyChange runs with a chosen
                // client.
                if (PricingModel != "Dynamic") await OnClientsByCompanyChange(CompanyId);
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnUserChangeHandler), JsonHelper.ToJson(new { SelectedUserType }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                VehicleLoader = false;
            }
        }
        //BindUserVehicleDetails
        private async System.Threading.Tasks.Task BindUserVehicleDetails()
        {
            // Loads the client list first, then restores the management type and user from the
            // model's stored VehicleManageBy and user ids, loading the matching candidate list
            // before setting SelectedUser so the selection is among the options.
            await GetClientsByCompanyForDropDown();

            // Owned and Manager restore from ManagerAspnetUserId, Employee from AspnetUserId; if
            // the needed id is null or the type is any other value, nothing is selected.
            if (vehicleModel.VehicleManageBy == "Owned" && vehicleModel.ManagerAspnetUserId != null)
            {
                vehicleModel.SelectedValue = "Owned";
                await GetOwnedUser();
                vehicleModel.SelectedUser = vehicleModel.ManagerAspnetUserId;
            }
            else if (vehicleModel.VehicleManageBy == "Manager" && vehicleModel.ManagerAspnetUserId != null)
            {
                vehicleModel.SelectedValue = "Manager";
                await GetManagersByCompanyId();
                vehicleModel.SelectedUser = vehicleModel.ManagerAspnetUserId;
            }
            else if (vehicleModel.VehicleManageBy == "Employee" && vehicleModel.AspnetUserId != null)
            {
                vehicleModel.SelectedValue = "Employee";
                // Dynamic pricing looks employees up by the vehicle's client company, any other
                // pricing by the logged-in manager.
                if (PricingModel == "Dynamic")
                {
                    await GetEmployeeByCompanyId(vehicleModel.CompanyId);
                }
                else
                {
                    await GetEmployeeByManagerId();
                }
                vehicleModel.SelectedUser = vehicleModel.AspnetUserId;
            }
        }
        //OnUserSelectionChangeHandler
        protected async Task OnUserSelectionChangeHandler(string newSelectedUser)
        {
            // Only records the choice; Save later copies it into AspnetUserId for Manager and
            // Employee.
            vehicleModel.SelectedUser = newSelectedUser;
        }
        //Save
        protected async Task Save()
        {
            try
            {
                // Checks run in order and each failure shows one message and stops: at least one
                // tire size, then a user whenever a management type is set, then an address for
                // the hotel wheel location.
                if (vehicleModel.VehicleWheelSizes.Count == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["wheelTireDetailsRequired"]));
                    return;
                }
                if (vehicleModel.SelectedValue != null)
                {
                    if (vehicleModel.SelectedUser == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["userRequired"]));
                        return;
                    }
                }
                else
                {
                    // With no management type both user ids are cleared, so the vehicle is saved
                    // without an assigned user.
                    vehicleModel.AspnetUserId = null;
                    vehicleModel.ManagerAspnetUserId = null;
                }

                // Owned assigns the vehicle to the logged-in user, Manager and Employee to the
                // picked user. Example: SelectedValue Employee with SelectedUser u1 gives
                // AspnetUserId u1 and VehicleManageBy Employee.
                if (vehicleModel.SelectedValue == "Owned")
                {
                    vehicleModel.AspnetUserId = this.AspNetUserId;

                }
                else if (vehicleModel.SelectedValue == "Manager" || vehicleModel.SelectedValue == "Employee")
                {
                    vehicleModel.AspnetUserId = vehicleModel.SelectedUser;
                }
                // Written back so VehicleManageBy matches the type that was validated, including
                // null.
                vehicleModel.VehicleManageBy = vehicleModel.SelectedValue;

                // Any location type other than the hotel one, compared in lower case, drops the
                // hotel address id and storage number so they are not saved with other locations;
                // an empty type is treated the same way.
                if (string.IsNullOrEmpty(vehicleModel.WheelLocationType) || !string.Equals(vehicleModel.WheelLocationType.ToLower(), "ronyahotel"))
                {
                    vehicleModel.WheelLocationId = null;
                    vehicleModel.StorageNumber = null;
                }
                else if (string.Equals(vehicleModel.WheelLocationType.ToLower(), "ronyahotel"))
                {
                    // The hotel type needs an address picked through selecedHotelAddress before
                    // the vehicle can be saved.
                    if (vehicleModel.WheelLocationId == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["Selectaddressforwheellocation"]));
                        return;
                    }
                }

                // Create has its own try/finally, which handles the busy flag, the notification
                // and navigation.
                await Create();
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, vehicleModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //Create
        public async Task Create()
        {
            try
            {
                vehicleModel.PageName = pageName;
                vehicleModel.ActionName = nameof(Create);
                // Joins the three plate parts with hyphens after trimming each one, e.g. AB, CD
                // and 1234E give AB-CD-1234E; a null part makes Trim throw, and the catch then
                // shows the generic error.
                vehicleModel.LicensePlateNumber = $"{vehicleModel.LicensePlateNumber1.Trim()}-{vehicleModel.LicensePlateNumber2.Trim()}-{vehicleModel.LicensePlateNumber3.Trim()}";
                PageProcessing = true;
                // Fixed pricing saves under the logged-in company; otherwise
                // vehicleModel.CompanyId keeps the client set by OnClientsByCompanyChange.
                if (PricingModel == "Fixed")
                {
                    vehicleModel.CompanyId = CompanyId;
                }
                // Posts the whole model; on success the page shows a create notification and moves
                // to the vehicle list.
                var response = await CompanyVehicleService.Post<int>(vehicleModel);
                if (response != null && response.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(response, LocalizerComman["Vehicle"]));
                    NavigationManager?.NavigateTo("/vehicles-tab");
                }
                else if (response != null && !response.Succeeded && response.Messages.Count > 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Create), JsonHelper.ToJson(new { CompanyId, vehicleModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        //GetCostCenter
        protected async Task GetCostCenter()
        {
            try
            {
                #region Assign PageName and ActionName
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetCostCenter);
                #endregion
                if (!string.IsNullOrEmpty(CompanyId.ToString()))
                {
                    // Cost center options are the company's addresses of type Invoice.
                    var result = await CompanyAddressService.GetAddressType<CostCenterModel>(baseModel, CompanyId.ToString(), "Invoice");
                    costCenterModels = result.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCostCenter), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, costCenterModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //LoadVehicleManageBy
        protected async Task LoadVehicleManageBy()
        {
            try
            {
                // Refreshes PricingModel from session; BindUserVehicleDetails relies on it right
                // after this step in Load.
                PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
                MetaDataBaseModel query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(LoadVehicleManageBy),
                    MetaDataName = "VehicleManageBy"
                };
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                VehicleManageBy = response.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadVehicleManageBy), JsonHelper.ToJson(new { VehicleManageBy }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //GetOwnedUser
        protected async Task GetOwnedUser()
        {
            try
            {
                // Owned needs no lookup: the only candidate is the logged-in user, built locally
                // with Id 1 and the session user id, so SelectedUser can match AspNetUserId.
                VehicleUsers user = new VehicleUsers()
                {
                    Id = 1,
                    Name = LogedInUser,
                    AspnetUserId = AspNetUserId,
                    UserType = "Owned",
                };
                vehicleUsers = new List<VehicleUsers> { user };
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetOwnedUser), JsonHelper.ToJson(new { AspNetUserId, FleetUser }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //GetEmployeeByManagerId
        protected async Task GetEmployeeByManagerId()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetEmployeeByManagerId);
                // Employees under the logged-in manager, keyed by the session AspNetUserId;
                // vehicleUsers is replaced only when the call succeeds.
                var getAllEmployees = await EmployeeService.GetEmployeeByManagerId<VehicleUsers>(baseModel, AspNetUserId);
                if (getAllEmployees.Succeeded)
                {
                    vehicleUsers = getAllEmployees.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeByManagerId), JsonHelper.ToJson(new { AspNetUserId, FleetUser }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
        //GetManagersByCompanyId
        protected async Task GetManagersByCompanyId()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetManagersByCompanyId);
                // Keyed by the vehicle's client company in vehicleModel.CompanyId, which
                // OnClientsByCompanyChange sets before it calls this method.
                var getAllEmployees = await ManagerService.GetManagersByCompanyId<VehicleUsers>(baseModel, vehicleModel.CompanyId.ToString());
                if (getAllEmployees.Succeeded)
                {
                    vehicleUsers = getAllEmployees.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetManagersByCompanyId), JsonHelper.ToJson(new { CompanyId, FleetUser }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //LoadFleetEmployees
        protected async Task LoadFleetEmployees()
        {
            try
            {
                searchEmployeeQuery.PageName = pageName;
                // The request is tagged with the Load action name, the method that calls this one.
                searchEmployeeQuery.ActionName = nameof(Load);
                // Trims the query's strings and sets paging; the busy flag set below stays on
                // until Load's finally clears it.
                searchEmployeeQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeQuery);
                searchEmployeeQuery.PageNumber = PageNumber;
                searchEmployeeQuery.PageSize = ConstantVariables.PageSize;

                PageProcessing = true;

                #region AspNetUserId
                // Read again so the manager filter uses the current session user.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                #endregion

                #region SearchEmployeeQuery
                searchEmployeeQuery.managerAspnetUserId = AspNetUserId;
                // Trimmed again after the manager id is added; the first page of that manager's
                // employees then replaces GetAllEmployees when the call succeeds.
                searchEmployeeQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeQuery);
                var getAllEmployees = await EmployeeService.GetById<EmployeeModel>(searchEmployeeQuery);
                if (getAllEmployees.Succeeded)
                {
                    this.GetAllEmployees = getAllEmployees.Data;
                }
                #endregion
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadFleetEmployees), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, searchEmployeeQuery, GetAllEmployees }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //LoadFuelTypes
        protected async Task LoadFuelTypes()
        {
            try
            {
                // Fuel types come from the metadata list named FuelType and fill metaDataModel.
                var query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(LoadFuelTypes),
                    MetaDataName = "FuelType"
                };
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                metaDataModel = response.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadFuelTypes), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, metaDataModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //selecedHotelAddress
        public void selecedHotelAddress(int Id)
        {
            // Stores the picked wheel-hotel address; Save requires this value when the hotel
            // location type is chosen.
            vehicleModel.WheelLocationId = Id;
        }
        //LoadLeasingCompanyMode
        protected async Task LoadLeasingCompanyMode()
        {
            try
            {
                // One request names two metadata lists separated by a comma, and the returned list
                // fills LeasingCompanyMode.
                var query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(LoadLeasingCompanyMode),
                    MetaDataName = "LeasingCompanyMode,CostCenter"
                };
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                LeasingCompanyMode = response.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadLeasingCompanyMode), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, LeasingCompanyMode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //LoadManufacturer
        protected async Task LoadManufacturer()
        {
            try
            {
                // Tagged with the Load action name; fills the manufacturer list from which an id
                // is later passed to BindCarModel.
                baseModel.ActionName = nameof(Load);
                baseModel.PageName = pageName;
                var manufacturers = await VehicleManufactureService.GetAllManufacture<ManufacturerModel>(baseModel);
                CarManufacture = manufacturers.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadManufacturer), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, CarManufacture }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //BindCarModel
        protected async Task BindCarModel(int ManufactureId)
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(BindCarModel);
                // Stores the manufacturer in the model before the lookup, so the choice is
                // recorded even if fetching its models fails.
                vehicleModel.VehicleManufactureId = ManufactureId;
                var carModels = await VehicleModelService.ByManufactureId<CarModel>(baseModel, ManufactureId.ToString());
                CarModel = carModels.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadManufacturer), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, ManufactureId, CarModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //GetTyreProfiles
        public async Task GetTyreProfiles()
        {
            try
            {
                // Metadata list named TyreProfile.
                var query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(GetTyreProfiles),
                    MetaDataName = "TyreProfile"
                };
                var result = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                TyreProfiles = result.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetTyreProfiles), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, TyreProfiles }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
        //GetWheelLocation
        public async Task GetWheelLocation()
        {
            try
            {
                // Wheel location types; Save compares the chosen type against the hotel type to
                // decide whether an address is needed.
                var query = new MetaDataBaseModel()
                {
                    PageName = pageName,
                    ActionName = nameof(GetWheelLocation),
                    MetaDataName = "WheelLocation"
                };
                var result = await MetaDataService.GetByMetadataName<MetaDataModel>(query);
                WheelLocation = result.Data;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelLocation), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, WheelLocation }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //GetWheelLocationAddress
        public async Task GetWheelLocationAddress()
        {
            try
            {
                // First page of wheel-hotel addresses; the query's strings are trimmed before
                // sending, and the list is kept as it was if the call fails.
                searchWheelHotelQuery.PageNumber = PageNumber;
                searchWheelHotelQuery.PageName = pageName;
                searchWheelHotelQuery.PageSize = ConstantVariables.PageSize;
                searchWheelHotelQuery = WhiteSpaceHelper.RtrimLtrim(searchWheelHotelQuery);
                var result = await WheelHotelService.GetAll<WheelHotelModel>(searchWheelHotelQuery);
                if (result.Succeeded)
                {
                    wheelHotelModels = result.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelLocationAddress), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, searchWheelHotelQuery, wheelHotelModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }


        }
        //GetVariantByVehicle
        public async Task GetVariantByVehicle(int modelId)
        {
            try
            {
                // Ids of 0 or less send no request and leave VehicleVariant unchanged.
                if (modelId > 0)
                {
                    baseModel.PageName = pageName;
                    baseModel.ActionName = nameof(GetVariantByVehicle);
                    var response = await VehicleModelVariantService.GetByModelId<VehicleModelVariantModel>(baseModel, modelId.ToString());
                    VehicleVariant = response.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetVariantByVehicle), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, modelId, VehicleVariant }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        //Back
        public async Task Back()
        {
            // Returns to the add-vehicle route with id 0.
            Navigate("/addFleetVehicle/0");
        }
        //Navigate
        protected void Navigate(string url)
        {
            // forceLoad false keeps the navigation inside the running app instead of reloading the
            // page.
            NavigationManager.NavigateTo(url, false);
        }
        //GetClientsByCompanyForDropDown
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                // Turns on the shared global loader; the finally block turns it off even when the
                // call throws.
                ValueStateManagement.Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetClientsByCompanyForDropDown);
                // Client companies for the logged-in company.
                var getAllCompanyForDropDownResponse = await CompanyService.GetClientsForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel, CompanyId);
                GetAllCompanyForDropDownResponse = getAllCompanyForDropDownResponse.Data;

            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), JsonHelper.ToJson(new { CompanyId, GetAllCompanyForDropDownResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        //OnClientsByCompanyChange
        protected async System.Threading.Tasks.Task OnClientsByCompanyChange(int? CustomerClientId)
        {
            try
            {
                // The chosen client becomes the vehicle's company, and any picked user is cleared
                // because the candidate list is about to change.
                vehicleModel.CompanyId = CustomerClientId;
                if (vehicleModel.SelectedValue != null)
                {
                    vehicleModel.SelectedUser = null;
                    // Reloads candidates for the current type; a null or unknown type loads
                    // nothing. Example: Manager loads managers of the new client, while Owned
                    // rebuilds the one-entry list.
                    switch (vehicleModel.SelectedValue)
                    {
                        case "Employee":
                            if (PricingModel == "Dynamic")
                            {
                                await GetEmployeeByCompanyId(vehicleModel.CompanyId);
                            }
                            else
                            {
                                await GetEmployeeByManagerId();
                            }
                            break;
                        case "Manager":
                            await GetManagersByCompanyId();
                            break;
                        case "Owned":
                            await GetOwnedUser();
                            break;
                    }
                }

            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnClientsByCompanyChange), JsonHelper.ToJson(new { CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        //GetEmployeeByCompanyId
        protected async Task GetEmployeeByCompanyId(int? companyId)
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetEmployeeByCompanyId);
                // Used for Dynamic pricing; employees of the given company replace vehicleUsers
                // only when the call succeeds.
                var getAllEmployees = await EmployeeService.GetEmployeeByCompanyId<VehicleUsers>(baseModel, companyId.ToString());
                if (getAllEmployees.Succeeded)
                {
                    vehicleUsers = getAllEmployees.Data;
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeByCompanyId), JsonHelper.ToJson(new { companyId, vehicleUsers }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
        //ValidateLicensePlateNumber1
        protected void ValidateLicensePlateNumber1(string value)
        {
            // Accepts 1 to 3 letters or digits and upper-cases them, e.g. ab gives AB; anything
            // else, such as four characters or a hyphen, empties the field. The three-character
            // branch yields the same text as plain ToUpper.
            var regex = new Regex("^[A-Za-z0-9]{1,3}$", RegexOptions.IgnoreCase);
            if (regex.IsMatch(value))
            {
                if (value.Length == 3)
                {
                    vehicleModel.LicensePlateNumber1 = value.Substring(0, 2).ToUpper() + char.ToUpper(value[2]);
                }
                else
                {
                    vehicleModel.LicensePlateNumber1 = value.ToUpper();
                }
            }
            else
            {
                vehicleModel.LicensePlateNumber1 = string.Empty;
            }
        }
        //ValidateLicensePlateNumber2
        protected void ValidateLicensePlateNumber2(string value)
        {
            // Same rule as the first part: 1 to 3 letters or digits, upper-cased, or an empty
            // field when invalid.
            var regex = new Regex("^[A-Za-z0-9]{1,3}$", RegexOptions.IgnoreCase);
            if (regex.IsMatch(value))
            {
                if (value.Length == 3)
                {
                    vehicleModel.LicensePlateNumber2 = value.Substring(0, 2).ToUpper() + char.ToUpper(value[2]);
                }
                else
                {
                    vehicleModel.LicensePlateNumber2 = value.ToUpper();
                }
            }
            else
            {
                vehicleModel.LicensePlateNumber2 = string.Empty;
            }
        }
        //ValidateLicensePlateNumber3
        protected void ValidateLicensePlateNumber3(string value)
        {
            // Up to 4 letters or digits plus one optional trailing letter from the listed set,
            // case-insensitive; e.g. 1234e becomes 1234E, while 12345 is cleared because 5 is not
            // in the set.
            var regex = new Regex("^[A-Za-z0-9]{1,4}[EHESTGZ]?$", RegexOptions.IgnoreCase);
            if (regex.IsMatch(value))
            {
                if (value.Length == 5)
                {
                    vehicleModel.LicensePlateNumber3 = value.Substring(0, 4).ToUpper() + char.ToUpper(value[4]);
                }
                else
                {
                    vehicleModel.LicensePlateNumber3 = value.ToUpper();
                }
            }
            else
            {
                vehicleModel.LicensePlateNumber3 = string.Empty;
            }
        }
        //AddTireSize
        public bool AddTireSize()
        {
            try
            {
                // Keeps at most one entry per season: an existing season gets its size replaced, a
                // new season is appended, and a null or empty list is started fresh with one
                // entry.
                if (vehicleModel.VehicleWheelSizes != null)
                {
                    if (vehicleModel.VehicleWheelSizes.Count > 0)
                    {
                        // Presence is tested with Contains but the entry is located by exact
                        // equality, so a season that only partly matches an existing one neither
                        // updates nor adds a row.
                        if (vehicleModel.VehicleWheelSizes.Any(x => x.Season.Contains(vehicleModel.Season)))
                        {
                            var index = vehicleModel.VehicleWheelSizes.FindIndex(x => x.Season == vehicleModel.Season);
                            if (index != -1)
                                vehicleModel.VehicleWheelSizes[index].WheelSize = Convert.ToInt32(vehicleModel.Size);
                        }
                        else
                        {
                            // Example: sizes [Summer 17] and a Winter 16 choice give [Summer 17,
                            // Winter 16]; choosing Summer 18 instead gives [Summer 18].
                            vehicleModel.VehicleWheelSizes.Add(new CompanyVehicleWheelSize { Season = vehicleModel.Season, WheelSize = Convert.ToInt32(vehicleModel.Size) });
                        }
                    }
                    else
                    {
                        vehicleModel.VehicleWheelSizes = new List<CompanyVehicleWheelSize>();
                        vehicleModel.VehicleWheelSizes.Add(new CompanyVehicleWheelSize { Season = vehicleModel.Season, WheelSize = Convert.ToInt32(vehicleModel.Size) });
                    }
                }
                else
                {
                    vehicleModel.VehicleWheelSizes = new List<CompanyVehicleWheelSize>();
                    vehicleModel.VehicleWheelSizes.Add(new CompanyVehicleWheelSize { Season = vehicleModel.Season, WheelSize = Convert.ToInt32(vehicleModel.Size) });
                }
                // Returns true when the list was updated and false when converting Size or reading
                // the list threw, after logging and notifying.
                return true;
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddTireSize), JsonHelper.ToJson(new { vehicleModel, vehicleModel.VehicleWheelSizes }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                return false;
            }
        }

        //RemoveTireSize
        public async void RemoveTireSize(CompanyVehicleWheelSize item)
        {
            try
            {
                // Only rows whose Id has no value are removed; rows that already carry an Id stay
                // in the list.
                if (!item.Id.HasValue)
                {
                    vehicleModel.VehicleWheelSizes.Remove(item);
                }
            }
            catch (Exception e)
            {
                Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveHPService", JsonHelper.ToJson(new { item }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion
    }
}
