/*
 * Loads one company vehicle by the VehicleId route parameter, fills the edit form's lookup lists,
 * and writes the edited vehicle back through CompanyVehicleService.Put. OnInitializedAsync
 * resolves the signed-in user and then calls Load. Load fetches the vehicle first and then awaits
 * each lookup helper in turn, because later helpers read the manufacturer, model, cost center and
 * pricing model that the vehicle fetch and earlier steps set. Most helpers share one BaseModel
 * whose PageName and ActionName are overwritten before each request, so the calls run one after
 * another. User assignment is driven by vehicleModel.SelectedValue and SelectedUser:
 * BindUserVehicleDetails seeds them, the change handlers reset them and Save turns them back into
 * ids.
 */
using Application.Models;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Code-behind base for the vehicle edit page. It holds the form model, the dropdown lists and
    /// the handlers the markup binds to.
    /// </summary>
    public class UpdateVehicleInformationBase : ComponentBase
    {
        [Inject]
        private GlobalValueState ValueStateManagement { get; set; }
        [Inject]
        private IManagerService ManagerService { get; set; }
        [Inject]
        private ICompanyAddressService CompanyAddressService { get; set; }
        [Inject]
        private ILocalStorageService LocalStorage { get; set; }
        [Inject]
        private IMetaDataService MetaDataService { get; set; }
        [Inject]
        private IVehicleModelService VehicleModelService { get; set; }
        [Inject]
        private IWheelHotelService WheelHotelService { get; set; }
        /// <summary>
        /// Starts true and is cleared only in Load's finally block, so the page counts as busy from
        /// construction until loading ends, whether loading succeeded or failed.
        /// </summary>
        protected bool PageProcessing = true;
        /// <summary>
        /// Sent as PageName with every request and metadata query from this page, alongside an
        /// ActionName naming the calling step.
        /// </summary>
        private readonly string pageName = "UpdateVehicleInformation";
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        [Inject]
        public ICompanyVehicleService CompanyVehicleService { get; set; }
        [Inject]
        private IVehicleModelVariantService VehicleModelVariantService { get; set; }
        [Inject]
        public ILogger<UpdateVehicleInformation> Logger { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Parameter]
        public string VehicleId { get; set; }
        [Parameter]
        public string GoBackUrl { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject]
        private ICompanyService CompanyService { get; set; }
        [Inject]
        private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }
        /// <summary>
        /// The vehicle being edited. Load replaces it with the fetched record, and Save trims it
        /// and sends it back.
        /// </summary>
        protected VehicleModel vehicleModel = new();
        protected List<CarModel> CarModel { get; set; } = new List<CarModel>();
        protected List<MetaDataModel> metaDataModel = new();
        protected List<EmployeeModel> GetAllEmployees { get; set; } = new List<EmployeeModel>();
        protected string AspNetUserId = string.Empty;
        [Inject]
        private ILeasingCompanyService LeasingCompanyService { get; set; }
        /// <summary>
        /// Shared request descriptor reused by most helpers. Each helper sets PageName and
        /// ActionName right before its own call. Any Id set on it, such as the company id assigned
        /// in GetClientsByCompanyForDropDown, stays on it for later calls.
        /// </summary>
        private BaseModel baseModel = new();
        protected List<ManufacturerModel> CarManufacture { get; set; } = new List<ManufacturerModel>();
        /// <summary>
        /// Captured once in UTC when the component instance is created and never updated
        /// afterwards.
        /// </summary>
        protected readonly DateTime DateOfRegistration = DateTime.UtcNow;
        protected List<MetaDataModel> LeasingCompanyMode = new();
        protected List<LeasingCompanyModel> leasingCompanyModels { get; set; } = new List<LeasingCompanyModel>();
        protected string ErrorMessage = string.Empty;
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationState { get; set; }
        [Inject]
        private IEmployeeService EmployeeService { get; set; }
        protected List<MetaDataModel> TyreProfiles = new List<MetaDataModel>();
        protected List<CostCenterModel> costCenterModels = new List<CostCenterModel>();
        public List<VehicleModelVariantModel> VehicleVariant { get; set; } = new List<VehicleModelVariantModel>();
        [Inject]
        private IVehicleManufactureService VehicleManufactureService { get; set; }
        public int CompanyId { get; set; }
        private DisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Kept as a field and reassigned to its trimmed copy in GetWheelLocationAddress, so any
        /// filter values set on it carry over between loads.
        /// </summary>
        public SearchWheelHotelQuery searchWheelHotelQuery = new();
        protected int PageNumber { get; set; }
        protected int PageSize { get; set; } = ConstantVariables.PageSize;
        protected int TotalRecord { get; set; }
        public List<MetaDataModel> WheelLocation = new();
        protected List<WheelHotelModel> wheelHotelModels = new List<WheelHotelModel>();
        protected SearchEmployeeQuery searchEmployeeQuery = new();
        public List<MetaDataModel> VehicleManageBy = new();
        public List<UserVehicleModel> FleetUser = new();
        /// <summary>
        /// Candidate users for the selected assignment type. Depending on the type, it is built
        /// from the session user, the company's managers or employees. Save and
        /// BindUserVehicleDetails look up ids in it.
        /// </summary>
        public List<VehicleUsers> vehicleUsers = new();
        protected List<MetaDataModel> WheelSeason = new();

        protected List<MetaDataModel> WheelSize = new();
        public string LogedInUser = string.Empty;
        public string UserType = string.Empty;
        /// <summary>
        /// True only while OnUserChangeHandler is running. The finally block resets it even when
        /// the reload fails.
        /// </summary>
        protected bool VehicleLoader = false;
        /// <summary>
        /// Copied from session storage in Load and again in LoadVehicleManageBy. The value
        /// "Dynamic" switches employee lookups from the manager's employees to the selected client
        /// company's employees.
        /// </summary>
        public string PricingModel;
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new();

        /// <summary>
        /// Reads the ids from browser storage, then makes sure a login name is available before
        /// Load runs. GetOwnedUser uses that name for the owned-vehicle user entry.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
                LogedInUser = await SessionStorage.GetItemAsync<string>("LogedInUser");
                // Falls back to the authentication state only when session storage has no login
                // name. The name found there is cached in the session, so later page loads skip
                // this lookup.
                if (string.IsNullOrEmpty(LogedInUser))
                {
                    var authState = await AuthenticationState;
                    var user = authState?.User;
                    if (user is not null)
                    {
                        if (user.Identity.IsAuthenticated && user.Identity.IsAuthenticated)
                        {
                            LogedInUser = user.Identity.Name;
                            await SessionStorage.SetItemAsync("LogedInUser", LogedInUser);
                        }
                    }
                }
                // Runs after the identity values are set, because Load and the helpers it calls
                // read AspNetUserId, CompanyId and LogedInUser.
                await Load();

            }
            catch (Exception ex)
            {
                // Logs the ids known so far as JSON context; any of them may still be default if
                // the failure happened while reading storage.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// The vehicle fetch must come first: the manufacturer, model, cost center and user ids it
        /// returns drive the later lookups. Helpers that catch their own errors let loading
        /// continue after a failed lookup. An exception in the fetch or in the plate split skips
        /// everything after it and goes to the catch below.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
                // Read here so BindUserVehicleDetails, near the end of Load, knows which employee
                // lookup to use. It is also copied onto the vehicle so it travels with the model
                // to Put.
                PricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                // VehicleId arrives as a route string and is converted with Convert.ToInt32, so a
                // non-numeric id throws here and is handled by the catch below.
                var response = await CompanyVehicleService.ById<VehicleModel>(baseModel, Convert.ToInt32(VehicleId));
                vehicleModel = response.Data;
                vehicleModel.PricingModel = PricingModel;
                // Splits the stored plate on "-" into three form fields, for example "AB-12-CD"
                // gives "AB", "12" and "CD". A plate with fewer than three parts makes the index
                // access throw, which ends Load in its catch. A null plate leaves all three parts
                // null.
                vehicleModel.LicensePlateNumber1 = vehicleModel?.LicensePlateNumber?.Split("-")[0];
                vehicleModel.LicensePlateNumber2 = vehicleModel?.LicensePlateNumber?.Split("-")[1];
                vehicleModel.LicensePlateNumber3 = vehicleModel?.LicensePlateNumber?.Split("-")[2];
                await GetCostCenter();
                await LoadFleetEmployees();
                await LoadFuelTypes();
                await LoadManufacturer();
                await GetWheelLocation();
                await GetWheelLocationAddress();
                // Uses the ids from the fetched vehicle, so the model and variant lists match the
                // saved manufacturer and model before the user changes anything.
                await BindCarModel(vehicleModel.VehicleManufactureId);
                await GetVariantByVehicle(vehicleModel.VehicleModelId);
                // Passes the saved cost center through GetLeasingCompnay, which writes it back
                // onto the vehicle and loads leasing companies only for modes other than "Owned".
                await GetLeasingCompnay(vehicleModel.CostCenter);
                await LoadLeasingCompanyMode();
                await GetTyreProfiles();
                await LoadVehicleManageBy();
                // Runs after LoadVehicleManageBy has refreshed PricingModel, and needs the user
                // ids from the fetched vehicle to choose the assignment type.
                await BindUserVehicleDetails();
                await GetWheelSeason();
                await GetWheelSize();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, vehicleModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        /// <summary>
        /// Derives the assignment type and the selected user from the saved vehicle. Checks run in
        /// order: "Owned" with a manager id, then "Employee" with a user id, then any manager id.
        /// Otherwise it falls back to "Manager" and maps a customer or client manager id to a user.
        /// The matching user list is loaded before SelectedUser is set. This method has no catch of
        /// its own, so its errors go to Load's catch.
        /// </summary>
        private async Task BindUserVehicleDetails()
        {
            // Loads the client companies first, whatever assignment type the saved vehicle has.
            await GetClientsByCompanyForDropDown();
            if (vehicleModel.VehicleManageBy == "Owned" && vehicleModel.ManagerAspnetUserId != null)
            {
                vehicleModel.SelectedValue = "Owned";
                // The owned case lists only the signed-in user, and the selection is the saved
                // manager id.
                await GetOwnedUser();
                vehicleModel.SelectedUser = vehicleModel.ManagerAspnetUserId;
            }
            else if (vehicleModel.VehicleManageBy == "Employee" && vehicleModel.AspnetUserId != null)
            {
                vehicleModel.SelectedValue = "Employee";
                // With the "Dynamic" pricing model, employees come from the vehicle's own
                // CompanyId; otherwise they are the signed-in manager's employees.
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
            else if (vehicleModel.ManagerAspnetUserId != null)
            {
                vehicleModel.SelectedValue = "Manager";
                await GetManagersByCompanyId();
                vehicleModel.SelectedUser = vehicleModel.ManagerAspnetUserId;
            }
            else if (vehicleModel.ManagerAspnetUserId == null)
            {
                // No user id is stored, so the selection is recovered from the numeric
                // CustomerManagerId or ClientManagerId. For example, CustomerManagerId 7 selects
                // the AspnetUserId of the loaded manager whose Id is 7. If no such manager is
                // loaded, the selection stays null. If neither id is positive, SelectedUser keeps
                // whatever value it already had.
                vehicleModel.SelectedValue = "Manager";
                await GetManagersByCompanyId();
                if (vehicleModel.CustomerManagerId > 0)
                {
                    vehicleModel.SelectedUser = vehicleUsers?.Where(x => x.Id == vehicleModel.CustomerManagerId)?.FirstOrDefault()?.AspnetUserId;
                }
                else if (vehicleModel.ClientManagerId > 0)
                {
                    vehicleModel.SelectedUser = vehicleUsers?.Where(x => x.Id == vehicleModel.ClientManagerId)?.FirstOrDefault()?.AspnetUserId;
                }
            }
        }

        /// <summary>
        /// Loads the company's addresses of type "Invoice" as cost-center options, keyed by the
        /// page-level CompanyId from local storage.
        /// </summary>
        protected async Task GetCostCenter()
        {
            try
            {

                baseModel.PageName = pageName;
                baseModel.ActionName = "GetCostCenter";
                var response = await CompanyAddressService.GetAddressType<CostCenterModel>(baseModel, CompanyId.ToString(), "Invoice");
                costCenterModels = response.Data;

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCostCenter), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, costCenterModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Refreshes PricingModel from the session before loading the "VehicleManageBy" metadata
        /// list. The list replaces VehicleManageBy whether or not the response reports success.
        /// </summary>
        protected async Task LoadVehicleManageBy()
        {
            try
            {
                var pricingModel = await SessionStorage.GetItemAsync<string>("PricingModel");
                PricingModel = pricingModel;
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "LoadVehicleManageBy";
                metaDataBaseModel.MetaDataName = "VehicleManageBy";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                VehicleManageBy = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadVehicleManageBy), JsonHelper.ToJson(new { VehicleManageBy }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Builds a one-entry user list from the session user, with the fixed Id 1 and type
        /// "Owned". Save matches SelectedUser against this entry's AspnetUserId.
        /// </summary>
        protected async Task GetOwnedUser()
        {
            try
            {
                VehicleUsers user = new()
                {
                    Id = 1,
                    Name = LogedInUser,
                    AspnetUserId = AspNetUserId,
                    UserType = "Owned"
                };

                vehicleUsers = new List<VehicleUsers>() { user };
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetOwnedUser), JsonHelper.ToJson(new { AspNetUserId, FleetUser }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        /// <summary>
        /// Loads the employees of the signed-in manager, identified by the session AspNetUserId. On
        /// a failed response the previous vehicleUsers list is kept.
        /// </summary>
        protected async Task GetEmployeeByManagerId()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                var response = await EmployeeService.GetEmployeeByManagerId<VehicleUsers>(baseModel, AspNetUserId);
                if (response.Succeeded)
                {
                    vehicleUsers = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeByManagerId), JsonHelper.ToJson(new { AspNetUserId, FleetUser }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        /// <summary>
        /// A null companyId is passed on as the string form of an empty nullable. On a failed
        /// response the existing list stays.
        /// </summary>
        protected async Task GetEmployeeByCompanyId(int? companyId)
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetEmployeeByCompanyId";
                var response = await EmployeeService.GetEmployeeByCompanyId<VehicleUsers>(baseModel, companyId.ToString());
                if (response.Succeeded)
                {
                    vehicleUsers = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeByCompanyId), JsonHelper.ToJson(new { companyId, vehicleUsers }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }


        /// <summary>
        /// Queries by vehicleModel.CompanyId, the client company picked on the form, not by the
        /// page-level CompanyId. The two differ once OnClientsByCompanyChange has run.
        /// </summary>
        protected async Task GetManagersByCompanyId()
        {
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetManagersByCompanyId";
                var response = await ManagerService.GetAllManagersByCompanyId<VehicleUsers>(baseModel, vehicleModel.CompanyId.ToString());
                if (response.Succeeded)
                {
                    vehicleUsers = response.Data;
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetManagersByCompanyId), JsonHelper.ToJson(new { CompanyId, FleetUser }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        protected async Task OnUserSelectionChangeHandler(string newSelectedUser)
        {
            vehicleModel.SelectedUser = newSelectedUser;
        }

        /// <summary>
        /// Switching the assignment type clears the chosen client company, the chosen user and the
        /// candidate list. Then, unless pricing is "Dynamic", it reloads candidates straight away
        /// for the page's own company. Under "Dynamic" the list stays empty until a client company
        /// is chosen through OnClientsByCompanyChange.
        /// </summary>
        protected async Task OnUserChangeHandler(string SelectedUserType)
        {
            try
            {
                VehicleLoader = true;
                vehicleModel.SelectedValue = SelectedUserType;
                vehicleModel.CompanyId = null;
                vehicleModel.SelectedUser = null;
                vehicleUsers = new();
                if (PricingModel != "Dynamic") await OnClientsByCompanyChange(CompanyId);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnUserChangeHandler), JsonHelper.ToJson(new { SelectedUserType }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                VehicleLoader = false;
            }
        }

        /// <summary>
        /// Requests the signed-in manager's employees into GetAllEmployees, a list separate from
        /// vehicleUsers. The query is trimmed both before and after the paging and manager fields
        /// are set. It also sets PageProcessing, which Load's finally clears again.
        /// </summary>
        protected async Task LoadFleetEmployees()
        {
            try
            {
                searchEmployeeQuery.PageName = pageName;
                searchEmployeeQuery.ActionName = "Load";
                searchEmployeeQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeQuery);
                searchEmployeeQuery.PageNumber = PageNumber;
                // Uses the constant page size instead of the PageSize property; PageNumber is
                // never set in this class, so it holds its default.
                searchEmployeeQuery.PageSize = ConstantVariables.PageSize;
                PageProcessing = true;
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                searchEmployeeQuery.managerAspnetUserId = AspNetUserId;
                searchEmployeeQuery = WhiteSpaceHelper.RtrimLtrim(searchEmployeeQuery);
                var response = await EmployeeService.GetById<EmployeeModel>(searchEmployeeQuery);
                if (response.Succeeded)
                {
                    GetAllEmployees = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadFleetEmployees), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, searchEmployeeQuery, GetAllEmployees }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task LoadFuelTypes()
        {
            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "LoadFuelTypes";
                metaDataBaseModel.MetaDataName = "FuelType";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                metaDataModel = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadFuelTypes), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, metaDataModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        protected async Task LoadManufacturer()
        {
            try
            {
                baseModel.ActionName = "Load";
                baseModel.PageName = pageName;
                var response = await VehicleManufactureService.GetAllManufacture<ManufacturerModel>(baseModel);
                CarManufacture = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadManufacturer), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, CarManufacture }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Records the manufacturer on the vehicle before fetching, so the chosen id is kept even
        /// if the model request fails. The model list is replaced with the response data without
        /// checking Succeeded.
        /// </summary>
        protected async Task BindCarModel(int ManufactureId)
        {
            try
            {
                baseModel.ActionName = "GetAllModelByManufacture";
                baseModel.PageName = pageName;
                vehicleModel.VehicleManufactureId = ManufactureId;
                var response = await VehicleModelService.ByManufactureId<CarModel>(baseModel, ManufactureId.ToString());
                CarModel = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadManufacturer), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, ManufactureId, CarModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Requests two metadata groups in one call by passing both names as one comma-separated
        /// string; the combined result becomes LeasingCompanyMode.
        /// </summary>
        protected async Task LoadLeasingCompanyMode()
        {

            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "LoadLeasingCompanyMode";
                metaDataBaseModel.MetaDataName = "LeasingCompanyMode,CostCenter";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                LeasingCompanyMode = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadLeasingCompanyMode), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, LeasingCompanyMode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Stores the mode as the vehicle's cost center in all cases. Leasing companies are fetched
        /// only when the mode is non-null and not "Owned". For "Owned" or null,
        /// leasingCompanyModels keeps its previous contents.
        /// </summary>
        protected async Task GetLeasingCompnay(string mode)
        {
            try
            {
                vehicleModel.CostCenter = mode;
                if (vehicleModel.CostCenter != null && mode != "Owned")
                {
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "Load";
                    var response = await LeasingCompanyService.GetAllByCompanyLeasingMode<LeasingCompanyModel>(baseModel, CompanyId.ToString(), mode);
                    leasingCompanyModels = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetLeasingCompnay), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, vehicleModel, mode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        public async Task GetTyreProfiles()
        {
            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetTyreProfiles";
                metaDataBaseModel.MetaDataName = "TyreProfile";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                TyreProfiles = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetTyreProfiles), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, TyreProfiles }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        public async Task GetWheelLocation()
        {
            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetWheelLocation";
                metaDataBaseModel.MetaDataName = "WheelLocation";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                WheelLocation = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelLocation), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, WheelLocation }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Loads one page of wheel hotels, using PageNumber and the constant page size, as address
        /// options. The list is replaced only on a successful response.
        /// </summary>
        public async Task GetWheelLocationAddress()
        {
            try
            {
                searchWheelHotelQuery.PageNumber = PageNumber;
                searchWheelHotelQuery.PageName = pageName;
                searchWheelHotelQuery.PageSize = ConstantVariables.PageSize;
                searchWheelHotelQuery = WhiteSpaceHelper.RtrimLtrim(searchWheelHotelQuery);
                var response = await WheelHotelService.GetAll<WheelHotelModel>(searchWheelHotelQuery);
                if (response.Succeeded)
                {
                    wheelHotelModels = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelLocationAddress), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, searchWheelHotelQuery, wheelHotelModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Stores the chosen hotel's id. Save requires this id when the wheel location type is the
        /// hotel type.
        /// </summary>
        public void selecedHotelAddress(int Id)
        {
            vehicleModel.WheelLocationId = Id;
        }

        /// <summary>
        /// Validates, maps the form selections back onto the vehicle and submits it. Save stops
        /// with a message when no wheel sizes are listed, when a type is chosen but no user is, or
        /// when the hotel location type has no address. On success it shows a confirmation and
        /// navigates to GoBackUrl. Otherwise it shows the first server message, if any.
        /// </summary>
        protected async Task Save()
        {

            try
            {
                if (vehicleModel.VehicleWheelSizes.Count == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["wheelTireDetailsRequired"]));
                    return;
                }
                // With no assignment type, both user and manager ids are cleared, so the vehicle
                // is saved unassigned.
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
                    vehicleModel.AspnetUserId = null;
                    vehicleModel.ManagerAspnetUserId = null;
                }

                // "Owned" always assigns the signed-in user, whatever SelectedUser holds.
                // "Manager" and "Employee" assign the selected user. For any other non-null type,
                // AspnetUserId is left as it was.
                if (vehicleModel.SelectedValue == "Owned")
                {
                    vehicleModel.AspnetUserId = AspNetUserId;
                }
                else if (vehicleModel.SelectedValue == "Manager" || vehicleModel.SelectedValue == "Employee")
                {
                    vehicleModel.AspnetUserId = vehicleModel.SelectedUser;
                }

                vehicleModel.VehicleManageBy = vehicleModel.SelectedValue;

                // The type is lowercased before comparing, so any casing of the hotel type counts.
                // Every other type, and an empty one, clears the hotel id and storage number so
                // they are not saved.
                if (string.IsNullOrEmpty(vehicleModel.WheelLocationType) || !string.Equals(vehicleModel.WheelLocationType.ToLower(), ("ronyahotel")))
                {
                    vehicleModel.WheelLocationId = null;
                    vehicleModel.StorageNumber = null;
                }
                else if (string.Equals(vehicleModel.WheelLocationType.ToLower(), ("ronyahotel")))
                {
                    if (vehicleModel.WheelLocationId == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["Selectaddressforwheellocation"]));
                        return;
                    }
                }

                // Classifies the selected user by the lowercased name of its matching entry in
                // vehicleUsers. If it contains the ClientTypes.Customer text, its Id becomes
                // CustomerManagerId and ClientManagerId is reset. If it contains the
                // ClientTypes.Client text, the reverse happens. If neither matches, both ids keep
                // their loaded values.
                if (vehicleUsers.Where(x => x.AspnetUserId == vehicleModel.SelectedUser).FirstOrDefault()?.Name?.ToLower().Contains(ClientTypes.Customer) == true)
                {
                    vehicleModel.CustomerManagerId = vehicleUsers.Where(x => x.AspnetUserId == vehicleModel.SelectedUser).FirstOrDefault().Id;
                    vehicleModel.ClientManagerId = default;
                }
                else if (vehicleUsers.Where(x => x.AspnetUserId == vehicleModel.SelectedUser).FirstOrDefault()?.Name?.ToLower().Contains(ClientTypes.Client) == true)
                {
                    vehicleModel.ClientManagerId = vehicleUsers.Where(x => x.AspnetUserId == vehicleModel.SelectedUser).FirstOrDefault().Id;
                    vehicleModel.CustomerManagerId = default;
                }

                vehicleModel.PageName = pageName;
                vehicleModel.ActionName = "Put";
                // Trimming returns the model that is then sent, so trimmed values are what Put
                // receives and what stays on the page if the save fails.
                vehicleModel = WhiteSpaceHelper.RtrimLtrim(vehicleModel);
                var response = await CompanyVehicleService.Put<int>(vehicleModel, Convert.ToInt32(VehicleId));

                if (response.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(response, Localizer["vehicle"]));
                    NavigationManager?.NavigateTo(GoBackUrl);
                }
                else if (response != null && !response.Succeeded && response.Messages.Count > 0)
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(response.Messages[0]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, vehicleModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Skips the request for a model id of 0 or less, leaving VehicleVariant as it was. This
        /// covers a vehicle that has no saved model.
        /// </summary>
        public async Task GetVariantByVehicle(int modelId)
        {
            try
            {
                if (modelId > 0)
                {
                    baseModel.ActionName = "Load";
                    baseModel.PageName = pageName;
                    var response = await VehicleModelVariantService.GetByModelId<VehicleModelVariantModel>(baseModel, modelId.ToString());
                    VehicleVariant = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetVariantByVehicle), JsonHelper.ToJson(new { AspNetUserId, CompanyId, VehicleId, modelId, VehicleVariant }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Fills the client-company dropdown for the page-level CompanyId. The shared Loader flag
        /// is raised for the duration and reset in finally, even on error. Assigning baseModel.Id
        /// here leaves that id on the shared model for later requests.
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                ValueStateManagement.Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetClientsByCompanyForDropDown";
                baseModel.Id = CompanyId;
                var response = await CompanyAddressService.GetAllClientsByCompanyIdForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel);
                GetAllCompanyForDropDownResponse = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), JsonHelper.ToJson(new { CompanyId, GetAllCompanyForDropDownResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        /// <summary>
        /// Sets the chosen client company on the vehicle, clears the selected user, and reloads
        /// candidates for the current assignment type. GetManagersByCompanyId and
        /// GetEmployeeByCompanyId read the company id just assigned. With no type selected, only
        /// the company id changes.
        /// </summary>
        protected async Task OnClientsByCompanyChange(int? CustomerClientId)
        {

            try
            {
                vehicleModel.CompanyId = CustomerClientId;
                if (vehicleModel.SelectedValue != null)
                {
                    vehicleModel.SelectedUser = null;
                    switch (vehicleModel.SelectedValue)
                    {
                        case "Owned":
                            await GetOwnedUser();
                            break;
                        case "Manager":
                            await GetManagersByCompanyId();
                            break;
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
                        default:
                            break;
                    }

                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnClientsByCompanyChange), JsonHelper.ToJson(new { CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Entries with an Id already exist on the server and are deleted there. Entries without an
        /// Id were added on this page and are only removed from the local list.
        /// </summary>
        public async void RemoveTireSize(CompanyVehicleWheelSize item)
        {

            try
            {
                if (item.Id != null)
                {
                    await DeletWheelSize(item);
                }
                else
                {
                    vehicleModel.VehicleWheelSizes.Remove(item);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "RemoveHPService", JsonHelper.ToJson(new { item }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Uses a fresh BaseModel for the delete and the shared one for the reload. After a
        /// successful delete, it reloads the vehicle and copies only its wheel sizes. That keeps
        /// other unsaved edits on the form. StateHasChanged is needed because the caller is async
        /// void and the renderer does not wait for it.
        /// </summary>
        public async Task DeletWheelSize(CompanyVehicleWheelSize item)
        {
            BaseModel deleteModel = new();
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "DeletWheelSize";

                deleteModel.Id = Convert.ToInt32(item.Id);
                deleteModel.PageName = pageName;
                deleteModel.ActionName = "Delete";

                var response = await CompanyVehicleService.DeleteVehicleWheelSize<int>(deleteModel, item.Id.ToString());

                if (response.Succeeded)
                {
                    var vehicleResponse = await CompanyVehicleService.ById<CompanyVehicleCreateModel>(baseModel, Convert.ToInt32(VehicleId));
                    vehicleModel.VehicleWheelSizes = vehicleResponse.Data.VehicleWheelSizes;
                    StateHasChanged();
                }

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeletWheelSize), JsonHelper.ToJson(new { baseModel = deleteModel }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Adds or updates one wheel size per season from the form's Season and Size. It returns
        /// false, after logging and showing an error, when conversion or lookup throws. For
        /// example, with a saved entry {Summer, 16}, selecting Summer and 17 changes it to 17,
        /// while selecting Winter and 17 appends {Winter, 17}.
        /// </summary>
        public bool AddTireSize()
        {
            try
            {
                if (vehicleModel.VehicleWheelSizes != null)
                {
                    if (vehicleModel.VehicleWheelSizes.Count > 0)
                    {
                        // The existence test uses substring containment but the update uses exact
                        // equality. If a stored season only contains the selected text, FindIndex
                        // returns -1 and the list is left unchanged.
                        if (vehicleModel.VehicleWheelSizes.Any(x => x.Season.Contains(vehicleModel.Season)))
                        {
                            var index = vehicleModel.VehicleWheelSizes.FindIndex(x => x.Season == vehicleModel.Season);
                            if (index != -1)
                            {
                                vehicleModel.VehicleWheelSizes[index].WheelSize = Convert.ToInt32(vehicleModel.Size);
                            }
                        }
                        else
                        {
                            vehicleModel.VehicleWheelSizes.Add(new CompanyVehicleWheelSize { Season = vehicleModel.Season, WheelSize = Convert.ToInt32(vehicleModel.Size) });

                        }
                    }
                    else
                    {
                        // An empty or missing list is replaced with a new list that holds just the
                        // new entry.
                        vehicleModel.VehicleWheelSizes = new List<CompanyVehicleWheelSize>();
                        vehicleModel.VehicleWheelSizes.Add(new CompanyVehicleWheelSize { Season = vehicleModel.Season, WheelSize = Convert.ToInt32(vehicleModel.Size) });
                    }
                }
                else
                {
                    vehicleModel.VehicleWheelSizes = new List<CompanyVehicleWheelSize>();
                    vehicleModel.VehicleWheelSizes.Add(new CompanyVehicleWheelSize { Season = vehicleModel.Season, WheelSize = Convert.ToInt32(vehicleModel.Size) });
                }

                return true;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddTireSize), JsonHelper.ToJson(new { vehicleModel, vehicleModel.VehicleWheelSizes }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                return false;
            }
        }

        /// <summary>
        /// Loads the wheel size options, replacing WheelSize only on a successful response, so a
        /// failure keeps the previous options.
        /// </summary>
        protected async Task GetWheelSize()
        {
            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetWheelSize";
                metaDataBaseModel.MetaDataName = "WheelSize";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                if (response.Succeeded)
                {
                    WheelSize = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelSize));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads the "Season" metadata into WheelSeason. A failed response keeps the previous list,
        /// which starts empty.
        /// </summary>
        protected async Task GetWheelSeason()
        {
            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetWheelSeason";
                metaDataBaseModel.MetaDataName = "Season";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                if (response.Succeeded)
                {
                    WheelSeason = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelSeason));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
    }

}
