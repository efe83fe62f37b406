/*
 * Drives a hotel address form attached to a booking, and is the base class of the matching Razor
 * markup. When EditTier is non-empty, Load fetches the stored address for BookingId, strips the
 * two-character dialling prefix from the phone number, and fills the city and state dropdowns from
 * a postcode lookup. Changing the postcode clears City and State, and
 * GetCityStateCountryFromPostCode either refills them from the lookup or blanks the address and
 * shows the service's message. Save requires a City, prefixes the phone with contryCode, creates
 * or updates the record, and raises CloseTeir when the service reports success.
 */
#pragma warning disable CA1416

using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Telerik.Blazor.Components.Common;

namespace Fleet.Pages.FleetBookings
{
    public class TierHotelBase : ComponentBase
    {
        /// <summary>
        /// Starts true so the form shows as loading until the first Load reaches its finally block.
        /// </summary>
        protected bool Loader = true;
        private string pageName = "TierHotel";
        /// <summary>
        /// Load and the whitespace helper replace this instance rather than changing it in place,
        /// so anything holding the old reference sees stale data.
        /// </summary>
        protected TierHotelModel tierHotelModel = new TierHotelModel();
        /// <summary>
        /// Maps the displayed dialling prefix to the digits stored with the phone number, and holds
        /// a single entry.
        /// </summary>
        protected Dictionary<string, string> contryCodes;
        protected EditContext? editContext;
        /// <summary>
        /// Exactly two characters long, which matches the Substring(2) calls that strip it again.
        /// For example, a typed "1511234567" is saved as "491511234567" and shown again as
        /// "1511234567".
        /// </summary>
        protected string contryCode = "49";
        protected List<GetStateByCountryIdResponseModel> StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
        protected List<CityByCountryIdResponseModel> CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
        /// <summary>
        /// Shared by every service call on this page, and PageName and ActionName are overwritten
        /// just before each call.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        [Inject]
        private ILogger<TierHotelBase> Logger { get; set; }

        [Inject]
        private IAddressService AddressService { get; set; }

        [Inject]
        private IBookingWheelHotelAddressService BookingWheelHotelAddressService { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; } = default!;

        private DisplayHelper DisplayHelper { get; set; }

        [Parameter]
        public string BookingId { get; set; }

        [Parameter]
        public string EditTier { get; set; }

        [Parameter]
        public EventCallback CloseTeir { get; set; }

        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created before Load runs, so create mode and a failed load still leave the form
                // with an edit context.
                editContext = new EditContext(tierHotelModel);
                DisplayHelper = new DisplayHelper(LocalizerComman);
                contryCodes = new Dictionary<string, string>
           {
               { "+49", "49" },

           };
                await Load();
            }
            catch (Exception ex)
            {
                // Logs the booking id and edit flag so a failed load can be traced to its booking,
                // then shows the generic error notice.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", JsonHelper.ToJson(new { BookingId, EditTier }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task Load()
        {
            IResult<DefaultPostalCodeModel>? response = null;
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                // Only edit mode reads from the service, while create mode keeps the empty model
                // built with the field.
                if (!string.IsNullOrEmpty(EditTier))
                {
                    // Convert.ToInt32 turns a null BookingId into 0 and throws on non-numeric
                    // text, which the catch below logs.
                    var result = await BookingWheelHotelAddressService.GetByBookingId<TierHotelModel>(baseModel, Convert.ToInt32(BookingId));
                    // If the service returns no data, the existing model is kept, so the form
                    // still binds to a non-null object.
                    tierHotelModel = result.Data ?? tierHotelModel;
                    // Rebuilt because the model instance may have changed, and the edit context
                    // must track the object the form is editing.
                    editContext = new EditContext(tierHotelModel);
                    if (result.Data != null)
                    {
                        // Removes the two-digit prefix that Save added, for example "491511234567"
                        // becomes "1511234567". A phone shorter than two characters throws here
                        // and ends up in the catch.
                        tierHotelModel.PhoneNo = tierHotelModel.PhoneNo.Trim().Substring(2);
                        response = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, tierHotelModel.PostCode, "B2B");
                        if (response.Data != null && response.Succeeded)
                        {

                            // The city list is filtered by postcode and StateId, and the state
                            // list by CountryId and postcode, both taken from the single lookup
                            // response.
                            await LoadCityDropDownByPostCode(response.Data.PostalCode, response.Data.StateId);
                            await LoadStateDropDownByCountryId(response.Data.CountryId, response.Data.PostalCode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { BookingId, EditTier, tierHotelModel, Response = response }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }

        /// <summary>
        /// Clearing City means Save refuses to submit until a new postcode lookup fills it in
        /// again.
        /// </summary>
        protected void valueChangeHandler(string value)
        {
            tierHotelModel.PostCode = value;
            tierHotelModel.City = null;
            tierHotelModel.State = null;
            editContext?.Validate();
        }

        protected async Task GetCityStateCountryFromPostCode()
        {
            // With no postcode the lookup is skipped entirely, and Loader and the form stay
            // unchanged.
            if (tierHotelModel.PostCode != null)
            {
                IResult<DefaultPostalCodeModel>? response = null;
                try
                {
                    Loader = true;
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "GetCityStateCountryFromPostCode";
                    // Trims every field first, so stray spaces in the postcode do not make the
                    // lookup miss.
                    tierHotelModel = WhiteSpaceHelper.RtrimLtrim(tierHotelModel);
                    response = await AddressService.GetByPostCodeforAll<DefaultPostalCodeModel>(baseModel, tierHotelModel.PostCode, "B2B");
                    if (response.Data != null && response.Succeeded)
                    {
                        // The lookup result overwrites whatever the user had in City, Country and
                        // State.
                        tierHotelModel.City = response.Data.City;
                        tierHotelModel.Country = response.Data.Country;
                        tierHotelModel.State = response.Data.State;
                        await LoadCityDropDownByPostCode(response.Data.PostalCode, response.Data.StateId);
                        await LoadStateDropDownByCountryId(response.Data.CountryId, response.Data.PostalCode);
                    }
                    else
                    {
                        // An unknown postcode clears the postcode itself and both dropdown lists,
                        // so no stale city or state from an earlier lookup survives.
                        tierHotelModel.City = null;
                        tierHotelModel.Country = null;
                        tierHotelModel.State = null;
                        tierHotelModel.PostCode = null;
                        CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                        StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages.FirstOrDefault().ToString()));
                    }
                    // Runs in both branches so the required-field messages match the values just
                    // filled in or cleared.
                    editContext?.Validate();
                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCityStateCountryFromPostCode", JsonHelper.ToJson(new { BookingId, EditTier, tierHotelModel, Response = response }));
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                }
                finally
                {
                    Loader = false;
                }
            }

        }

        protected async Task Save()
        {
            try
            {
                // An empty City means the postcode was never confirmed by a lookup, so the user
                // gets a warning and nothing is sent.
                if (string.IsNullOrEmpty(tierHotelModel.City))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));
                }
                else
                {
                    Loader = true;
                    tierHotelModel.PageName = pageName;
                    // Prefixes the trimmed local number with the country digits, for example "151
                    // 2345" becomes "49151 2345".
                    tierHotelModel.PhoneNo = contryCode + tierHotelModel.PhoneNo.Trim();
                    tierHotelModel.BookingId = Convert.ToInt32(BookingId);
                    // The trim comes after the prefix is added, so only the outer edges of each
                    // field are trimmed.
                    tierHotelModel = WhiteSpaceHelper.RtrimLtrim(tierHotelModel);
                    IResult<int> result;
                    // A non-empty EditTier selects an update (Put) and an empty one selects a
                    // create (Post). The ActionName on the model itself records which one was
                    // used.
                    if (!string.IsNullOrEmpty(EditTier))
                    {
                        tierHotelModel.ActionName = "Update";
                        result = await BookingWheelHotelAddressService.Put<int>(tierHotelModel);
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, "Wheel hotel"));

                    }
                    else
                    {
                        tierHotelModel.ActionName = "Create";
                        result = await BookingWheelHotelAddressService.Post<int>(tierHotelModel);
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(result, "Wheel hotel"));
                    }
                    // The panel closes only on success, and on failure it stays open with the
                    // user's entries.
                    if (result.Succeeded)
                    {
                        await CloseTeir.InvokeAsync();
                    }
                    // Strips the prefix again so that, if the form stays open, the phone field
                    // shows the local number and a second Save does not add the prefix twice.
                    tierHotelModel.PhoneNo = tierHotelModel.PhoneNo.Trim().Substring(2);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Save", JsonHelper.ToJson(new { BookingId, EditTier, tierHotelModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Closes the panel through the same callback as a successful Save, without sending
        /// anything.
        /// </summary>
        protected async Task CloseTierHotel()
        {
            try
            {
                await CloseTeir.InvokeAsync();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CloseTierHotel", JsonHelper.ToJson(new { BookingId, EditTier, tierHotelModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Fills the state dropdown. A null CountryId is sent as an empty string, because ToString
        /// on an empty nullable int returns "".
        /// </summary>
        public async Task LoadStateDropDownByCountryId(int? CountryId, string postcode)
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadStateDropDownByCountryId";
                var response = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel, CountryId.ToString(), postcode);
                // A failed call or an empty result leaves an empty list rather than null, so the
                // dropdown always has something to bind to.
                if (response.Succeeded && response.Data.Count > 0)
                {
                    StateByCountryIdResponse = response.Data;
                }
                else
                {
                    StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                }
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                // The current state list is logged along with the inputs to show what the dropdown
                // held when the call failed.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadStateDropDownByCountryId", JsonHelper.ToJson(new { CountryId, BookingId, EditTier, postcode, StateByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }

        /// <summary>
        /// Fills the city dropdown for a postcode, narrowed by stateId. A null stateId is sent as
        /// an empty string.
        /// </summary>
        public async Task LoadCityDropDownByPostCode(string postcode, int? stateId)
        {
            try
            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadCityDropDownByPostCode";
                var response = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel, postcode, stateId.ToString());
                // As with the state list, anything but a successful, non-empty result resets to an
                // empty list.
                if (response.Succeeded && response.Data.Count > 0)
                {
                    CityByCountryIdResponse = response.Data;
                }
                else
                {
                    CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                }
                // Validates again so any rule that depends on the city list is rechecked once the
                // list changes.
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadCityDropDownByPostCode", JsonHelper.ToJson(new { stateId, BookingId, EditTier, postcode, CityDropDown = CityByCountryIdResponse }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
    }
}
