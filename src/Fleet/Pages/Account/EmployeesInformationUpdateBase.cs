/*
 * Backs a Blazor form that either creates an employee or edits one, depending on whether
 * EmployeeAspnetUserId is set. On start it reads the company, pricing model and client-manager
 * flag from browser storage. It then fills the dropdown sources (ID types, employee types,
 * unassigned vehicles, managers, designations and, for the Dynamic pricing model, client
 * companies) through the injected services and loads the employee record. Saving checks the client
 * and designation, puts the country code in front of the mobile number, and posts or puts the
 * model; on success it closes through the host's callback or a dashboard navigation. Every method
 * except GetAllManager catches its own exceptions, logs them and shows a message on the shared
 * notification component.
 */
using Application.Models;
using Azure;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http.Json;
using System.Security.Claims;
using System.Text.RegularExpressions;
using Fleet.Services;
using Telerik.Blazor.Components;

using CoreLibrary;
using Telerik.Blazor;

namespace Fleet.Pages.Account
{
    public class EmployeesInformationUpdateBase: ComponentBase
    {
        [Inject]
        public ILogger<EmployeesInformationUpdate> Logger { get; set; }=default!;
        [Inject]
        IMetaDataService MetaDataService { get; set; }=default!;
        [Inject]
        NavigationManager NavigationManager { get; set; }=default!;
        [Inject]
        ICompanyService CompanyService { get; set; }=default!;
        [Inject]
        ICompanyVehicleService CompanyVehicleService { get; set; }=default!;
        [Inject]
        ICompanyDesignationService CompanyDesignationService { get; set; }=default!;
        [Inject]
        IManagerService ManagerService { get; set; }=default!;
        [Inject]
        IEmployeeService EmployeeService { get; set; }=default!;
        [CascadingParameter]
        public Task<AuthenticationState>? AuthenticationState { get; set; }
        [Inject]
        ILocalStorageService LocalStorage { get; set; }=default!;
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }=default!;
        [Inject]
        private GlobalValueState ValueStateManagement { get; set; }=default!;
        [Inject]
        private ICompanyAddressService CompanyAddressService { get; set; }=default!;
        /// <summary>
        /// Built at the start of OnInitializedAsync from the common localizer; every notification
        /// message below is formatted through it.
        /// </summary>
        Fleet.Helper.DisplayHelper DisplayHelper { get; set; } = default!;
        /// <summary>
        /// Sent as PageName with each request from this form, together with an ActionName set per
        /// call.
        /// </summary>
        readonly string pageName = "employeeModelUpdate";
        /// <summary>
        /// Signed-in user's id read from session storage; here it only appears in error logs, while
        /// EmployeeAspnetUserId picks the employee to edit.
        /// </summary>
        string AspNetUserId = string.Empty;
        /// <summary>
        /// Optional callback from a host component; Close invokes it when bound and navigates to
        /// the dashboard otherwise.
        /// </summary>
        [Parameter]
        public EventCallback UpdateClose { get; set; }
        [Inject]
        IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        /// <summary>
        /// Empty means create mode; any other value puts Load, AddUpdateEmployee and ClientEditable
        /// into edit mode for that employee.
        /// </summary>
        [Parameter]
        public string EmployeeAspnetUserId { get; set; } = default!;
        [Inject]
        IStringLocalizer<Fleet.Resources.Account.ResourceMainAccount> Localizer { get; set; } = default!;
        /// <summary>
        /// Maps the shown dial prefix to the digits stored in front of the mobile number;
        /// OnInitializedAsync fills it with the +49 entry only.
        /// </summary>
        protected Dictionary<string, string> contryCodes = default!;
        /// <summary>
        /// Put in front of the mobile number on save; load and save strip two characters back off,
        /// which matches this default's length, so a code of another length would not round-trip.
        /// </summary>
        protected string contryCode = "49";
        /// <summary>
        /// Reads the login context, then runs the loaders in order: ID types, then Load (employee
        /// types, vehicles, record), then client companies and managers where they apply.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created first, so the catch block below can already format its message.
                DisplayHelper = new(LocalizerComman);
                // The user id, company and pricing model come from session storage; the
                // client-manager flag comes from local storage instead.
                AspNetUserId = await SessionStorage.GetItemAsync<string>(nameof(AspNetUserId));
                CompanyId = await SessionStorage.GetItemAsync<int>(nameof(CompanyId));
                PricingModel = await SessionStorage.GetItemAsync<string>(nameof(PricingModel)); ;
                IsClientManager = await LocalStorage.GetItemAsync<bool>(nameof(IsClientManager));
                // Load replaces employeeModel in both of its branches, so this value only lasts
                // until Load runs; the create branch sets PricingModel again on the new model.
                employeeModel.PricingModel = PricingModel;
                contryCodes = new Dictionary<string, string> { { "+49", "49" } };
                Fleet.Helper.StaticData.GetDriverLicenseClasses(DriverLicenseClasses);
                await IDCardTypes();
                await Load();
                // Client companies are offered only under the Dynamic pricing model and only to
                // users who are not client managers; client managers get their company assigned
                // below.
                if (PricingModel=="Dynamic" && !IsClientManager)
                {
                    await GetClientsByCompanyForDropDown();
                }
                // An existing employee's client stays fixed; only a new employee gets an editable
                // client choice.
                if (!string.IsNullOrEmpty(EmployeeAspnetUserId))
                {
                    ClientEditable = false;
                }
                else
                {
                    ClientEditable = true;
                }
                // Runs after Load because Load replaces employeeModel, so a CompanyId set earlier
                // would be lost. In edit mode Load skips the manager list for client managers, so
                // it is filled here from their own company.
                if (IsClientManager)
                {
                    employeeModel.CompanyId = CompanyId;
                    await GetAllManager(CompanyId);
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetUserId, CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Fills the employee-type and vehicle lists, then either fetches the record being edited
        /// and its company's managers and designations, or starts a blank model.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                await GetEmployeeTypes();
                await GetUnassignedVehicleList();
                if (!string.IsNullOrEmpty(EmployeeAspnetUserId))
                {
                    var response = await EmployeeService.ById<EmployeeModel>(baseModel,EmployeeAspnetUserId);
                    employeeModel = response.Data;
                    // Stored numbers carry the two-digit country prefix: '491701234567' becomes
                    // '1701234567' for the form field. A null or one-character number throws here
                    // and ends in the catch below.
                    employeeModel.Mobile = employeeModel.Mobile.Trim().Substring(2);
                    if (!IsClientManager)
                    {
                        // A record with no company asks for company 0.
                        await GetAllManager(employeeModel.CompanyId ?? 0);
                    }
                    await GetCompanyDesignationByCompanyIdForDropDown(employeeModel.CompanyId ?? 0);
                   
                }
                else
                {
                    employeeModel = new EmployeeModel();
                    PricingModel=await SessionStorage.GetItemAsync<string>(nameof(PricingModel));
                    employeeModel.PricingModel = PricingModel;
                }
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetUserId, CompanyId, employeeModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }      
        /// <summary>
        /// Fills the client-company dropdown for the signed-in company. baseModel.Id is set only
        /// here and stays on the shared model for the requests that follow.
        /// </summary>
        protected async Task GetClientsByCompanyForDropDown()
        {
            try
            {
                baseModel.Id = CompanyId;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Get";              
                var result = await CompanyAddressService.GetAllClientsByCompanyIdForDropDown<GetAllCompanyForDropDownResponseModel>(baseModel);
               GetAllCompanyForDropDownResponse = result.Data;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetClientsByCompanyForDropDown), JsonHelper.ToJson(new { baseModel, CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Has no try/catch, so a failure goes to the handler of the caller: OnInitializedAsync,
        /// Load or OnClientsByCompanyChange. A null id is sent as an empty string, because a null
        /// int? converts to "".
        /// </summary>
        protected async Task GetAllManager(int? CustomerClientId)
        {

            baseModel.PageName = pageName;
            baseModel.ActionName = "Get";
            var result = await ManagerService.GetAllManagersByCompanyId<VehicleUsers>(baseModel, CustomerClientId.ToString());
            GetAllFleetManager = result.Data;

        }
        /// <summary>
        /// Loads the designations of one company; ValidateCompanyClient later keeps a selected
        /// designation only if it appears in this list.
        /// </summary>
        protected async Task GetCompanyDesignationByCompanyIdForDropDown(int CompanyClientId)
        {
            try
            {
                // Uses the shared Loader flag rather than PageProcessing; the finally block clears
                // it even when the request fails.
                ValueStateManagement.Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetCompanyDesignationByCompanyIdForDropDown";
                var result = await CompanyDesignationService.GetByCompanyIdForDropDown<CompanyDesignationResponseModel>(baseModel, CompanyClientId);
                CompanyDesignationResponse = result.Data;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCompanyDesignationByCompanyIdForDropDown), JsonHelper.ToJson(new { CompanyClientId, CompanyDesignationResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
            }
        }
        protected async Task GetEmployeeTypes()
        {

            try
            {
               
                PageProcessing= true;
                // Uses its own MetaDataBaseModel, carrying the metadata name, rather than the
                // shared baseModel.
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetEmployeeTypes";
                metaDataBaseModel.MetaDataName = "EmployeeType";
                PaginatedResult<MetaDataModel> result = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                EmployeeTypes = result.Data;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetEmployeeTypes), JsonHelper.ToJson(new { AspNetUserId, CompanyId, EmployeeTypes }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        protected async Task GetUnassignedVehicleList()
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetUnassignedVehicleList";
                PaginatedResult<ListUnassignedVehicleModel> result;
                // In edit mode the company id is sent as text along with the employee id; create
                // mode, or an id of "0", asks by company id alone.
                if (!string.IsNullOrEmpty(EmployeeAspnetUserId) && EmployeeAspnetUserId!="0")
                {
                     result = await CompanyVehicleService.GetUnassigned<ListUnassignedVehicleModel>(baseModel, CompanyId.ToString(), EmployeeAspnetUserId);
                }
                else
                {
                  
                     result = await CompanyVehicleService.GetUnassignedVehicle<ListUnassignedVehicleModel>(baseModel, CompanyId);
                }
                listUnassignedVehicleModels = result.Data;

            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetUnassignedVehicleList), JsonHelper.ToJson(new { AspNetUserId, CompanyId, listUnassignedVehicleModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Validates, sends a PUT for an existing employee or a POST for a new one, and closes the
        /// form on success. On a server failure it shows only the first returned message and leaves
        /// the form open.
        /// </summary>
        protected async Task AddUpdateEmployee()
        {
           
            try
            {
                // When validation fails nothing is sent and the mobile field keeps its value.
                if (ValidateCompanyClient())
                {
                    
                    PageProcessing = true;
                    employeeModel.PageName = pageName;
                    if (!IsClientManager)
                    {
                        employeeModel.CompanyId =Convert.ToInt32(CompanyId);
                       
                    }
                   else
                    {
                        employeeModel.CompanyId = Convert.ToInt32(CompanyId);

                    }
                    // Puts the country code in front: '1701234567' is sent as '491701234567'.
                    employeeModel.Mobile = $"{contryCode}{employeeModel.Mobile}";
                    employeeModel = WhiteSpaceHelper.RtrimLtrim(employeeModel);
                    if (!string.IsNullOrEmpty(EmployeeAspnetUserId))
                    {
                        // The PUT uses the AspnetUserId of the loaded record, not the
                        // EmployeeAspnetUserId parameter.
                        employeeModel.ActionName = "Put";
                        
                        // A null gender becomes an empty string on update only; the create path
                        // sends it unchanged.
                        if (employeeModel.Gender == null)
                        {
                            employeeModel.Gender = "";
                        }
                        var result = await EmployeeService.Put<Guid?>(employeeModel, employeeModel.AspnetUserId);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate<Guid?>(result, Localizer["employeeDetails"]));
                            await Close();
                        }
                        else
                        {
                            if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                            }
                        }


                    }
                    else
                    {
                        employeeModel.ActionName = "Post";
                        var result = await EmployeeService.Post<Guid?>(employeeModel);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate<Guid?>(result, Localizer["employeeDetails"]));
                            await Close();
                        }
                        else
                        {
                            if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                            }
                        }
                    }
                   // Strips the prefix added above, so when the form stays open after a failed
                   // save the field shows the local number again: '491701234567' goes back to
                   // '1701234567'.
                   employeeModel.Mobile = employeeModel.Mobile.Trim().Substring(2);
                   
                }

            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddUpdateEmployee), JsonHelper.ToJson(new { AspNetUserId, CompanyId, employeeModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// A bound host callback takes priority; without one, the dashboard is loaded with a full
        /// page reload.
        /// </summary>
        protected async Task Close()
        {
            if (UpdateClose.HasDelegate)
            {
                await UpdateClose.InvokeAsync();

            }
            else
            {
                NavigationManager?.NavigateTo("dashboard", forceLoad: true);
            }
        }
        /// <summary>
        /// Loads the 'IDType' metadata entries into IDTypes, using a separate metadata request
        /// model like GetEmployeeTypes.
        /// </summary>
        public async Task IDCardTypes()
        {
            try
            {
                PageProcessing = true;
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "IDCardTypes";
                metaDataBaseModel.MetaDataName = "IDType";
                PaginatedResult<MetaDataModel> result = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                IDTypes = result.Data; ;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(IDCardTypes), JsonHelper.ToJson(new { IDTypes }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Returns false and shows one message at the first failed rule, otherwise true.
        /// </summary>
        private bool ValidateCompanyClient()
        {
            // Keeps the selected designation only if its Id is in the loaded list and clears it
            // otherwise: with ids 3 and 5 loaded, a designation of 7 becomes null. This runs under
            // every pricing model.
            employeeModel.CompanyDesignationId = CompanyDesignationResponse.FirstOrDefault(x => x.Id == employeeModel?.CompanyDesignationId)?.Id;
            // Only the Dynamic pricing model requires a client company and a designation; under
            // any other model the method returns true.
            if (PricingModel == "Dynamic" && employeeModel.CompanyId == null)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["select-company-client"]));
                return false;
            }
            // CompanyId is already known to be non-null here, so only a missing designation
            // triggers this message.
            if (PricingModel == "Dynamic" && (employeeModel.CompanyId == null || employeeModel.CompanyDesignationId == null))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["select-company-client-designation"]));
                return false;
            }
            return true;
        }
        /// <summary>
        /// The dropdown sources start as empty lists, so before the loaders finish they are bound
        /// as empty rather than null.
        /// </summary>
        public List<GetAllCompanyForDropDownResponseModel> GetAllCompanyForDropDownResponse { get; set; } = new List<GetAllCompanyForDropDownResponseModel>();
        public List<CompanyDesignationResponseModel> CompanyDesignationResponse { get; set; } = new List<CompanyDesignationResponseModel>();
        protected List<VehicleUsers> GetAllFleetManager = new List<VehicleUsers>(); 
        protected List<ListUnassignedVehicleModel> listUnassignedVehicleModels = new List<ListUnassignedVehicleModel>();
        public List<MetaDataModel> EmployeeTypes = new List<MetaDataModel>();
        protected EmployeeModel employeeModel = new EmployeeModel();
        /// <summary>
        /// Starts true, so the form opens in its processing state. Each loader sets it and clears
        /// it in its finally block.
        /// </summary>
        protected bool PageProcessing = true;
        public List<MetaDataModel> IDTypes = new List<MetaDataModel>();
        public string PricingModel = string.Empty;
        protected bool ClientEditable;
        /// <summary>
        /// Read from local storage; for a client manager, the company comes from session storage
        /// rather than from a client dropdown.
        /// </summary>
        protected bool IsClientManager;
        protected int CompanyId;
        public List<MetaDataModel> DriverLicenseClasses = new List<MetaDataModel>();
        /// <summary>
        /// Shared request context for the service calls that take a BaseModel. Each call overwrites
        /// PageName and ActionName before sending, and the awaits run the calls one at a time.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Checks the driving licence fields in a fixed order and stops at the first failure with
        /// one localized message. Dates are compared with today's UTC date, so an issue date of
        /// today passes and a future issue date fails.
        /// </summary>
        private bool ValidateUsersDrivingLicenseInputes()
        {

            // Requires exactly 11 characters from the ranges A-z and 0-9; a 10- or 12-character
            // number fails.
            Regex drivingLicenseNumberRegex = new Regex("^[A-z0-9]{11}$");
            if (string.IsNullOrEmpty(employeeModel.DrivingLicenceNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-driver-license-number"]));
                return false;
            }
            if (!drivingLicenseNumberRegex.IsMatch(employeeModel.DrivingLicenceNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-driver-license-number"]));
                return false;
            } if (employeeModel.DateOfLicenseIssue == null)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-driver-license-date-of-issue"]));
                return false;
            }
            if (employeeModel.DateOfLicenseIssue > DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-driver-license-date-of-issue"]));
                return false;
            }
            if (string.IsNullOrEmpty(employeeModel.LicenseClass))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-driver-license-class"]));
                return false;
            }
            // If the control date is null, these lifted comparisons all evaluate to false, so a
            // missing control date passes the three date checks that follow.
            if (employeeModel.LicenseControlDate < DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["driver-license-is-expried"]));
                return false;
            }
            if (employeeModel.DateOfLicenseIssue > employeeModel.LicenseControlDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["licenseDateValidation"]));
                return false;
            }
            // The issue date must come strictly before the control date; equal dates get their own
            // message.
            if (employeeModel.DateOfLicenseIssue == employeeModel.LicenseControlDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["driver-licesne-date-of-issue-and-license-control-date-should-not-be-same-date"]));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the identity document fields in a fixed order, the same way as the driving
        /// licence check, and stops at the first failure.
        /// </summary>
        private bool ValidateUsersIdentityCardInputes()
        {
            // A driving licence needs 11 characters, while a passport or identity card needs 9.
            // Any other IDtype value skips these format checks.
            Regex driverLicensePassportRegex = new Regex("^[A-z0-9]{11}$");
            Regex passportRegex = new Regex("^[A-z0-9]{9}$");
            Regex identityCardRegex = new Regex("^[A-z0-9]{9}$");
            if (string.IsNullOrEmpty(employeeModel.IDtype))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["select-id-card-type"]));
                return false;

            }
            if (string.IsNullOrEmpty(employeeModel.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-id-card-number"]));
                return false;
            }
            if (employeeModel.IDtype == "DrivingLicense" && !driverLicensePassportRegex.IsMatch(employeeModel.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-driver-license-number"]));
                return false;
            } if (employeeModel.IDtype == "IdentityCard" && !identityCardRegex.IsMatch(employeeModel.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-identity-card-number"]));
                return false;
            }
            if (employeeModel.IDtype == "Passport" && !passportRegex.IsMatch(employeeModel.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-passport-number"]));
                return false;
            }
            if (string.IsNullOrEmpty(employeeModel.PlaceOfIssue))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-id-card-place-of-issue"]));
                return false;
            }
            if (employeeModel.DateOfIdissue == null)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-id-card-date-of-issue"]));
                return false;
            }
            if (employeeModel.DateOfIdissue > DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enter-valid-id-card-date-of-issue"]));
                return false;
            }
            // If the valid-until date is null, these comparisons evaluate to false, so the
            // remaining date checks pass.
            if (employeeModel.IDvalidUntilDate < DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["id-card-valid-unitl-date-is-expried"]));
                return false;
            }
            if (employeeModel.DateOfIdissue > employeeModel.IDvalidUntilDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["idDateValidation"]));
                return false;
            }
            if (employeeModel.DateOfIdissue == employeeModel.IDvalidUntilDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["id-card-date-of-issue-and-valid-until-date-should-not-be-same-date"]));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Handles a new client company choice: it stores the company on the model, then reloads
        /// that company's managers and designations. A null choice asks for managers with an empty
        /// id and designations for company 0.
        /// </summary>
        protected async Task OnClientsByCompanyChange(int? CompanyClientId)
        {
            try
            {
              
                ValueStateManagement.Loader = true;
                employeeModel.CompanyId = CompanyClientId;               
                await GetAllManager(CompanyClientId);
                await GetCompanyDesignationByCompanyIdForDropDown(CompanyClientId ?? 0);
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnClientsByCompanyChange), JsonHelper.ToJson(new { CompanyClientId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ValueStateManagement.Loader = false;
                
            }
        }

    }


}
