/*
 * Drives a form for creating or editing a leasing company, which has an invoice address and a cost
 * approval address. On start it reads the company id from session storage and loads either a blank
 * model or the stored company. It then fills the leasing mode list, the product groups and the
 * city and state dropdowns for each address's post code. The user's post code lookups, the leasing
 * mode choice and the "same as invoice address" toggle all change the shared leasingCompanyModels
 * and EditContext. Save adds the phone prefix, calls the service to insert or update, and strips
 * the prefix again so the form keeps showing local numbers.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Account;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Managers;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Code-behind base for the Razor page. All state lives in instance fields that the markup
    /// reads, so every handler works by mutating leasingCompanyModels and the dropdown lists and
    /// then letting Blazor re-render.
    /// </summary>
    public class AddUpdateLeasingCompanyBase:ComponentBase
    {
        #region Services

        [Inject] private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }

        [Inject] private IProductGroupService ProductGroupService { get; set; }

        [Inject] private IMetaDataService MetaDataService { get; set; }

        [Inject] private IAddressService AddressService { get; set; }

        [Inject] public IServices ApiServices { get; set; }

        [Inject] public ILogger<AddUpdateLeasingCompanyBase> Logger { get; set; }

        [Inject] private ILeasingCompanyService LeasingCompanyService { get; set; }

        #endregion

        #region Parameters

        /// <summary>
        /// Zero means a new company is being created. Any other value is the id that Load fetches
        /// and that Save sends to UpdateLeasingCompany.
        /// </summary>
        [Parameter]
        public int LeasingCompanyId { get; set; }

        /// <summary>
        /// Invoked by Close after a successful insert or update, so the parent decides what closing
        /// the form means.
        /// </summary>
        [Parameter]
        public EventCallback UpdateClose { get; set; }


        #endregion

        #region GlobalState Management

        [Inject] private GlobalValueState ValueStateManagement { get; set; }

        [Inject] private IStringLocalizer<ResourceMainAccount> Localizer { get; set; }

 
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        #endregion

        #region Helpers
        private DisplayHelper DisplayHelper { get; set; }

        #endregion

        #region Members
        /// <summary>
        /// Copied into PageName on every request model so the service calls and log entries share
        /// one page label.
        /// </summary>
        private readonly string pageName = "Update Leasing Company";
        protected LeasingCompanyModel leasingCompanyModels = new LeasingCompanyModel();
        protected List<ProductGroupResponseModel> ProductGroups { get; set; }
        /// <summary>
        /// Options returned for the "LeasingCompanyMode" metadata name. It is replaced wholesale by
        /// LoadLeasingCompanyMode.
        /// </summary>
        protected List<MetaDataModel> LeasingCompanyMode = new List<MetaDataModel>();
        protected string CompanyId = string.Empty;
        /// <summary>
        /// CSS display value for the full-service section. It is "block" when the leasing mode is
        /// fullserviceleasing and "none" otherwise.
        /// </summary>
        protected string DivLeasingCompany = "none";
        /// <summary>
        /// Prefix that Save puts in front of each phone number before sending. Load and the end of
        /// Save remove two characters again. For example, the user sees "1234" and the service
        /// receives "491234".
        /// </summary>
        protected string contryCode = "49";
        /// <summary>
        /// True while the cost approval address is edited on its own. False while it shares the
        /// invoice address object (see SameAsInvoiceAddress).
        /// </summary>
        protected bool IsApprovalAddressEnabled { get; set; } = true;
        /// <summary>
        /// Keeps the cost approval address's own Id while that address is replaced by the invoice
        /// address. This lets unchecking, or saving, restore the right Id.
        /// </summary>
        private int approvalAddressId;
        protected List<MetaDataModel> Countries = new List<MetaDataModel>();
        protected List<MetaDataModel> States = new List<MetaDataModel>();
        /// <summary>
        /// Busy flag for the markup. Each async operation sets it true and clears it in its finally
        /// block.
        /// </summary>
        protected bool Loader = true;
        /// <summary>
        /// Dropdown sources for each address, filled from post code lookups. The cost approval pair
        /// is pointed at, or emptied alongside, the invoice pair when the toggle changes.
        /// </summary>
        public List<GetStateByCountryIdResponseModel> CostApprovalStateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
        public List<CityByCountryIdResponseModel> CostApprovalCityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
        public List<GetStateByCountryIdResponseModel> InvoiceAddressStateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
        public List<CityByCountryIdResponseModel> InvoiceAddressCityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
        /// <summary>
        /// Maps a displayed dial code to the prefix without the plus sign. It is built in
        /// OnInitializedAsync with a single entry.
        /// </summary>
        protected Dictionary<string, string> contryCodes;
        /// <summary>
        /// One request model reused by most service calls. PageName and ActionName are overwritten
        /// before each call, so it carries no state between calls.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Validation context for the form. It must be recreated whenever leasingCompanyModels is
        /// replaced, because an EditContext is bound to one model instance.
        /// </summary>
        protected EditContext editCompanyContext;
        #endregion



        #region Methods

        #region Lifecycle Methods
        /// <summary>
        /// Builds an empty model and context first, so the form has something to bind to while the
        /// awaits below are pending. It then reads the company id and loads the data.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                DisplayHelper = new DisplayHelper(LocalizerComman);
                leasingCompanyModels.InvoiceAddress = new LeasingCompanyAddress();
               leasingCompanyModels.CostApprovalAddress = new LeasingCompanyAddress();
                editCompanyContext= new EditContext(leasingCompanyModels);
                // Stored as a string. Save converts it with Convert.ToInt32 only when inserting,
                // so a missing value here only matters for new companies.
                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");
                contryCodes = new Dictionary<string, string>
                {
                   { "+49", "49" },

                };
                // Static lists are filled in place. These two loads need no service call.
                StaticData.LoadStates(States);
                StaticData.LoadCountries(Countries);
                await Load();
            }
            catch (Exception ex)
            {
                // Any failure during setup is logged with the ids and shown as a generic error.
                // The form then stays on the empty model built above.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new {LeasingCompanyId,  CompanyId}));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Prepares the model for one of two cases. For a new company (id 0) it builds fresh empty
        /// addresses and copies every product group into ApprovalProductGroups. For an existing
        /// company it fetches the record, strips the phone prefix, sets the full-service section's
        /// visibility and resolves each address's post code so both city and state dropdowns hold
        /// matching options.
        /// </summary>
        protected async Task Load()
        {
            IResult<DefaultPostalCodeModel> data = null;
            IResult<DefaultPostalCodeModel> dataResult = null;
            try
            {
                Loader = true;
                if (LeasingCompanyId == 0)
                {
                    // A brand-new model replaces the one built in OnInitializedAsync. That is why
                    // the EditContext is rebuilt after both branches.
                    leasingCompanyModels = new LeasingCompanyModel();
                    leasingCompanyModels.InvoiceAddress = new LeasingCompanyAddress();
                    leasingCompanyModels.CostApprovalAddress = new LeasingCompanyAddress();
                    // GetAllProductGroups clears and refills this list, so it must exist before
                    // that call.
                    leasingCompanyModels.ApprovalProductGroups = new List<ServiceModel>();
                    await LoadLeasingCompanyMode();
                    await GetAllProductGroups();

                }
                else
                {
                    baseModel.PageName = pageName;
                    baseModel.ActionName = nameof(Load);
                    // The returned Data becomes the form model directly. Its addresses are assumed
                    // non-null by the lines that follow.
                    var leasingCompany = await LeasingCompanyService.GetLeasingCompany<LeasingCompanyModel>(baseModel, LeasingCompanyId);
                    leasingCompanyModels = leasingCompany.Data;
                    // Removes the two-character prefix that Save added. For example, a stored
                    // "491234" is shown as "1234".
                    leasingCompanyModels.InvoiceAddress.Phone = leasingCompanyModels.InvoiceAddress.Phone.Substring(2);
                    leasingCompanyModels.CostApprovalAddress.Phone = leasingCompanyModels.CostApprovalAddress.Phone.Substring(2);
                    await LoadLeasingCompanyMode();
                    // Compared after ToLowerInvariant, so any casing of fullserviceleasing shows
                    // the section.
                    if (leasingCompanyModels.LeasingMode.ToLowerInvariant() == "fullserviceleasing")
                    {
                        DivLeasingCompany = "block";
                    }
                    else
                    {
                        DivLeasingCompany = "none";
                    }
                    // A lookup of the saved post code is used only to fill the dropdowns. The
                    // saved City and State values on the model are left as they are.
                    data=  await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, leasingCompanyModels.CostApprovalAddress.PostCode, "B2B");
                    if (data.Data != null && data.Succeeded)
                    {
                        CostApprovalCityByCountryIdResponse = await LoadCityDropDownByPostCode(data.Data.PostalCode, data.Data.StateId);
                        CostApprovalStateByCountryIdResponse = await LoadStateDropDownByCountryId(data.Data.CountryId, data.Data.PostalCode);
                    }

                    // The same lookup is repeated for the invoice address. Its results go to the
                    // invoice lists, so the two addresses can have different options.
                    dataResult = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, leasingCompanyModels.InvoiceAddress.PostCode, "B2B");
                    if (dataResult.Data != null && dataResult.Succeeded)
                    {
                        var result = await LoadCityDropDownByPostCode(dataResult.Data.PostalCode, dataResult.Data.StateId);
                        InvoiceAddressCityByCountryIdResponse = result;

                        var resultStd = await LoadStateDropDownByCountryId(dataResult.Data.CountryId, dataResult.Data.PostalCode);
                        InvoiceAddressStateByCountryIdResponse = resultStd;

                    }
                }
                // Rebinds validation to whichever model instance Load ended with.
                editCompanyContext = new EditContext(leasingCompanyModels);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId ,leasingCompanyModels, data, dataResult }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs even when Load fails, so the busy indicator never stays on after the
                // initial load.
                Loader = false;
            }
        }

        #endregion

        #region Action Methods
        /// <summary>
        /// Fetches every product group and rebuilds ApprovalProductGroups from them, one
        /// ServiceModel per group carrying its Id and Name. It is called only for a new company, so
        /// every group starts in the approval list.
        /// </summary>
        public async Task GetAllProductGroups()
        {
            try
            {

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetAllProductGroups);
                var leasingcompany = await ProductGroupService.Get<ProductGroupResponseModel>(baseModel);
                ProductGroups = leasingcompany.Data;
                // Clearing first means a repeated call does not add duplicate entries.
                leasingCompanyModels.ApprovalProductGroups.Clear();
                foreach (var item in ProductGroups)
                {
                    leasingCompanyModels.ApprovalProductGroups.Add(new ServiceModel() { ProductGroupId = item.Id, ProductGroupName = item.Name });
                }



            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetAllProductGroups), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , ProductGroups,leasingCompanyModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Stores the chosen mode on the model and toggles the full-service section. A null
        /// selection hides it.
        /// </summary>
        protected async Task SelectLeasingMode(string selectedLeasingMode)
        {
            try
            {
                leasingCompanyModels.LeasingMode = selectedLeasingMode;
                if (selectedLeasingMode != null && selectedLeasingMode.ToLowerInvariant() == "fullserviceleasing")
                {
                    DivLeasingCompany = "block";
                }
                else
                {
                    DivLeasingCompany = "none";
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SelectLeasingMode), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , leasingCompanyModels, selectedLeasingMode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads the selectable leasing modes through the metadata service by the name
        /// "LeasingCompanyMode". On failure the previous list stays in place.
        /// </summary>
        protected async Task LoadLeasingCompanyMode()
        {
            try
            {
                MetaDataBaseModel leasingFilterModel = new MetaDataBaseModel();
                leasingFilterModel.PageName = pageName;
                leasingFilterModel.ActionName = nameof(LoadLeasingCompanyMode);
                leasingFilterModel.MetaDataName = "LeasingCompanyMode";
                var leasingresult = await MetaDataService.GetByMetadataName<MetaDataModel>(leasingFilterModel);
                LeasingCompanyMode = leasingresult.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadLeasingCompanyMode), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , LeasingCompanyMode }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Handles the "same as invoice address" checkbox. When it is checked, the cost approval
        /// address becomes the same object as the invoice address, so edits to one show in both.
        /// Its own Id is parked in approvalAddressId. When it is unchecked, a new empty cost
        /// approval address receives the parked Id back. Example: approval Id 7, checked, gives
        /// approvalAddressId = 7; unchecked, the new address gets Id 7.
        /// </summary>
        protected void SameAsInvoiceAddress(object value)
        {
            // While already disabled, the live CostApprovalAddress.Id is the invoice address's Id.
            // So the parked value is used instead, which keeps the original Id through repeated
            // toggles.
            var ApprovalAddressId = IsApprovalAddressEnabled ? leasingCompanyModels.CostApprovalAddress.Id : approvalAddressId;
            leasingCompanyModels.CostApprovalAddress.IsSameAsInvoiceAddress = (bool)value;
            if ((bool)value)
            {
                IsApprovalAddressEnabled = false;
                leasingCompanyModels.InvoiceAddress.IsSameAsInvoiceAddress= true;
                approvalAddressId = ApprovalAddressId;
                leasingCompanyModels.CostApprovalAddress = leasingCompanyModels.InvoiceAddress;
                // The cost approval dropdowns are given the invoice lists themselves, so they show
                // the same options.
                CostApprovalCityByCountryIdResponse = InvoiceAddressCityByCountryIdResponse;
                CostApprovalStateByCountryIdResponse = InvoiceAddressStateByCountryIdResponse;
            }
            else
            {
                // A fresh address means the user must enter and look up a post code again. The
                // dropdowns are emptied to match.
                leasingCompanyModels.CostApprovalAddress = new LeasingCompanyAddress();
                leasingCompanyModels.CostApprovalAddress.Id = ApprovalAddressId;
                IsApprovalAddressEnabled=true;
                leasingCompanyModels.CostApprovalAddress.IsSameAsInvoiceAddress= (bool)value;
                CostApprovalCityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                CostApprovalStateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();

            }

        }
        /// <summary>
        /// Validates that both addresses have a City. City is only filled by a successful post code
        /// lookup and is cleared when the post code changes. Save then prefixes phones, prepares
        /// the cost approval address, and inserts or updates depending on LeasingCompanyId.
        /// Afterwards it strips the prefixes so the form again shows unprefixed numbers.
        /// </summary>
        protected async Task Save()
        {
            try
            {
                // A missing City means the post code was never resolved or was edited since. The
                // user is asked to verify the post code and nothing is sent.
                if (string.IsNullOrEmpty(leasingCompanyModels.InvoiceAddress.City) )
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));
                }
                else if(string.IsNullOrEmpty(leasingCompanyModels.CostApprovalAddress.City))
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));

                }
                else
                {
                    Loader = true;
                    // Both post code checks end the save silently when a post code is null. The
                    // busy flag is reset before returning.
                    if (leasingCompanyModels.InvoiceAddress.PostCode != null)
                    {

                    }
                    else
                    {
                        Loader = false;
                        return;
                    }
                    if (leasingCompanyModels.CostApprovalAddress.PostCode != null)
                    {

                    }
                    else
                    {
                        Loader = false;
                        return;
                    }
                    leasingCompanyModels.PageName = pageName;
                    // When the addresses are shared, only the invoice phone is prefixed. Prefixing
                    // both would add the prefix twice to the one shared object.
                    if (IsApprovalAddressEnabled == true)
                        leasingCompanyModels.CostApprovalAddress.Phone = contryCode + leasingCompanyModels.CostApprovalAddress.Phone;
                    leasingCompanyModels.InvoiceAddress.Phone = contryCode + leasingCompanyModels.InvoiceAddress.Phone;
                    if (IsApprovalAddressEnabled == false)
                    {
                        // A JSON round-trip copy is used so that setting the parked Id below
                        // changes only the copy. Writing it on the shared object would overwrite
                        // the invoice address's Id. The copy already carries the prefixed invoice
                        // phone.
                        leasingCompanyModels.CostApprovalAddress = CopyAddress(leasingCompanyModels.InvoiceAddress);
                        leasingCompanyModels.CostApprovalAddress.Id = approvalAddressId;
                    }
                    // The model and both addresses are replaced by what
                    // WhiteSpaceHelper.RtrimLtrim returns, in that order, before sending.
                    leasingCompanyModels = WhiteSpaceHelper.RtrimLtrim(leasingCompanyModels);
                    leasingCompanyModels.InvoiceAddress = WhiteSpaceHelper.RtrimLtrim(leasingCompanyModels.InvoiceAddress);
                    leasingCompanyModels.CostApprovalAddress = WhiteSpaceHelper.RtrimLtrim(leasingCompanyModels.CostApprovalAddress);
                    if (LeasingCompanyId == 0)
                    {
                        leasingCompanyModels.ActionName = "Post";
                        // Convert.ToInt32 returns 0 for a null string and throws for non-numeric
                        // text. The exception is caught below.
                        leasingCompanyModels.CompanyId = Convert.ToInt32(CompanyId);
                        var insertData = await LeasingCompanyService.Post<int>(leasingCompanyModels);
                        if (insertData.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate<int>(insertData, Localizer["leasingcompany"]));
                            // The form closes only after a successful insert. Otherwise the first
                            // validation message from the service is shown and the form stays
                            // open.
                            await Close();
                        }
                        else if (insertData != null && !insertData.Succeeded && insertData.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(insertData.Messages[0]));
                        }
                    }
                    else
                    {
                        leasingCompanyModels.ActionName = "Put";
                        // Updates use the page's LeasingCompanyId, not any id inside the model.
                        var updateData = await LeasingCompanyService.UpdateLeasingCompany<int>(leasingCompanyModels, LeasingCompanyId);
                        if (updateData.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent.Show(
                                DisplayHelper.DisplayMessageForUpdate<int>(updateData, Localizer["leasingcompany"]));
                            await Close();
                        }
                        else if (updateData != null && !updateData.Succeeded && updateData.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(updateData.Messages[0]));
                        }
                    }

                    // Undoes the prefix added above so the open form shows the number as typed. In
                    // shared mode the cost approval address is pointed back at the invoice object
                    // instead of being stripped, because its copy still holds the prefixed phone.
                    leasingCompanyModels.InvoiceAddress.Phone = leasingCompanyModels.InvoiceAddress.Phone.Substring(2);
                    if (IsApprovalAddressEnabled == true)
                        leasingCompanyModels.CostApprovalAddress.Phone = leasingCompanyModels.CostApprovalAddress.Phone.Substring(2);
                    else
                        leasingCompanyModels.CostApprovalAddress = leasingCompanyModels.InvoiceAddress;

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Save), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId,leasingCompanyModels }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Hands control back to the parent through UpdateClose.
        /// </summary>
        protected async Task Close()
        {
            await UpdateClose.InvokeAsync();
        }
        /// <summary>
        /// Deep copy made by serializing to JSON and deserializing. The result shares no reference
        /// with the input, so changing it leaves the original untouched.
        /// </summary>
        private static LeasingCompanyAddress CopyAddress(LeasingCompanyAddress address)
        {
            return System.Text.Json.JsonSerializer.Deserialize<LeasingCompanyAddress>(System.Text.Json.JsonSerializer.Serialize(address));
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// A new post code invalidates the previously resolved City and State. Clearing them makes
        /// Save refuse until a lookup succeeds again, and Validate refreshes the form's messages.
        /// </summary>
        protected void InvoiceAddressPostcodeChangeHandler(string value)
        {
            leasingCompanyModels.InvoiceAddress.PostCode = value;
            leasingCompanyModels.InvoiceAddress.City = null;
            leasingCompanyModels.InvoiceAddress.State = null;
            editCompanyContext?.Validate();
        }
        protected void CostApprovalAddressPostcodeChangeHandler(string value)
        {
            leasingCompanyModels.CostApprovalAddress.PostCode = value;
            leasingCompanyModels.CostApprovalAddress.City = null;
            leasingCompanyModels.CostApprovalAddress.State = null;
            editCompanyContext?.Validate();
        }

        #endregion

        #region GetAddress

        /// <summary>
        /// Resolves the invoice post code through the address service. On success it writes City,
        /// Country and State and loads the city dropdown (by post code and state id) and the state
        /// dropdown (by country id and post code). On failure it clears those fields and the post
        /// code, empties both lists and shows the service's first message.
        /// </summary>
        public async Task GetCityStateCountryFromPostCodeForInvoiceAddress()
        {
            IResult<DefaultPostalCodeModel> result = null;
            try
            {
                Loader = true;
                // An empty post code only raises a warning. The return still passes through
                // finally, so the busy flag is reset.
                if (string.IsNullOrEmpty(leasingCompanyModels.InvoiceAddress.PostCode))
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["PostcodeIsRequired"]));
                    return;
                }

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetCityStateCountryFromPostCodeForInvoiceAddress);
                // The address is replaced by what RtrimLtrim returns before its post code is sent.
                leasingCompanyModels.InvoiceAddress = WhiteSpaceHelper.RtrimLtrim(leasingCompanyModels.InvoiceAddress);

                result = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(
                    baseModel, leasingCompanyModels.InvoiceAddress.PostCode,"B2B");
                // Both a Succeeded flag and non-null Data are required before the result is used.
                if (result.Data != null && result.Succeeded)
                {
                    leasingCompanyModels.InvoiceAddress.City = result.Data.City;
                    leasingCompanyModels.InvoiceAddress.Country = result.Data.Country;
                    leasingCompanyModels.InvoiceAddress.State = result.Data.State;
                    var cityResult = await LoadCityDropDownByPostCode(result.Data.PostalCode, result.Data.StateId);
                    InvoiceAddressCityByCountryIdResponse = cityResult;

                    var cityStateCountryResult = await LoadStateDropDownByCountryId(result.Data.CountryId, result.Data.PostalCode);
                    InvoiceAddressStateByCountryIdResponse = cityStateCountryResult;


                }
                else
                {
                    // Clearing PostCode as well as City forces the user to enter a new post code
                    // before Save can pass its City check.
                    leasingCompanyModels.InvoiceAddress.City = null;
                    leasingCompanyModels.InvoiceAddress.Country = null;
                    leasingCompanyModels.InvoiceAddress.State = null;
                    leasingCompanyModels.InvoiceAddress.PostCode = null;
                    InvoiceAddressCityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                    InvoiceAddressStateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(result.Messages.FirstOrDefault().ToString()));
                }

                // Revalidates so the cleared or filled fields update the form's messages.
                editCompanyContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCityStateCountryFromPostCodeForInvoiceAddress), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , leasingCompanyModels,result }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Same flow as the invoice lookup, applied to the cost approval address and its own
        /// dropdown lists. When the addresses are shared, the fields written here belong to the one
        /// shared object.
        /// </summary>
        public async Task GetCityStateCountryFromPostCodeForCostApprovalAddress()
        {
            IResult<DefaultPostalCodeModel> result = null;
            try
            {
                Loader = true;
                if (string.IsNullOrEmpty(leasingCompanyModels.CostApprovalAddress.PostCode))
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["PostcodeIsRequired"]));
                    return;
                }

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(GetCityStateCountryFromPostCodeForCostApprovalAddress);
                leasingCompanyModels.CostApprovalAddress = WhiteSpaceHelper.RtrimLtrim(leasingCompanyModels.CostApprovalAddress);

                result = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(
                    baseModel, leasingCompanyModels.CostApprovalAddress.PostCode, "B2B");
                if (result.Data != null && result.Succeeded)
                {
                    leasingCompanyModels.CostApprovalAddress.City = result.Data.City;
                    leasingCompanyModels.CostApprovalAddress.Country = result.Data.Country;
                    leasingCompanyModels.CostApprovalAddress.State = result.Data.State;

                    var cityResult = await LoadCityDropDownByPostCode(result.Data.PostalCode, result.Data.StateId);
                    CostApprovalCityByCountryIdResponse = cityResult;
                    var cityStateCountryResult = await LoadStateDropDownByCountryId(result.Data.CountryId, result.Data.PostalCode);
                    CostApprovalStateByCountryIdResponse = cityStateCountryResult;
                }
                else
                {
                    leasingCompanyModels.CostApprovalAddress.City = null;
                    leasingCompanyModels.CostApprovalAddress.Country = null;
                    leasingCompanyModels.CostApprovalAddress.State = null;
                    leasingCompanyModels.CostApprovalAddress.PostCode = null;
                    CostApprovalCityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                    CostApprovalStateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(result.Messages.FirstOrDefault().ToString()));
                }

                editCompanyContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCityStateCountryFromPostCodeForCostApprovalAddress), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , leasingCompanyModels,result }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Returns the state options for a country and post code, or an empty list after logging
        /// and notifying on failure, so callers can always assign the result. It sets Loader on
        /// entry and clears it in finally.
        /// </summary>
        public async Task<List<GetStateByCountryIdResponseModel>> LoadStateDropDownByCountryId(int? CountryId, string postcode)
        {
            PaginatedResult<GetStateByCountryIdResponseModel> result = null;
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(LoadStateDropDownByCountryId);
                // The nullable country id is passed as text. A null id becomes an empty string
                // through Nullable.ToString.
                result = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel,CountryId.ToString(),postcode);
                return result.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadStateDropDownByCountryId), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , CountryId, postcode, result }));
                ValueStateManagement.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                // An empty list lets the caller assign the result directly instead of checking for
                // null.
                return new List<GetStateByCountryIdResponseModel>();
            }
            finally
            {
                Loader = false;
            }

        }
        /// <summary>
        /// Returns the city options for a post code and state id, with the same empty-list fallback
        /// and busy-flag handling as the state loader.
        /// </summary>
        public async Task<List<CityByCountryIdResponseModel>> LoadCityDropDownByPostCode(string postcode, int? stateId)
        {
            PaginatedResult<CityByCountryIdResponseModel> result = null;
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(LoadCityDropDownByPostCode);
                // The state id is sent as text. A null id becomes an empty string.
                result = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel,postcode, stateId.ToString());
                return result.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadCityDropDownByPostCode), JsonHelper.ToJson(new { LeasingCompanyId,  CompanyId , stateId, postcode, result }));
                ValueStateManagement.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                return new List<CityByCountryIdResponseModel>();
            }
            finally
            {
                Loader = false;
            }
        }

        #endregion

        #endregion
    }
}
