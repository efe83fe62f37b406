/*
 * Code-behind for a Blazor page that loads one company's record, lets the user edit it, and saves
 * it back through the company service. On initialization it reads the user and company ids from
 * session storage, fills the fixed option lists, and then loads the record. The post code of the
 * office address drives two lookups that fill the city and state drop-down lists. Phone numbers
 * are shown without their two-character country prefix and get it back only while the record is
 * being saved. Every method catches its own exceptions, logs them with context and shows a generic
 * notification instead of rethrowing.
 */
using System;
using System.Threading.Tasks;
using Application.Models;
using AntDesign;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.Collections.Generic;
using System.Security.Claims;
using Microsoft.AspNetCore.Components.Authorization;
using Fleet.Services.Interface;
using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using Fleet.Constants;
using CoreLibrary.Helper;
using Fleet.Helper;
using Fleet.Services.Implementation;
using Application;
using Fleet.StateManagement;
using Fleet.Resources.Common;
using Fleet.Resources.Account;
using Telerik.Blazor.Components;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.Account
{
    public partial class CompanyInformationBase : ComponentBase
    {
        /// <summary>
        /// Bound by the page; the record, option lists and drop-down lists all live here, and each
        /// method replaces parts of it.
        /// </summary>
        protected CompanyDetailsView ViewModel = new CompanyDetailsView();
        [Inject] private NavigationManager NavigationManager { get; set; }
        private BaseModel DeleteItem = new BaseModel();
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private ICompanyService CompanyService { get; set; }
        [Inject] private IAddressService AddressService { get; set; }
        private string AspNetId = string.Empty;
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocComm { get; set; }

        /// <summary>
        /// Read from session storage; 0 (a missing value) makes GetCompanyInfoById skip loading
        /// entirely.
        /// </summary>
        protected int CompanyId;
        /// <summary>
        /// Busy flag for the page. Load, UpdateCompanyInformation and both drop-down loaders each
        /// set it and clear it in their own finally block.
        /// </summary>
        protected bool PageProcessing = true;
        protected bool isVisible = false;
        /// <summary>
        /// Two-character prefix joined to phone numbers on save; the Substring(2) calls elsewhere
        /// rely on it being exactly two characters long.
        /// </summary>
        protected string contryCode = "49";
        protected Dictionary<string, string> contryCodes;
        private string pageName = "CompanyInformation";
        [Inject]
        public ILogger<CompanyInformation> Logger { get; set; }

        /// <summary>
        /// Shared by every service call. PageName and ActionName are overwritten just before each
        /// call to tag which step made it.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        [CascadingParameter]
        public Task<AuthenticationState> AuthenticationState { get; set; }
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        protected string selectedValue { get; set; }
        [Inject] private IStringLocalizer<Fleet.Resources.Account.ResourceMainAccount> Localizer { get; set; }
        [Inject] private IStringLocalizer<Fleet.Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        protected DisplayHelper DisplayHelper { get; set; }

        [Inject]
        private GlobalValueState ValueStateManagement { get; set; }
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created first, because the catch block below needs it to build its message.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Gives the bank detail a non-null default before any record is loaded;
                // GetCompanyInfoById replaces the whole record later.
                ViewModel.CompanyInformation.CompanyBankDetail = new CompanyBankDetails();
                AspNetId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                selectedValue = "Select Option";
                // Maps the shown prefix to the digits that are stored; "+49" maps to "49", the
                // same value as contryCode.
                contryCodes = new Dictionary<string, string>
                {
                    { "+49", "49" },
                };

                // MetadataValue is the value kept on the record; DisplayValue is the localized
                // label shown to the user.
                ViewModel.PricingModels = new List<MetaDataModel>
                {
                    new MetaDataModel { MetadataValue = "Fixed", DisplayValue = LocalizerComman["Fixed"] },
                    new MetaDataModel { MetadataValue = "Dynamic", DisplayValue = LocalizerComman["Dynamic"] }
                    };
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { AspNetId, CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task Load()
        {
            try
            {
                // GetCompanyInfoById calls both drop-down loaders, and each one clears this flag
                // in its finally block. The flag can therefore be false before this method's own
                // finally block runs.
                PageProcessing = true;
                await GetCompanyInfoById();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { AspNetId, CompanyId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }

        protected async Task GetCompanyInfoById()
        {
            // Set before the try so the catch block can log it even when the failure happens
            // before the address lookup.
            IResult<DefaultPostalCodeModel> res = new Result<DefaultPostalCodeModel>();
            try
            {
                if (CompanyId > 0)
                {
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "GetCompanyInfoById";
                    IResult<FleetCompanyModel> response = await CompanyService.GetById<FleetCompanyModel>(baseModel, CompanyId);
                    // The loaded record replaces the one made in OnInitializedAsync, which is why
                    // the bank detail is checked for null again below.
                    ViewModel.CompanyInformation = response.Data;
                    // Removes the stored two-character prefix for display, for example "491701234"
                    // becomes "1701234". A null value or one shorter than two characters is left
                    // unchanged.
                    ViewModel.CompanyInformation.mobile = ViewModel.CompanyInformation.mobile?.Length >= 2 ? ViewModel.CompanyInformation.mobile.Substring(2) : ViewModel.CompanyInformation.mobile;
                    ViewModel.CompanyInformation.additionalPhoneNumber = ViewModel.CompanyInformation.additionalPhoneNumber?.Length >= 2 ? ViewModel.CompanyInformation.additionalPhoneNumber.Substring(2) : ViewModel.CompanyInformation.additionalPhoneNumber;
                    // Keeps the bank detail non-null so the bound inputs and the length checks in
                    // UpdateCompanyInformation can read its fields.
                    if (ViewModel.CompanyInformation.CompanyBankDetail == null)
                    {
                        ViewModel.CompanyInformation.CompanyBankDetail = new CompanyBankDetails();
                    }

                    // Looks up the saved post code so the city and state lists match the stored
                    // address. The stored City and State are not overwritten here.
                    res = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, ViewModel.CompanyInformation.CompanyOfficeAddressDetails.PostCode,"B2B");
                    if (res.Data != null && res.Succeeded)
                    {
                        // Both loaders take their values from the lookup result, not from the
                        // record: PostalCode and StateId for cities, CountryId and PostalCode for
                        // states.
                        await LoadCityDropDownByPostCode(res.Data.PostalCode, res.Data.StateId);
                        await LoadStateDropDownByCountryId(res.Data.CountryId, res.Data.PostalCode);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCompanyInfoById), JsonHelper.ToJson(new { AspNetId, CompanyId, ViewModel.CompanyInformation, ViewModel.CompanyInformation.CompanyOfficeAddressDetails, res }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        protected async Task UpdateCompanyInformation()
        {
            IResult<int> response;
            bool prefixed = false;
            try
            {
                // Rejects the save, with no service call, when the IBAN, BIC or VAT number has
                // fewer than six characters.
                if (ViewModel.CompanyInformation.CompanyBankDetail.IBAN.Length < 6 || ViewModel.CompanyInformation.CompanyBankDetail.BIC.Length < 6 || ViewModel.CompanyInformation.CompanyBankDetail.VATNumber.Length < 6)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocComm["Please enter valid number"]));
                    return;
                }
                PageProcessing = true;
                ViewModel.CompanyInformation.PageName = this.pageName;
                ViewModel.CompanyInformation.ActionName = "Update";
                 
                // Adds the prefix back for storage, for example "1701234" becomes "491701234".
                // prefixed records that the fields now hold the prefixed form.
                ViewModel.CompanyInformation.mobile = contryCode + ViewModel.CompanyInformation.mobile;
                ViewModel.CompanyInformation.additionalPhoneNumber = contryCode + ViewModel.CompanyInformation.additionalPhoneNumber;
                prefixed = true;
                // The record and its bank detail are each passed through
                // WhiteSpaceHelper.RtrimLtrim, and each is replaced by the result before the
                // record is sent.
                ViewModel.CompanyInformation = WhiteSpaceHelper.RtrimLtrim(ViewModel.CompanyInformation);
                ViewModel.CompanyInformation.CompanyBankDetail = WhiteSpaceHelper.RtrimLtrim(ViewModel.CompanyInformation.CompanyBankDetail);
                // Sends the whole record, keyed by its own Id rather than by CompanyId from
                // session storage.
                response = await CompanyService.Put<int>(ViewModel.CompanyInformation, ViewModel.CompanyInformation.Id);
                // Removes the prefix again straight after the call so the form shows the numbers
                // as entered. Clearing prefixed stops the finally block from removing it a second
                // time.
                ViewModel.CompanyInformation.mobile = ViewModel.CompanyInformation.mobile.Substring(2);
                ViewModel.CompanyInformation.additionalPhoneNumber = ViewModel.CompanyInformation.additionalPhoneNumber.Substring(2);
                prefixed = false;


                if (response.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(response, Localizer["companyinformation"]));
                    isVisible = false;
                    // On success the user leaves this page for the company page.
                    NavigationManager.NavigateTo("/company", forceLoad: false, replace: false);
                }
                else if (response != null && !(response.Succeeded) && response.Messages.Count > 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(UpdateCompanyInformation), JsonHelper.ToJson(new { AspNetId, CompanyId, ViewModel.CompanyInformation, ViewModel.CompanyInformation.CompanyOfficeAddressDetails }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Reached with prefixed still true only if an exception came between adding and
                // removing the prefix. The prefix is then removed here so the fields do not keep
                // it.
                if (prefixed)
                {
                    ViewModel.CompanyInformation.mobile = ViewModel.CompanyInformation.mobile?.Length >= 2 ? ViewModel.CompanyInformation.mobile.Substring(2) : ViewModel.CompanyInformation.mobile;
                    ViewModel.CompanyInformation.additionalPhoneNumber = ViewModel.CompanyInformation.additionalPhoneNumber?.Length >= 2 ? ViewModel.CompanyInformation.additionalPhoneNumber.Substring(2) : ViewModel.CompanyInformation.additionalPhoneNumber;
                }
                PageProcessing = false;
            }
        }
        /// <summary>
        /// Called when the post-code input changes. City and State are cleared so values from the
        /// old code do not stay with the new one; Country is left as it was.
        /// </summary>
        protected void valueChangeHandler(string value)
        {

            ViewModel.CompanyInformation.CompanyOfficeAddressDetails.PostCode = value;
            ViewModel.CompanyInformation.CompanyOfficeAddressDetails.City = null;
            ViewModel.CompanyInformation.CompanyOfficeAddressDetails.State = null;
        }

        /// <summary>
        /// A null post code does nothing. Otherwise the address is trimmed and looked up, and City,
        /// Country and State are filled from the result before both drop-down lists are reloaded.
        /// </summary>
        public async Task GetCityStateCountryFromPostCode()
        {
            IResult<DefaultPostalCodeModel> res = new Result<DefaultPostalCodeModel>();
            if (ViewModel.CompanyInformation.CompanyOfficeAddressDetails.PostCode != null)
            {
                try
                {
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "GetCityStateCountryFromPostCode";
                    ViewModel.CompanyInformation.CompanyOfficeAddressDetails = WhiteSpaceHelper.RtrimLtrim(ViewModel.CompanyInformation.CompanyOfficeAddressDetails);
                    res = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, ViewModel.CompanyInformation.CompanyOfficeAddressDetails.PostCode, "B2B");
                    if (res.Data != null && res.Succeeded)
                    {
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.City = res.Data.City;
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.Country = res.Data.Country;
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.State = res.Data.State;
                        await LoadCityDropDownByPostCode(res.Data.PostalCode, res.Data.StateId);
                        await LoadStateDropDownByCountryId(res.Data.CountryId, res.Data.PostalCode);
                    }
                    else
                    {
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.City = null;
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.Country = null;
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.State = null;
                        ViewModel.CompanyInformation.CompanyOfficeAddressDetails.PostCode = null;
                        ViewModel.CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                        ViewModel.StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(res.Messages.FirstOrDefault().ToString()));
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCityStateCountryFromPostCode), JsonHelper.ToJson(new { AspNetId, CompanyId, ViewModel.CompanyInformation, ViewModel.CompanyInformation.CompanyOfficeAddressDetails, res }));
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                }
            }
        }

        /// <summary>
        /// Fills the state list for the given country and post code. A null CountryId becomes an
        /// empty string through ToString.
        /// </summary>
        public async Task LoadStateDropDownByCountryId(int? CountryId, string postcode)
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadStateDropDownByCountryId";
                var Response = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel, CountryId.ToString(), postcode);
                // An empty or failed result leaves an empty list rather than null, so the bound
                // drop-down always has a list.
                if (Response.Succeeded && Response.Data.Count > 0)
                {
                    ViewModel.StateByCountryIdResponse = Response.Data;
                }
                else
                {
                    ViewModel.StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadStateDropDownByCountryId), JsonHelper.ToJson(new { AspNetId, CompanyId, CountryId, postcode, ViewModel.StateByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }

        }

        /// <summary>
        /// Fills the city list for the given post code and state. A null stateId becomes an empty
        /// string through ToString.
        /// </summary>
        public async Task LoadCityDropDownByPostCode(string postcode, int? stateId)
        {
            try
            {
                PageProcessing = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadCityDropDownByPostCode";
                var Response = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel, postcode, stateId.ToString());
                // As with states, any failure or empty result is stored as an empty list, never as
                // null.
                if (Response.Succeeded && Response.Data.Count > 0)
                {
                    ViewModel.CityByCountryIdResponse = Response.Data;
                }
                else
                {
                    ViewModel.CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadCityDropDownByPostCode), JsonHelper.ToJson(new { AspNetId, CompanyId, stateId, postcode, ViewModel.CityByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                PageProcessing = false;
            }
        }
    }

}
