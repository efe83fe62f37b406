/*
 * Backs a Blazor form that adds or edits a manager's invoice address. Initialization fills the
 * state and country lists, reads the company and user ids from session storage, and then calls
 * Load, which fetches the existing record when AddressId is nonzero. SaveAddress trims and stamps
 * the model, then updates or posts it depending on AddressId, and raises Close only after a
 * successful save. GetCityStateCountryFromPostCode fills or clears city, state and country from a
 * postcode lookup. The shared baseModel carries page and action names into the Load and lookup
 * service calls.
 */
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Application.Models;
using Blazored.SessionStorage;
using CoreLibrary.Helper;
using Fleet.Resources.Common;
using Telerik.Blazor.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.FleetBookings
{
    public class ManagerAddressBase: ComponentBase
    {
        #region "Variables"
        /// <summary>
        /// Starts true so the form shows as loading until the finally block in Load clears it.
        /// </summary>
        protected bool Loader = true;
        private string pageName = "ManagerAddress";
        /// <summary>
        /// Filled from session storage at initialization and stamped onto each saved model; both
        /// ids also appear in every error log payload.
        /// </summary>
        private string AspNetUserId = string.Empty;
        private int CompanyId;
        #endregion
        #region "Inject"
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IManagerAddressService ManagerAddressService { get; set; }
        [Inject]
        private ILogger<ManagerAddressBase> Logger { get; set; }
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }
        [Inject]
        private IAddressService AddressService { get; set; }
        #endregion Inject
        #region Parameter
        /// <summary>
        /// Zero means a new address; any other value switches Load and SaveAddress into edit mode.
        /// </summary>
        [Parameter]
        public int AddressId { get; set; }
        #endregion
        #region Properties
        protected TelerikNotification NotificationComponent { get; set; } = new TelerikNotification();
        protected ManagerAddressModel managerAddressModel { get; set; } = new ManagerAddressModel();
        public List<MetaDataModel> Countries = new List<MetaDataModel>();
        public List<MetaDataModel> States = new List<MetaDataModel>();
        private DisplayHelper DisplayHelper { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        #endregion Properties
        #region Parameter
        /// <summary>
        /// Raised after a successful save or on cancel, letting the parent close this form.
        /// </summary>
        [Parameter]
        public EventCallback Close { get; set; }
        #endregion Parameter
        #region Page Load
        protected override async Task OnInitializedAsync()
        {
            // These run before the first await, so whatever they add to the lists is present when
            // the component first renders.
            StaticData.LoadStates(States);
            StaticData.LoadCountries(Countries);
            #region delaration
            // Built before Load runs, because the catch in Load needs it to show the error
            // message.
            DisplayHelper = new DisplayHelper(LocalizerComman);
            #endregion
            #region sessionstorage
            int compId = await SessionStorage.GetItemAsync<int>("CompanyId");
            CompanyId = compId;
            string? usrId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
            AspNetUserId = usrId;
            #endregion

            // Runs after the session values are read, so a failure inside Load logs the real
            // company and user ids.
            await Load();
        }
        #endregion Page Load

        #region "Methods"

        public async Task Load()
        {
            Loader = true;
            baseModel.PageName = pageName;
            baseModel.ActionName = "Load";
            try
            {
                // The caption defaults to the add text and is switched to the update text only
                // when an existing address is edited.
                AddUpdate = LocalizerComman["addAddress"];
                if (AddressId != 0)
                {
                    AddUpdate = LocalizerComman["updateAddress"];
                    var result = await ManagerAddressService.GetById<ManagerAddressModel>(baseModel, AddressId);
                    // Replaces the whole model with the fetched record, so the form binds to the
                    // stored values.
                    managerAddressModel = result.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "Load", JsonHelper.ToJson(new { CompanyId, AspNetUserId, managerAddressModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the loader on success and after a caught failure alike.
                Loader = false;
            }

        }
        protected async Task SaveAddress()
        {
            #region Declaration

            // Every address saved here is typed as an invoice address.
            managerAddressModel.AddressType = "Invoice";
            managerAddressModel.PageName = pageName;
            managerAddressModel.AspnetUserId = AspNetUserId;
            // Reassigned because RtrimLtrim returns the model that is then sent to the service.
            managerAddressModel = managerAddressModel.RtrimLtrim();
            #endregion Declaration

            try
            {
                if (AddressId != 0)
                {
                    managerAddressModel.ActionName = "Update";
                    // Updates by the model's own Id, which came from the record loaded for
                    // AddressId.
                    var result = await ManagerAddressService.PutManagerAddress<int>(managerAddressModel, managerAddressModel.Id);
                    if (result.Succeeded)
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForUpdate(result, LocalizerComman["address"]));

                    }
                    else if (result != null && !result.Succeeded)
                    {
                        // Only the first message is shown; with no messages nothing is shown, yet
                        // the method still returns without closing.
                        if (result.Messages.Count > 0)
                        {
                            NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));

                        }
                        return;
                    }
                }
                else
                {
                    managerAddressModel.ActionName = "Add";
                    var result = await ManagerAddressService.PostManagerAddress<int>(managerAddressModel);
                    if (result.Succeeded)
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForCreate(result, LocalizerComman["address"]));
                    }
                    else if (result != null && !result.Succeeded)
                    {
                        if (result.Messages.Count > 0)
                        {
                            NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));

                        }
                        return;
                    }
                }
                // Reached only when the save succeeded; failed results return early and exceptions
                // jump to the catch, so the form stays open.
                await Close.InvokeAsync();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveAddress", JsonHelper.ToJson(new { CompanyId, AspNetUserId, managerAddressModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Cancel path that closes the form without saving.
        /// </summary>
        protected async Task CloseAddress()
        {
            try
            {
                await Close.InvokeAsync();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CloseAddress", JsonHelper.ToJson(new { CompanyId, AspNetUserId, managerAddressModel }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        public async Task GetCityStateCountryFromPostCode()
        {
            #region Delaration
            // A null postcode returns at once, leaving city, state and country unchanged.
            if (managerAddressModel.PostCode == null)
                return;
            // Declared outside the try so the catch can include the lookup result in its log.
            var result = default(Infrastructure.Wrapper.IResult<DefaultPostalCodeModel>);
            #endregion Delaration
            try
            {
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetCityStateCountryFromPostCode";
                managerAddressModel = managerAddressModel.RtrimLtrim();
                result = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, managerAddressModel.PostCode, "B2B");
                if (result.Data != null && result.Succeeded)
                {
                    managerAddressModel.City = result.Data.City;
                    managerAddressModel.Country = result.Data.Country;
                    managerAddressModel.State = result.Data.State;
                }
                else
                {
                    // On a failed lookup the derived fields and the postcode itself are all
                    // cleared, and the first returned message is shown.
                    managerAddressModel.City = null;
                    managerAddressModel.Country = null;
                    managerAddressModel.State = null;
                    managerAddressModel.PostCode = null;
                    NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(result.Messages.FirstOrDefault().ToString()));

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCityStateCountryFromPostCode", JsonHelper.ToJson(new { CompanyId, AspNetUserId, managerAddressModel, result }));
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }




        #endregion Methods

        /// <summary>
        /// Form caption, set by Load to the localized add or update text.
        /// </summary>
        protected string AddUpdate = string.Empty;
        /// <summary>
        /// Shared by Load and the postcode lookup; each overwrites PageName and ActionName before
        /// its own service call.
        /// </summary>
        private BaseModel baseModel = new BaseModel();
    }
}
