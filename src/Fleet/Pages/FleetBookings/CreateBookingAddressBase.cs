/*
 * Backs a Blazor form where a user adds or edits an invoice address for a booking. On start it
 * reads a company id and a booking property object from browser storage. When AddressId is
 * nonzero, Load fetches the existing address through a manager, employee or other address service
 * chosen by BookingBy, then fills the city and state dropdowns from a postcode lookup. Changing
 * the postcode clears the derived fields, and GetCityStateCountryFromPostCode fills them again
 * through the address service. SaveAddress trims the model, posts or puts it through the same
 * BookingBy-chosen service, marks the booking's cart status and invokes Close. All calls share one
 * baseModel that is stamped with page and action names before each request, and they toggle Loader
 * around their awaits.
 */
using Application.Models;
using AntDesign;
using Blazored.LocalStorage;
using Blazored.SessionStorage;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Infrastructure.Wrapper;
using Fleet.Constants;
using Fleet.Helper;
using CoreLibrary.Helper;
using Telerik.Blazor.Components;
using Telerik.DataSource;
using Telerik.DataSource.Extensions;
using System.Linq;

namespace Fleet.Pages.FleetBookings
{
    /// <summary>
    /// Protected members are what a derived component can bind to; injected services and parameters
    /// are read only inside the async handlers below.
    /// </summary>
    public class CreateBookingAddressBase : ComponentBase
    {
        /// <summary>
        /// Starts true so the form shows as busy until the finally block of Load clears it after
        /// initialisation.
        /// </summary>
        protected bool Loader = true;
        private string pageName = "BookingAddress";
        /// <summary>
        /// The bound form model, which Load and the trimming helper replace; whenever the instance
        /// changes, editContext has to be rebuilt around the new instance (Load does this).
        /// </summary>
        protected BookingAddressModel bookingAddressModel { get; set; } = new BookingAddressModel();

        /// <summary>
        /// Validate is called on this context after each field or dropdown change so that
        /// validation messages follow the current values.
        /// </summary>
        protected EditContext? editContext;

        [Inject] public IBookingService? BookingService { get; set; }
        [Inject] private IManagerAddressService? ManagerAddressService { get; set; }
        [Inject] private ILocalStorageService? LocalStorage { get; set; }
        [Inject] private ISessionStorageService? SessionStorage { get; set; }
        [Inject] private ILogger<CreateBookingAddressBase>? Logger { get; set; }
        [Inject] private IAddressService? AddressService { get; set; }
        /// <summary>
        /// Stays "Add" unless Load finds a nonzero AddressId and switches it to "Update".
        /// </summary>
        protected string AddUpdate = "Add";
        [Parameter] public string? AspNetUserId { get; set; }
        /// <summary>
        /// Zero means a new address: Load skips fetching and SaveAddress posts; any other value
        /// makes Load fetch that record and SaveAddress update it.
        /// </summary>
        [Parameter] public int AddressId { get; set; }
        [Parameter] public string? BookingId { get; set; }
        /// <summary>
        /// "Manager" and "Employee" pick their own services; any other value, null included, falls
        /// through to AuthorizedAddressService in both Load and SaveAddress.
        /// </summary>
        [Parameter] public string? BookingBy { get; set; }
        [Parameter] public int? TotalAddress { get; set; }
        /// <summary>
        /// When non-empty, the postcode lookup goes through the concierge company query and the
        /// resolved city must equal this value, ignoring case.
        /// </summary>
        [Parameter] public string? SourceCity { get; set; }
        [Parameter] public EventCallback Close { get; set; }
        [Inject] private IEmployeeAddressService? EmployeeAddressService { get; set; }
        [Inject] private IAuthorizedAddressService? AuthorizedAddressService { get; set; }
        /// <summary>
        /// Dropdown sources for state and city; they are reset to empty lists whenever the postcode
        /// changes or a lookup fails, so stale options never outlive their postcode.
        /// </summary>
        protected List<GetStateByCountryIdResponseModel> StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
        protected List<CityByCountryIdResponseModel> CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();

        [Inject] public GlobalValueState? ValueStateManagement { get; set; }
        /// <summary>
        /// Read from session storage at start; its CompanyId, not the CompanyId field below, feeds
        /// the concierge postcode lookup.
        /// </summary>
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();
        /// <summary>
        /// Shared by every service call; PageName and ActionName are overwritten before each
        /// request to tag which step made it.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
        private DisplayHelper? DisplayHelper { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        private int CompanyId = 0;

        /// <summary>
        /// The edit context is created before the first await so the form has a context while
        /// storage reads are pending, and DisplayHelper is built before Load because Load's catch
        /// block uses it.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            editContext = new(bookingAddressModel);
            CompanyId = await LocalStorage.GetItemAsync<int>("CompanyId");
            dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
            DisplayHelper = new DisplayHelper(LocalizerComman);
            await Load();
        }



        /// <summary>
        /// Only does work for an existing address; for AddressId 0 it just stamps baseModel and
        /// clears Loader in the finally block.
        /// </summary>
        public async Task Load()
        {
            // Declared outside the try so the catch block can include the postcode lookup result
            // in its log entry.
            IResult<DefaultPostalCodeModel>? re = null;
            try

            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "Load";
                IResult<BookingAddressModel>? result = null;
                if (AddressId != 0)
                {
                    AddUpdate = "Update";
                    if (BookingBy == "Manager")
                    {
                        result = await ManagerAddressService.GetById<BookingAddressModel>(baseModel, AddressId);
                    }
                    else if (BookingBy == "Employee")
                    {
                        result = await EmployeeAddressService.ById<BookingAddressModel>(baseModel, AddressId);
                    }
                    else
                    {
                        result = await AuthorizedAddressService.GetById<BookingAddressModel>(baseModel, AddressId);

                    }
                    // The fetched record replaces the default model, so PageName and ActionName
                    // are stamped on it again and a fresh EditContext is built around the new
                    // instance.
                    bookingAddressModel = result.Data;
                    bookingAddressModel.ActionName = "Load";
                    bookingAddressModel.PageName = pageName;
                    editContext = new(bookingAddressModel);
                    // Looks the saved postcode up among active "B2B" codes to get the state and
                    // country ids the dropdowns need; the city list is loaded first, keyed by
                    // postcode and StateId, then the state list, keyed by CountryId and postcode.
                    re = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, bookingAddressModel.PostCode, "B2B");
                    if (re.Data != null && re.Succeeded)
                    {
                        await LoadCityDropDownByPostCode(re.Data.PostalCode, re.Data.StateId);
                        await LoadStateDropDownByCountryId(re.Data.CountryId, re.Data.PostalCode);

                    }
                }

            }
            catch (Exception ex)
            {
                // Logs the parameters, the current model and the postcode lookup result as JSON,
                // then shows a generic error notice instead of rethrowing.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", new { AspNetUserId = AspNetUserId, AddressId = AddressId, BookingId = BookingId, BookingBy = BookingBy, bookingAddressModel = bookingAddressModel, result = re }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Saving is blocked while City is empty. City is filled by Load or by a successful
        /// postcode lookup and cleared by valueChangeHandler, so an empty City means the current
        /// postcode has not been resolved yet.
        /// </summary>
        protected async Task SaveAddress()
        {
            try

            {
                if (string.IsNullOrEmpty(bookingAddressModel.City))
                {

                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(LocalizerComman["veryfyPostcode"]));
                }
                else
                {
                    Loader = true;

                    // Returns without any message when there is no postcode; the finally block
                    // would reset Loader anyway.
                    if (bookingAddressModel.PostCode == null)
                    {
                        Loader = false;
                        return;
                    }
                    // Every address saved from this form is typed "Invoice" and is tied to the
                    // current user and booking before it is sent.
                    bookingAddressModel.AddressType = "Invoice";
                    bookingAddressModel.PageName = pageName;
                    bookingAddressModel.AspnetUserId = AspNetUserId;
                    // Convert.ToInt32 turns a null BookingId into 0; a non-numeric value throws
                    // FormatException, which the catch below logs and reports.
                    bookingAddressModel.BookingId = Convert.ToInt32(BookingId);
                    bool saved = false;
                    // Leading and trailing whitespace is trimmed before sending, and the returned
                    // model is assigned back to bookingAddressModel.
                    bookingAddressModel = WhiteSpaceHelper.RtrimLtrim(bookingAddressModel);


                    // The same three-way dispatch as Load; each branch sets ActionName, records
                    // Succeeded and shows a create or update notice built from the service result.
                    if (BookingBy == "Manager")
                    {
                        if (AddressId == 0)
                        {
                            bookingAddressModel.ActionName = "Add";
                            var addressresult = await ManagerAddressService.PostBookingAddress<int>(bookingAddressModel);
                            saved = addressresult.Succeeded;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(addressresult, "Address"));

                        }
                        else
                        {
                            bookingAddressModel.ActionName = "Update";
                            var addressresult = await ManagerAddressService.PutBookingAddress<int>(bookingAddressModel, bookingAddressModel.Id);
                            saved = addressresult.Succeeded;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(addressresult, "Address"));

                        }

                    }
                    else if (BookingBy == "Employee")
                    {
                        if (AddressId == 0)
                        {
                            bookingAddressModel.ActionName = "Add";
                            var addressresult = await EmployeeAddressService.Post<int>(bookingAddressModel);
                            saved = addressresult.Succeeded;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(addressresult, "Address"));

                        }
                        else
                        {
                            bookingAddressModel.ActionName = "Update";
                            var addressresult = await EmployeeAddressService.Put<int>(bookingAddressModel, bookingAddressModel.Id);
                            saved = addressresult.Succeeded;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(addressresult, "Address"));
                        }

                    }
                    else
                    {

                        if (AddressId == 0)
                        {
                            bookingAddressModel.ActionName = "Add";

                            var addressresult = await AuthorizedAddressService.Post<int>(bookingAddressModel);
                            saved = addressresult.Succeeded;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(addressresult, "Address"));

                        }
                        else
                        {
                            bookingAddressModel.ActionName = "Update";
                            // The authorized service's update takes only the model, while the
                            // other two services also take its Id.
                            var addressresult = await AuthorizedAddressService.Put<int>(bookingAddressModel);
                            saved = addressresult.Succeeded;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(addressresult, "Address"));
                        }
                    }
                    // On failure the dialog stays open with the user's input; the notice shown in
                    // the branch above already reports the outcome.
                    if (!saved)
                    {
                        return;
                    }
                    // The booking's cart status is set to "AddedAddress" only when a booking id
                    // was supplied.
                    if (!string.IsNullOrEmpty(BookingId))
                    {
                        await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(pageName,Convert.ToInt32(BookingId), "AddedAddress");
                    }
                    // The parent is told to close only after a successful save, so it can react to
                    // the new or changed address.
                    await Close.InvokeAsync();

                }





            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveAddress", new { AspNetUserId = AspNetUserId, AddressId = AddressId, BookingId = BookingId, BookingBy = BookingBy, bookingAddressModel = bookingAddressModel }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// The cancel path: it only notifies the parent and saves nothing; an exception from the
        /// parent's handler is logged and shown instead of propagating.
        /// </summary>
        protected async Task CloseAddress()
        {
            try
            {
                await Close.InvokeAsync();

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CloseAddress", new { AspNetUserId = AspNetUserId, AddressId = AddressId, BookingId = BookingId, BookingBy = BookingBy, bookingAddressModel = bookingAddressModel }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Runs when the postcode input changes. It clears city, state, country and both dropdowns
        /// so an old city can't be saved against a new postcode, and SaveAddress stays blocked
        /// until GetCityStateCountryFromPostCode resolves the new code.
        /// </summary>
        protected void valueChangeHandler(string value)
        {

            bookingAddressModel.PostCode = value;
            bookingAddressModel.City = null;
            bookingAddressModel.State = null;
            bookingAddressModel.Country = null;
            CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
            StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
            editContext?.Validate();
        }

        /// <summary>
        /// Does nothing while PostCode is null. Otherwise it follows one of two lookup rules
        /// depending on whether SourceCity is set, and it clears the postcode itself when the
        /// lookup rejects it.
        /// </summary>
        public async Task GetCityStateCountryFromPostCode()
        {
            if (bookingAddressModel.PostCode != null)
            {
                IResult<DefaultPostalCodeModel>? resul = null;
                try
                {
                    Loader = true;
                    baseModel.PageName = pageName;
                    baseModel.ActionName = "GetCityStateCountryFromPostCode";
                    bookingAddressModel = WhiteSpaceHelper.RtrimLtrim(bookingAddressModel);
                    if (!string.IsNullOrEmpty(SourceCity))
                    {
                        // Concierge path: the postcode is checked against the company id taken
                        // from the session-stored booking properties.
                        resul = await AddressService.GetPostCodeByConciergeCompany<DefaultPostalCodeModel>(baseModel, bookingAddressModel.PostCode, Convert.ToInt32(dynamicBookingPropertyModel.CompanyId));
                        // Accepted only when concierge is available and the cities match ignoring
                        // case. For example, SourceCity "London" and a result City of "LONDON"
                        // both lower to "london", so the fields and dropdowns are filled.
                        if (resul.Data != null && resul.Data.IsConciergeAvailable != null && resul.Data.IsConciergeAvailable == true && resul.Data.City != null && SourceCity.ToLower() == resul.Data.City.ToLower())
                        {
                            bookingAddressModel.City = resul.Data.City;
                            bookingAddressModel.Country = resul.Data.Country;
                            bookingAddressModel.State = resul.Data.State;
                            await LoadCityDropDownByPostCode(resul.Data.PostalCode, resul.Data.StateId);
                            await LoadStateDropDownByCountryId(resul.Data.CountryId, resul.Data.PostalCode);
                        }
                        else if (resul.Data != null)
                        {
                            bookingAddressModel.City = null;
                            bookingAddressModel.Country = null;
                            bookingAddressModel.State = null;
                            bookingAddressModel.PostCode = null;
                            CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                            StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                            ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
                        }
                        else
                        {
                            bookingAddressModel.City = null;
                            bookingAddressModel.Country = null;
                            bookingAddressModel.State = null;
                            bookingAddressModel.PostCode = null;
                            CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                            StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                            if (resul != null && resul.Messages != null && resul.Messages.Any())
                            {
                                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(resul.Messages[0]));
                            }

                        }
                    }
                    else
                    {
                        // Without a source city, the postcode must be an active "B2B" code that
                        // has IswithConcierge set to true.
                        resul = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, bookingAddressModel.PostCode, "B2B");
                        if (resul.Data != null && resul.Succeeded)
                        {
                            if (resul.Data.IswithConcierge != null && resul.Data.IswithConcierge == true)
                            {
                                bookingAddressModel.City = resul.Data.City;
                                bookingAddressModel.Country = resul.Data.Country;
                                bookingAddressModel.State = resul.Data.State;
                                await LoadCityDropDownByPostCode(resul.Data.PostalCode, resul.Data.StateId);
                                await LoadStateDropDownByCountryId(resul.Data.CountryId, resul.Data.PostalCode);
                            }
                            else
                            {
                                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["serviceNotAvailable"]));
                            }
                        }
                        else
                        {
                            bookingAddressModel.City = null;
                            bookingAddressModel.Country = null;
                            bookingAddressModel.State = null;
                            bookingAddressModel.PostCode = null;
                            CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                            StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                            if (resul != null && resul.Messages != null && resul.Messages.Any())
                            {
                                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(resul.Messages[0]));
                            }
                        }

                    }

                    // Validation runs again so that messages match the filled or cleared fields.
                    editContext?.Validate();

                }
                catch (Exception ex)
                {
                    Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCityStateCountryFromPostCode", new { AspNetUserId = AspNetUserId, AddressId = AddressId, BookingId = BookingId, BookingBy = BookingBy, bookingAddressModel = bookingAddressModel, result = resul?.Data }.ToJson());
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
                }
                finally
                {
                    Loader = false;
                }
            }


        }
        /// <summary>
        /// Replaces the state list with the states for this country and postcode. A failed call or
        /// an empty result gives an empty list, and the &amp;&amp; means Data.Count is only read
        /// after Succeeded is true.
        /// </summary>
        public async Task LoadStateDropDownByCountryId(int? CountryId, string postcode)
        {
            try

            {
                Loader = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = "LoadStateDropDownByCountryId";
                // CountryId is passed as text, so this call takes the string form of the nullable
                // id.
                var resul = await AddressService.GetByCountryAndPostCode<GetStateByCountryIdResponseModel>(baseModel, CountryId.ToString(), postcode);
                if (resul.Succeeded && resul.Data.Count > 0)
                {
                    StateByCountryIdResponse = resul.Data;
                }
                else
                {
                    StateByCountryIdResponse = new List<GetStateByCountryIdResponseModel>();
                }
                editContext?.Validate();
            }
            catch (Exception ex)
            {
                // The log captures the inputs and whatever state list was in place when the call
                // threw.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadStateDropDownByCountryId", new { AspNetUserId = AspNetUserId, AddressId = AddressId, BookingId = BookingId, BookingBy = BookingBy, CountryId = CountryId, postcode = postcode, StateByCountryIdResponse = StateByCountryIdResponse }.ToJson());
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }

        }
        /// <summary>
        /// Replaces the city list with the cities for this postcode and state, falling back to an
        /// empty list in the same way as the state loader.
        /// </summary>
        public async Task LoadCityDropDownByPostCode(string postcode, int? stateId)
        {

            try

            {
                Loader = true;
                // baseModel is not re-stamped here, so the request carries the page and action
                // names last set by the caller.
                var resul = await AddressService.GetByPostCode<CityByCountryIdResponseModel>(baseModel, postcode, stateId.ToString());
                if (resul.Succeeded && resul.Data.Count > 0)
                {
                    CityByCountryIdResponse = resul.Data;
                }
                else
                {
                    CityByCountryIdResponse = new List<CityByCountryIdResponseModel>();
                }

                editContext?.Validate();
            }
            catch (Exception ex)
            {
                // Logs the inputs and the current city list, then shows the generic error notice;
                // Loader is cleared in the finally block either way.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadCityDropDownByPostCode", new { AspNetUserId = AspNetUserId, AddressId = AddressId, BookingId = BookingId, BookingBy = BookingBy, stateId = stateId, postcode = postcode, CityByCountryIdResponse = CityByCountryIdResponse }.ToJson());
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                Loader = false;
            }

        }
    }
}
