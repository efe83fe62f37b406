/*
 * Code-behind for a Blazor booking step where the user enters a postcode and a vehicle mileage
 * before moving on to the service list. On start it reads the company id and manager flag from
 * local storage and restores the shared booking model from session storage under
 * "DynamicBookingProperty". It then fetches an app configuration that can hide two booking links
 * for the booking's company. A postcode lookup fills City and the concierge flags, and mileage
 * input is parsed into an int. startBooking then checks all of this in turn and writes the model
 * back to session storage before navigating, so a successful lookup must come before starting the
 * booking.
 */
using Application.Models;
using Fleet.Constants;
using CommonProperty = Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services;
using Fleet.Services.Implementation;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components.Web;
using System.Text.RegularExpressions;
using Infrastructure.Wrapper;
using AntDesign;
using Newtonsoft.Json;
using Telerik.Blazor.Components;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.CreateBooking
{
    public class CALLALIODynamicBookingMileageBase : ComponentBase
    {
        [Inject] public IVehicleServiceBooking vehicleServiceBooking { get; set; }

        [Inject] private NavigationManager NavigationManager { get; set; }

        [Inject] private ILogger<CALLALIODynamicBookingBase> Logger { get; set; }

        [Inject] public GlobalValueState ValueStateManagement { get; set; }

        [Inject] public IAppConfigurationAPICall appConfigurationAPICall { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private ILocalStorageService LocalStorage { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        /// <summary>
        /// Booking state shared across pages. It is replaced by the session-storage copy on init
        /// and written back by startBooking, which is how the next page receives the mileage,
        /// postcode and concierge choice.
        /// </summary>
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] private IAddressService AddressService { get; set; }
        protected DefaultPostalCodeModel defaultPostalCodeModel = new DefaultPostalCodeModel();
        protected List<CompanyVehicleModelList> companyVehicleModelLists = new List<CompanyVehicleModelList>();
        protected CompanyVehicleModelList companyVehicleModelList = new CompanyVehicleModelList();
        private List<GetConfigurationResponseModel> getConfigurationResponseModels = new List<GetConfigurationResponseModel>();
        private ConfigResponce configResponce = new ConfigResponce();
        protected bool Loader;
        protected bool selectedServiceType = true;
        protected string AspNetUserId = string.Empty;
        protected bool IsClientManager;
        /// <summary>
        /// Sent as PageName in every BaseModel this page passes to the API services.
        /// </summary>
        private string pageName = "Service Book";
        /// <summary>
        /// Reused by each postcode lookup; GetCompanyListToHideLinks builds its own local BaseModel
        /// instead.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Both hide flags stay false unless a configuration entry matches the booking's company.
        /// </summary>
        protected bool hideGMSBookingLink;
        protected bool hideSelfBookingLink;
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                var companyId = await this.LocalStorage.GetItemAsync<int>("CompanyId");
                CompanyId = companyId;
                bool isClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
                IsClientManager = isClientManager;
                dynamicBookingPropertyModel = await this.SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                // Prefills only a stored mileage above zero, e.g. returning with EnteredMileage
                // 15000 shows "15000" and sets Mileage to 15000, so startBooking does not reject
                // it as missing.
                if (dynamicBookingPropertyModel != null && dynamicBookingPropertyModel.EnteredMileage > 0)
                {
                    RecordMileage = Convert.ToString(dynamicBookingPropertyModel.EnteredMileage);
                    Mileage = Convert.ToInt32(dynamicBookingPropertyModel.EnteredMileage);
                }
                // Runs after the session model is loaded because the configuration match reads its
                // CompanyName.
                await GetCompanyListToHideLinks();
            }
            catch (Exception ex)
            {
                if (Logger != null) this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the spinner whether loading succeeded or failed.
                this.Loader = false;
            }
        }
        protected async Task GetCompanyListToHideLinks()
        {
            try
            {
                BaseModel baseModel = new()
                {
                    PageName = pageName,
                    ActionName = "Get"
                };
                var getConfigurationData =
                    await appConfigurationAPICall.GetCompanyNameToHideBookingLink<GetConfigurationResponseModel>(baseModel, CommonProperty.AppConfigAPIKey.DispalyBookingLink);
                if (getConfigurationData != null && getConfigurationData.Data != null)
                {
                    getConfigurationResponseModels = getConfigurationData.Data;
                    if (getConfigurationResponseModels != null && getConfigurationResponseModels.Count() > 0)
                    {
                        // Only the first configuration row is used; its ConfigValue holds a JSON
                        // array of per-company settings.
                        var conciergeCompanieConfigurations =
                            JsonConvert.DeserializeObject<List<ConfigResponce>>(getConfigurationResponseModels.FirstOrDefault()
                                .ConfigValue);
                        // Case-insensitive substring match where the configured name must contain
                        // the booking's company name, e.g. configured "Acme Fleet Ltd" matches
                        // booking company "acme fleet"; the first match wins.
                        configResponce = conciergeCompanieConfigurations.Where(c =>
                            c.CompanyName.ToLower().Contains(dynamicBookingPropertyModel.CompanyName.ToLower()))
                            .FirstOrDefault();
                        if (configResponce != null)
                        {
                            // If no entry matched, these assignments are skipped and the flags
                            // keep their earlier values.
                            hideGMSBookingLink = Convert.ToBoolean(configResponce.HideGmsBookingLink);
                            hideSelfBookingLink = Convert.ToBoolean(configResponce.HideSelfBookingLink);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger != null) this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCompanyListToHideLinks));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Enter in the mileage box starts the booking; startBooking is async void, so it is not
        /// awaited here.
        /// </summary>
        protected void KeyHandlerTb(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                startBooking();
            }
        }
        protected async Task GetPostCodeDetails()
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetPostCodeDetails";
                // Both flags are reset to their defaults before each lookup so a previous
                // postcode's result does not carry over. The early return below for an empty
                // postcode still passes through finally, which clears Loader.
                selectedServiceType = true;
                WithoutConcierge = true;
                if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));

                    return;
                }


                // The lookup uses the trimmed postcode and the company id stored in the booking
                // model.
                var postCodeData = await AddressService.GetPostCodeByConciergeCompany<DefaultPostalCodeModel>(baseModel, postCode.Trim(), Convert.ToInt32(dynamicBookingPropertyModel.CompanyId));
                if (postCodeData != null && postCodeData.Data != null)
                {
                    defaultPostalCodeModel = postCodeData.Data;
                    // Only an explicit true counts as concierge available. In that case the
                    // booking is marked as with concierge and City is copied, and City is the
                    // value startBooking checks before it allows a booking.
                    if (defaultPostalCodeModel.IsConciergeAvailable != null)
                    {
                        if (defaultPostalCodeModel.IsConciergeAvailable == true)
                        {
                            WithoutConcierge = false;
                            dynamicBookingPropertyModel.City = defaultPostalCodeModel.City;

                        }
                    }
                }
                else
                {
                    // On a failed lookup, the first server message is shown if one exists;
                    // otherwise a generic "service not available" text is shown.
                    if (postCodeData != null && postCodeData.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(postCodeData.Messages[0]));
                    }
                    else
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
                    }
                }

                if (defaultPostalCodeModel != null)
                {
                    // selectedServiceType becomes false only when with-concierge is null or false
                    // and without-concierge is explicitly true; every other combination leaves it
                    // true.
                    if (defaultPostalCodeModel.IswithConcierge == null || defaultPostalCodeModel.IswithConcierge == false)
                    {
                        if (defaultPostalCodeModel.IswithoutConcierge == true)
                        {
                            selectedServiceType = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Logger != null) this.Logger.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { postCode = postCode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        protected void RecordMileageChangeHandler(string value)
        {
            // The pattern succeeds if any digit appears anywhere, so "12a" passes this check but
            // then fails int.TryParse below, while "abc" fails here.
            Regex TestNumberValidity = new Regex(@"\d+");
            if(TestNumberValidity.Match(value).Success)
            {
                // TryParse writes straight into Mileage and sets it to 0 on failure, e.g.
                // "99999999999" overflows int. Mileage becomes 0 and the box is cleared, so
                // startBooking would then ask for a mileage.
                if (int.TryParse(value, out Mileage))
                {
                    RecordMileage = value;
                }
                else
                {
                    RecordMileage = string.Empty;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterValidMileage"]));
                }
            }
            else
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterValidMileage"]));
                RecordMileage = string.Empty;
            }

        }
        protected async Task KeyHandlerPostcode(KeyboardEventArgs e)
        {
            if (e.Key.ToLower() == "enter")
            {
                await GetPostCodeDetails();
            }
        }
        /// <summary>
        /// Any change to the postcode text discards the previous lookup result. That leaves City
        /// empty, so startBooking requires a fresh lookup for the new postcode.
        /// </summary>
        protected async Task clearPostcodeDetails(string value)
        {
            postCode = value;
            defaultPostalCodeModel = new DefaultPostalCodeModel();
            companyVehicleModelLists = new List<CompanyVehicleModelList>();
        }
        /// <summary>
        /// Parsed mileage; 0 means no mileage has been entered.
        /// </summary>
        private int Mileage;

        /// <summary>
        /// Defaults to true and becomes false only when the postcode lookup reports concierge
        /// available; startBooking copies it into the booking model.
        /// </summary>
        private bool WithoutConcierge = true;

        protected string? RecordMileage { get; set; }
        public bool IsDisabled;
        protected string? postCode;


        protected void SendbookingLink()
        {
            // Navigates without forcing a full page reload.
            var uri = "/sendauthuserbookinglink";
            this.NavigationManager?.NavigateTo(uri, false, false);
        }

        protected void SendGaragebookingLink()
        {
            var uri = "/sendbookinglinktogarage";
            this.NavigationManager?.NavigateTo(uri, false, false);
        }


        /// <summary>
        /// Runs the checks in order and shows only the first failure: postcode present, lookup
        /// produced a City, mileage non-zero, then mileage range. Both range bounds are inclusive,
        /// e.g. with CurrentMileage 20000 and TotalMileageInContract 60000, 15000 and 70000 are
        /// rejected while 20000 and 60000 pass.
        /// </summary>
        protected async void startBooking()
        {
            if (string.IsNullOrEmpty(postCode) || string.IsNullOrEmpty(postCode.Trim()))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterPostcode"]));
            }
            else if (defaultPostalCodeModel == null || (defaultPostalCodeModel != null) && string.IsNullOrEmpty(defaultPostalCodeModel.City))
            {
                // Reached when no successful concierge lookup has set City, including after the
                // postcode was edited and the lookup result was cleared.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["enterVelidPostcode"]));
            }
            else if (Mileage == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterMileage"]));
            }
            else if (dynamicBookingPropertyModel.CurrentMileage > Mileage)
            {
                // The localized text is followed by the current mileage and " km." so the message
                // states the lowest value that will be accepted.
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["mileageLessThan"] + dynamicBookingPropertyModel.CurrentMileage + " km."));
            }
            else if (dynamicBookingPropertyModel.TotalMileageInContract < Mileage)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["mileageGreaterThan"] + dynamicBookingPropertyModel.TotalMileageInContract + " km."));
            }
            else
            {
                // Values are stored in the session model before navigation so the services list
                // page can read them from "DynamicBookingProperty".
                dynamicBookingPropertyModel.EnteredMileage = Mileage;
                dynamicBookingPropertyModel.Postcode = postCode;
                dynamicBookingPropertyModel.IsWithOutConcierge = WithoutConcierge;
                await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);
                NavigationManager?.NavigateTo("/services-list", false, false);
            }

        }
        protected string CarPlateNumber;
        private int CompanyId;
    }
}
