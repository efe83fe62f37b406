/*
 * Drives a Blazor page where a signed-in user sees, adds, edits and deletes their own addresses,
 * with a postcode lookup that fills in city, state and country. On first render it takes the user
 * id from the parameter or from the identity claims, then loads the address list from
 * ManagerAddressService. The form is bound through editContext to EmployeeAddress, and most
 * methods that replace EmployeeAddress also build a new EditContext around it. AddressService
 * lookups fill the city and state dropdown lists. One shared baseModel carries PageName and
 * ActionName into every lookup call. Several methods set Loader and clear it again in their
 * finally blocks, including ones that call each other.
 */
using Application.Models;
using CoreLibrary.Helper;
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
using System.Text.Json;
using System.Threading.Tasks;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// Code-behind base class for the addresses page; the fields below hold the page's display
    /// state between events.
    /// </summary>
    public class AddressesBase : ComponentBase
    {
        /// <summary>
        /// An EditContext is tied to one model instance, so it has to be rebuilt whenever
        /// EmployeeAddress is swapped for a new object, or validation would track the old one.
        /// </summary>
        protected EditContext editContext;

        #region Inject
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private IManagerAddressService ManagerAddressService { get; set; }
        [Inject] private Blazored.SessionStorage.ISessionStorageService SessionStorage { get; set; }
        [Inject] public ILogger<AddressesBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] private IAddressService AddressService { get; set; }
        #endregion

        #region CascadingParameter
        [CascadingParameter] public Task<AuthenticationState> AuthenticationState { get; set; }
        #endregion

        #region Parameter
        /// <summary>
        /// When this is empty, OnInitializedAsync fills it from the user's claims. AddAddress and
        /// UpdateAddress stamp it onto the saved model.
        /// </summary>
        [Parameter] public string AspNetUserId { get; set; }
        #endregion

        #region Property
        /// <summary>
        /// The address in the form: a fresh instance when adding, a JSON copy of a grid row when
        /// editing.
        /// </summary>
        protected CompanyAddressModel EmployeeAddress { get; set; } = new();
        /// <summary>
        /// Replaced as a whole by LoadEmployeeAddress and filtered locally after a successful
        /// delete.
        /// </summary>
        protected List<CompanyAddressModel> EmployeeAddresses { get; set; } = new List<CompanyAddressModel>();
        [Inject] private GlobalValueState ValueStateManagement { get; set; }
        /// <summary>
        /// Starts true so the loading indicator shows until the first LoadEmployeeAddress finishes.
        /// </summary>
        protected bool Loader { get; set; } = true;
        protected bool ShowAddEditForm { get; set; }
        protected bool ShowEmptyAddress { get; set; }
        protected bool IsButtonDisabled { get; set; }
        protected bool IsDeleteConfirmDialogVisible { get; set; }
        protected string PageName { get; set; } = "Employee address";
        protected string PageHeader { get; set; } = "addNewAddress";
        /// <summary>
        /// Set by Delete to a callback into DeletUserResponse, which the confirmation dialog
        /// invokes.
        /// </summary>
        protected EventCallback<bool> UserResponse { get; set; }
        /// <summary>
        /// Shared by all lookup and list calls; each call overwrites PageName and ActionName before
        /// using it.
        /// </summary>
        BaseModel baseModel = new BaseModel();
        private DisplayHelper DisplayHelper { get; set; }

        /// <summary>
        /// Employee address id
        /// </summary>
        private int deleteEmployeeAddressId { get; set; }
        /// <summary>
        /// Options for the state dropdown; reset to an empty list when a lookup fails or returns
        /// nothing.
        /// </summary>
        protected List<GetStateByCountryIdResponseModel> StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
        /// <summary>
        /// Options for the city dropdown, handled the same way as the state list.
        /// </summary>
        protected List<CityByCountryIdResponseModel> CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
        #endregion

        #region Override Method
        /// <summary>
        /// On initilized Async
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created before the first await so the form has a context on its first render.
                editContext = new EditContext(EmployeeAddress);
                DisplayHelper = new DisplayHelper(LocalizerComman);
                var authState = await AuthenticationState;
                var user = authState.User;

                if (user.Identity.IsAuthenticated)
                {
                    if (string.IsNullOrEmpty(AspNetUserId))
                    {
                        // Matches any claim whose type contains "nameidentifier" and takes the
                        // first match.
                        if (user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).Any())
                        {
                            AspNetUserId = user.Claims.Where(claim => claim.Type.Contains("nameidentifier")).First().Value;
                            // The resolved id is also kept in session storage under the key
                            // "AspNetUserId".
                            await SessionStorage.SetItemAsync<string>("AspNetUserId", AspNetUserId);
                        }
                    }
                    // Runs even when no matching claim was found. LoadEmployeeAddress then skips
                    // the fetch because the id is empty.
                    await LoadEmployeeAddress(AspNetUserId);
                }
                else
                {
                    // Unauthenticated users are sent to the logout route rather than shown the
                    // page.
                    NavigationManager.NavigateTo($"/logout", false, false);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged together with the user id, and the user sees a generic
                // exception notification.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { AspNetUserId }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Based on user id load employe address in grid
        /// </summary>
        /// <param name="AspnetUserId">User id of the manager</param>
        public async Task LoadEmployeeAddress(string AspnetUserId)
        {
            try
            {
                Loader = true;
                // With an empty id, no request is made and the current list stays as it is.
                if (!string.IsNullOrEmpty(AspnetUserId))
                {
                    baseModel.PageName = PageName;
                    baseModel.ActionName = "LoadEmployeeAddress";
                    var response = await ManagerAddressService.GetByManagerId<CompanyAddressModel>(baseModel, AspnetUserId);
                    EmployeeAddresses = response.Data;

                    // This method only ever turns the empty-state flag on. AddNewAddress and
                    // Cancel are what turn it off.
                    if (!EmployeeAddresses.Any())
                    {
                        ShowEmptyAddress = true;
                    }
                }

                // Rebuilt here so the form matches EmployeeAddress after a reload.
                editContext = new EditContext(EmployeeAddress);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadEmployeeAddress", JsonHelper.ToJson(new { AspNetUserId, EmployeeAddresses }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // When AddAddress or UpdateAddress call this method, this is what clears the
                // loading indicator they rely on.
                Loader = false;
            }
        }

        /// <summary>
        /// Click add address button
        /// </summary>
        protected void AddNewAddress()
        {
            // The header is a resource key, switched to "UpdateAddress" by EditAddress.
            PageHeader = "addNewAddress";
            ShowAddEditForm = true;
            ShowEmptyAddress = false;
            // A blank model with Id 0, so SaveAddress later routes it to AddAddress.
            EmployeeAddress = new CompanyAddressModel();
            editContext = new EditContext(EmployeeAddress);
        }

        /// <summary>
        /// Click Cancel Button
        /// </summary>
        protected void Cancel()
        {
            ShowAddEditForm = false;
            // Hides the form and shows the empty-state message only if there are no saved
            // addresses left to list.
            if (!EmployeeAddresses.Any())
            {
                ShowEmptyAddress = true;
            }
            else
            {
                ShowEmptyAddress = false;
            }
            // Drops any unsaved edits by binding the form to a new blank model.
            EmployeeAddress = new CompanyAddressModel();
            editContext = new EditContext(EmployeeAddress);
        }

        /// <summary>
        /// Click edit address button
        /// </summary>
        protected async Task EditAddress(CompanyAddressModel address)
        {
            IResult<DefaultPostalCodeModel> response = null;
            try
            {
                PageHeader = "UpdateAddress";
                // A serialize/deserialize round trip gives a separate object, so form edits do not
                // change the grid row until a save reloads the list.
                EmployeeAddress = JsonSerializer.Deserialize<CompanyAddressModel>(JsonSerializer.Serialize(address));
                // Looks up the stored postcode so the dropdowns can be filled for editing. The
                // dropdowns are loaded only when the response has data and succeeded.
                response = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, EmployeeAddress.PostCode, "B2B");

                if (response.Data != null)
                {
                    if (response.Succeeded)
                    {
                        // Each dropdown loader sets and clears Loader on its own and validates the
                        // form afterwards.
                        await LoadCityDropDownByPostCode(response.Data.PostalCode, response.Data.StateId);
                        await LoadStateDropDownByCountryId(response.Data.CountryId, response.Data.PostalCode);
                    }
                }
                // The form opens even if the lookup failed; the dropdowns then keep whatever lists
                // they held before.
                ShowAddEditForm = true;
                editContext = new EditContext(EmployeeAddress);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "EditAddress", JsonHelper.ToJson(new { AspNetUserId, address, response } ));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Delete popup 
        /// </summary>
        public async Task Delete(int id)
        {
            try
            {
                // Only records the id and opens the dialog; no deletion happens until
                // DeletUserResponse receives the answer.
                deleteEmployeeAddressId = id;
                IsDeleteConfirmDialogVisible = true;
                UserResponse = EventCallback.Factory.Create<bool>(this, DeletUserResponse);
                // Forces a render so the dialog appears with the new callback attached.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Delete", JsonHelper.ToJson(new { AspNetUserId, deleteEmployeeAddressId }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }       

        /// <summary>
        /// Based on popup click yes employee address is deleted
        /// </summary>
        /// <param name="isConfirmed">True when the user confirmed the deletion</param>
        public async Task DeletUserResponse(bool isConfirmed)
        {
            CompanyAddressModel model = new CompanyAddressModel();
            try
            {

                // A "no" answer skips the service call; the finally block still closes the dialog.
                if (isConfirmed)
                {
                    // If no row has the stored id, model is null and the next assignment throws,
                    // which ends in the generic exception notification.
                    model = EmployeeAddresses.Where(m => m.Id == deleteEmployeeAddressId).FirstOrDefault();
                    model.PageName = PageName;
                    model.ActionName = "Delete";
                    var response = await ManagerAddressService.Delete<int>(model, model.Id);
                    if (response.Succeeded)
                    {
                        // Removes rows by the id the service returned. For example, a list with
                        // ids 5, 7, 9 and a returned 7 becomes 5, 9.
                        EmployeeAddresses = EmployeeAddresses.Where(m => m.Id != response.Data).ToList();
                        if (!EmployeeAddresses.Any())
                        {
                            // When the last address is removed, the page opens the add form
                            // straight away instead of the empty message.
                            AddNewAddress();
                        }
                    }
                    // A notification is shown whether or not the delete succeeded; the helper
                    // builds the message from the response.
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForDelete<int>(response, "Address"));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeletUserResponse", JsonHelper.ToJson(new { AspNetUserId, model, EmployeeAddresses }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Closes the dialog and clears the loader on every path, including the "no" answer
                // and failures.
                Loader = false;
                IsDeleteConfirmDialogVisible = false;
            }
        }

        /// <summary>
        /// Check valid post code
        /// </summary>
        /// <param name="value">Entered postcode</param>
        protected void valueChangeHandler(string value)
        {
            // A new postcode clears city and state so values from an earlier lookup do not stay
            // paired with it; country is left as it was.
            EmployeeAddress.PostCode = value;
            EmployeeAddress.City = null;
            EmployeeAddress.State = null;
            // Revalidates so required-field messages show right away for the cleared fields.
            editContext?.Validate();
        }

        /// <summary>
        /// Check postcode, add get city state country by post code
        /// </summary>
        public async Task GetCityStateCountryFromPostCode()
        {
            // Only a null postcode stops the lookup early; an empty string is still sent.
            if (EmployeeAddress.PostCode == null)
            {
                return;
            }

            IResult<DefaultPostalCodeModel> response = null;
            try
            {
                Loader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = "GetCityStateCountryFromPostCode";
                // Surrounding whitespace is trimmed from the model before the postcode is sent.
                EmployeeAddress = WhiteSpaceHelper.RtrimLtrim(EmployeeAddress);
                response = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, EmployeeAddress.PostCode, "B2B");

                // On success the form gets the looked-up city, country and state, and both
                // dropdowns are refreshed for that postcode.
                if (response.Data != null && response.Succeeded)
                {
                    EmployeeAddress.City = response.Data.City;
                    EmployeeAddress.Country = response.Data.Country;
                    EmployeeAddress.State = response.Data.State;

                    await LoadCityDropDownByPostCode(response.Data.PostalCode, response.Data.StateId);
                    await LoadStateDropDownByCountryId(response.Data.CountryId, response.Data.PostalCode);
                }
                else
                {
                    // On failure the postcode and all derived fields are cleared and both
                    // dropdowns emptied. The user is warned with the first message from the
                    // response.
                    EmployeeAddress.City = null;
                    EmployeeAddress.Country = null;
                    EmployeeAddress.State = null;
                    EmployeeAddress.PostCode = null;
                    CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                    StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(response.Messages.FirstOrDefault().ToString()));
                }
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCityStateCountryFromPostCode", JsonHelper.ToJson(new { AspNetUserId, EmployeeAddresses, response }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Save button perform add or update based on id.
        /// </summary>
        public async Task SaveAddress()
        {
            try
            {
                // City is filled only by a postcode lookup or by copying a saved row, so an empty
                // city means the postcode has not been verified. Example: Id 12 with a city goes
                // to UpdateAddress, and Id 0 goes to AddAddress.
                if (!string.IsNullOrEmpty(EmployeeAddress.City))
                {
                    IsButtonDisabled = true;
                    if (EmployeeAddress.Id > 0)
                    {
                        await UpdateAddress();
                    }
                    else
                    {
                        await AddAddress();
                    }
                }
                else
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveAddress", JsonHelper.ToJson(new { AspNetUserId, EmployeeAddresses }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Re-enables the save button on every path so the user can retry.
                IsButtonDisabled = false;
            }
        }

        /// <summary>
        /// Add new employee address
        /// </summary>
        public async Task AddAddress()
        {
            try
            {
                EmployeeAddress.PageName = PageName;
                EmployeeAddress.ActionName = "Create";
                // Ties the new address to the current user before posting it.
                EmployeeAddress.AspNetUserId = AspNetUserId;
                EmployeeAddress = WhiteSpaceHelper.RtrimLtrim(EmployeeAddress);

                // On success the list is reloaded and the form closed. A notification built from
                // the response is shown in both cases.
                var response = await ManagerAddressService.Post<int>(EmployeeAddress);
                if (response.Succeeded)
                {
                    await LoadEmployeeAddress(AspNetUserId);
                    ShowAddEditForm = false;
                }
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForCreate<int>(response, "Address"));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "AddAddress", JsonHelper.ToJson(new { AspNetUserId, EmployeeAddresses }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Update employee address
        /// </summary>
        public async Task UpdateAddress()
        {
            try
            {
                EmployeeAddress.PageName = PageName;
                EmployeeAddress.ActionName = "Update";
                EmployeeAddress.AspNetUserId = AspNetUserId;
                EmployeeAddress = WhiteSpaceHelper.RtrimLtrim(EmployeeAddress);
                // Sends the model with its own Id as the key of the row to update.
                var response = await ManagerAddressService.PutCompanyAddress<int>(EmployeeAddress, EmployeeAddress.Id);
                if (response.Succeeded)
                {
                    // A successful update reloads the list from the service, so the grid shows the
                    // saved values.
                    await LoadEmployeeAddress(AspNetUserId);
                    ShowAddEditForm = false;
                }
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForUpdate<int>(response, "Address"));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateAddress", JsonHelper.ToJson(new { AspNetUserId, EmployeeAddresses }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Load state drop down based on country and postcode.
        /// </summary>
        /// <param name="CountryId">Country id</param>
        /// <param name="postcode">Postcode</param>
        public async Task LoadStateDropDownByCountryId(int? CountryId, string postcode)
        {
            try
            {
                Loader = true;
                baseModel.ActionName = "LoadStateDropDownByCountryId";
                baseModel.PageName = PageName;
                // A null CountryId becomes an empty string through Nullable ToString, and that
                // empty string is sent.
                var response = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel, CountryId.ToString(), postcode);
                // A successful but empty result is treated like a failure and leaves the dropdown
                // with no options.
                if (response.Succeeded && response.Data.Count > 0)
                {
                    StateByCountryIdResponse = response.Data;
                }
                else
                {
                    StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                }
                // Revalidates so the state field re-checks its value against the current options.
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadStateDropDownByCountryId", JsonHelper.ToJson(new { AspNetUserId, CountryId, postcode, StateByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { Loader = false; }
        }

        /// <summary>
        /// Load city drop down based on postcode and state.
        /// </summary>
        /// <param name="postcode">Postcode</param>
        /// <param name="stateId">State id</param>
        public async Task LoadCityDropDownByPostCode(string postcode, int? stateId)
        {
            try
            {
                Loader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = "LoadCityDropDownByPostCode";
                // The state id is sent as text; a null stateId becomes an empty string.
                var response = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel, postcode, stateId.ToString());

                // As with states, only a non-empty successful result replaces the city options.
                if (response.Succeeded && response.Data.Count > 0)
                {
                    CityByCountryIdResponse = response.Data;
                }
                else
                {
                    CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                }
                // Revalidates so the city field reflects the newly loaded options.
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadCityDropDownByPostCode", JsonHelper.ToJson(new { AspNetUserId, stateId, postcode, CityByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally { Loader = false; }
        }
        #endregion
    }
}
