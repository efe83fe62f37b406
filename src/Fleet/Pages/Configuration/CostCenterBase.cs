/*
 * Code-behind for a Blazor form that adds or edits a cost center address. OnInitializedAsync
 * builds the edit context, reads CompanyId from local storage and calls Load. When AddressId is
 * set, Load fetches the stored record, looks up its postcode to fill the city and state dropdowns,
 * and switches the page to update mode; it then loads the owner titles. A postcode lookup refills
 * City, Country and State or clears them, and SaveAddress posts or puts the model before
 * navigating to the list. The methods share costCenterModel, editContext, the reused baseModel and
 * the Loader flag, which each of them resets to false when it finishes.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Telerik.Blazor.Components;
namespace Fleet.Pages.Configuration
{
    public class CostCenterBase : ComponentBase
    {
        /// <summary>
        /// Starts true so the page shows its loading state until the first Load completes.
        /// </summary>
        protected bool Loader = true;
        protected CostCenterModel costCenterModel { get; set; } = new CostCenterModel();

        /// <summary>
        /// Sent as PageName with every service call so the backend can tell which page made the
        /// request.
        /// </summary>
        private string pageName = "CostCenter";
        public List<MetaDataModel> CostCenterOwner = new List<MetaDataModel>();
        public List<MetaDataModel> Countries = new List<MetaDataModel>();
        public List<MetaDataModel> States = new List<MetaDataModel>();
        public List<MetaDataModel> MetaDataList { get; set; }
        /// <summary>
        /// AddUpdate and PageHeader keep their add values unless Load finds an AddressId and
        /// switches them to the update values.
        /// </summary>
        protected string AddUpdate = "Add";
        protected string PageHeader { get; set; } = "addCostCenter";
        private int CompanyId;
        /// <summary>
        /// Prefix added in front of the phone number on save and stripped again on load and after
        /// save, so the form only ever shows the local part.
        /// </summary>
        protected string contryCode = "49";
        protected Dictionary<string, string> contryCodes;
        protected EditContext editContext;
        protected List<GetStateByCountryIdResponseModel> StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
        protected List<CityByCountryIdResponseModel> CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
        /// <summary>
        /// Shared by the lookup calls, each of which overwrites PageName and ActionName before
        /// using it, so its values reflect whichever call ran last.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        private DisplayHelper DisplayHelper { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private ICompanyAddressService CompanyAddressService { get; set; }
        [Inject] private ILogger<CostCenterBase> Logger { get; set; }
        [Inject] private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }
        [Inject] private Blazored.LocalStorage.ILocalStorageService LocalStorage { get; set; }
        [Inject] private IAddressService AddressService { get; set; }
        [Inject] private IMetaDataService MetaDataService { get; set; }
        [Parameter] public string AddressId { get; set; }
        [Inject] private IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        protected override async Task OnInitializedAsync()
        {
            // Created before Load so that add mode, where no record is fetched, still has a
            // context bound to the empty model.
            editContext = new EditContext(costCenterModel);
            // The results are not assigned, so these helpers fill the lists passed to them.
            StaticData.LoadStates(States);
            StaticData.LoadCountries(Countries);

            DisplayHelper = new DisplayHelper(LocalizerComman);
            contryCodes = new Dictionary<string, string> { { "+49", "49" } };

            // Stored so that SaveAddress can stamp the company on the model and the error logs can
            // include it.
            int companyId = await LocalStorage.GetItemAsync<int>("CompanyId");
            CompanyId = companyId;
            await Load();
        }
        public async Task Load()
        {
            IResult<DefaultPostalCodeModel> defaultPostalCodeModel = null;
            try
            {
                Loader = true;

                #region Edit CostCenter
                // A non-empty AddressId route parameter means edit mode; otherwise the form stays
                // empty for a new cost center.
                if (!string.IsNullOrEmpty(AddressId))
                {
                    AddUpdate = "Update";
                    PageHeader = "updateCostcenter";
                    #region Bind Data
                    baseModel.PageName = pageName;
                    baseModel.ActionName = nameof(Load);
                    var mBResult = await CompanyAddressService.GetById<CostCenterModel>(baseModel, AddressId);
                    costCenterModel = mBResult.Data;
                    // Drops the first two characters, which SaveAddress added as the country
                    // prefix; for example "4915112345" becomes "15112345". A null or one-character
                    // number throws here and ends in the catch block.
                    costCenterModel.PhoneNo = costCenterModel.PhoneNo.Trim().Substring(2);
                    // The model instance was replaced, so the context must be rebuilt or
                    // validation would keep running against the old empty model.
                    editContext = new EditContext(costCenterModel);
                    // Only the dropdown lists are filled from this lookup; City and State on the
                    // model keep their stored values.
                    defaultPostalCodeModel = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, costCenterModel.PostCode, "B2B");
                    if (defaultPostalCodeModel?.Data != null && defaultPostalCodeModel.Succeeded)
                    {

                        // Cities are loaded by postcode and state, then states by country and
                        // postcode, both using the ids from the postcode lookup.
                        await LoadCityDropDownByPostCode(defaultPostalCodeModel.Data.PostalCode, defaultPostalCodeModel.Data.StateId);
                        await LoadStateDropDownByCountryId(defaultPostalCodeModel.Data.CountryId,defaultPostalCodeModel.Data.PostalCode);
                    }

                    #endregion
                }
                #endregion

                // Runs in both add and edit mode, so the owner list is always requested.
                await GetCostCenterOwnerTitle();
            }
            catch (Exception ex)
            {
                // Logs the model, company, route id and lookup result as JSON to give the failure
                // context.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { costCenterModel, CompanyId, AddressId, defaultPostalCodeModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }
        protected async Task SaveAddress()
        {
            try
            {
                // A city is set only after a successful postcode lookup, so an empty city means
                // the postcode was not verified and the save is refused with a warning.
                if (!string.IsNullOrEmpty(costCenterModel.City))
                {
                    Loader = true;
                    costCenterModel.AddressType = "Invoice";
                    costCenterModel.PageName = pageName;
                    costCenterModel.CompanyId = CompanyId;
                    // For example "15112345" is sent as "4915112345".
                    costCenterModel.PhoneNo = contryCode + costCenterModel.PhoneNo;

                    // Trims the model's string values; the returned model replaces the current
                    // one.
                    costCenterModel = CoreLibrary.Helper.WhiteSpaceHelper.RtrimLtrim(costCenterModel);
                    #region Save Data
                    // The same AddressId test as in Load chooses between update, which uses the
                    // model's own Id, and create.
                    if (!string.IsNullOrEmpty(AddressId))
                    {
                        costCenterModel.ActionName = "Update";
                        var result = await CompanyAddressService.Put<int>(costCenterModel, costCenterModel.Id);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate<int>(result, LocalizerComman["costcenter"]));
                            NavigationManager?.NavigateTo("/cost-center-list");
                        }
                        else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                        }
                    }
                    else
                    {
                        costCenterModel.ActionName = "Add";
                        var result = await CompanyAddressService.Post<int>(costCenterModel);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate<int>(result, LocalizerComman["costcenter"]));
                            NavigationManager?.NavigateTo("/cost-center-list");
                        }
                        else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                        }
                    }
                    #endregion
                    // Strips the prefix again so that, if the save failed and the user stays on
                    // the page, the field does not show the prefix twice on the next try.
                    costCenterModel.PhoneNo = costCenterModel.PhoneNo.Trim().Substring(2);
                }
                else
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveAddress), JsonHelper.ToJson(new { costCenterModel, CompanyId, AddressId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }
        /// <summary>
        /// Clearing City and State forces a fresh postcode lookup, because SaveAddress refuses to
        /// save while City is empty; Country is left as it was.
        /// </summary>
        protected void valueChangeHandler(string value)
        {
            costCenterModel.PostCode = value;
            costCenterModel.City = null;
            costCenterModel.State = null;
            // Re-validating makes the now-empty required fields show their messages at once.
            editContext?.Validate();
        }
        public async Task GetCityStateCountryFromPostCode()
        {
            IResult<DefaultPostalCodeModel> result = null;
            try
            {
                // Nothing happens when no postcode is set, so the fields keep their current
                // values.
                if (costCenterModel?.PostCode is not null)
                {
                    costCenterModel = WhiteSpaceHelper.RtrimLtrim(costCenterModel);
                    result = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, costCenterModel.PostCode, "B2B");
                    // On success the model takes city, country and state from the lookup and both
                    // dropdowns are reloaded to match.
                    if (result.Data != null && result.Succeeded)
                    {
                        costCenterModel.City = result.Data.City;
                        costCenterModel.Country = result.Data.Country;
                        costCenterModel.State = result.Data.State;

                        await LoadCityDropDownByPostCode(result.Data.PostalCode, result.Data.StateId);
                        await LoadStateDropDownByCountryId(result.Data.CountryId,result.Data.PostalCode);
                    }
                    else
                    {
                        // A failed lookup clears the postcode as well as the place fields and
                        // empties both dropdowns, so no stale choices remain.
                        costCenterModel.City = null;
                        costCenterModel.Country = null;
                        costCenterModel.State = null;
                        costCenterModel.PostCode = null;
                        CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                        StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages.FirstOrDefault().ToString()));
                    }
                    // Re-validates after either branch so the form reflects the filled or cleared
                    // fields.
                    editContext?.Validate();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCityStateCountryFromPostCode), JsonHelper.ToJson(new { costCenterModel, CompanyId, AddressId, result }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }

        }
        /// <summary>
        /// Fills the state dropdown for the given country and postcode; the service takes the
        /// country id as a string.
        /// </summary>
        public async Task LoadStateDropDownByCountryId(int? CountryId,string postcode)
        {
            PaginatedResult<GetStateByCountryIdResponseModel> result = null;
            try
            {
                Loader = true;

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(LoadStateDropDownByCountryId);
                result = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel,CountryId.ToString(),postcode);
                // A failed call and an empty result both give an empty list, so the dropdown never
                // keeps entries from an earlier lookup.
                if (result.Succeeded && result.Data.Count > 0)
                {
                    StateByCountryIdResponse = result.Data;
                }
                else
                {
                    StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                }
                editContext?.Validate();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadStateDropDownByCountryId), JsonHelper.ToJson(new { CountryId, postcode, StateByCountryIdResponse, result }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Also runs when this is called from Load, so Loader becomes false as soon as this
                // call ends, even though Load is still running.
                Loader = false;
            }
        }
        /// <summary>
        /// Fills the city dropdown for a postcode and state id, with the same empty-list handling
        /// as the state dropdown.
        /// </summary>
        public async Task LoadCityDropDownByPostCode(string postcode, int? stateId)
        {
            PaginatedResult<CityByCountryIdResponseModel> result = null;
            try
            {
                Loader = true;


                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(LoadCityDropDownByPostCode);
                result = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel,postcode,stateId.ToString());
                if (result.Succeeded && result.Data.Count > 0)
                {
                    CityByCountryIdResponse = result.Data;
                }
                else
                {
                    CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                }
                editContext?.Validate();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(LoadCityDropDownByPostCode), JsonHelper.ToJson(new { stateId, postcode, CityByCountryIdResponse, result }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        /// <summary>
        /// Loads the metadata entries named "CostCenterOwner" into the owner list.
        /// </summary>
        public async Task GetCostCenterOwnerTitle()
        {
            PaginatedResult<MetaDataModel> result = null;
            try
            {
                Loader = true;

                // Uses its own request model instead of the shared baseModel, so this call leaves
                // baseModel's action name unchanged.
                MetaDataBaseModel mBResult = new();
                mBResult.PageName = pageName;
                mBResult.ActionName = "Get";
                mBResult.MetaDataName = "CostCenterOwner";
                result = await MetaDataService.GetByMetadataName<MetaDataModel>(mBResult);
                // Assigned without checking Succeeded, so the list holds whatever Data the service
                // returned.
                CostCenterOwner = result.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Get", JsonHelper.ToJson(new { CostCenterOwner }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
    }
}
