using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Fleet.Helper;
using Fleet.Constants;
using Fleet.StateManagement;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;
using Blazored.SessionStorage;
using Application.Models;
using Fleet.Resources.Common;
using Infrastructure.Managers;
using Microsoft.Extensions.Localization;
using System.Globalization;
using Fleet.Resources.Bookings;
using Fleet.Services.Interface;
using Fleet.Constants.CommonProperty;
using Infrastructure.Wrapper;

namespace Fleet.Pages.Account
{
    /// <summary>
    /// The add vehicle base class
    /// </summary>
    public class AddVehicleBase : ComponentBase
    {
        /// <summary>
        /// Gets or sets the schwacke API services.
        /// </summary>
        /// <value>
        /// The schwacke API services.
        /// </value>
        [Inject] public ISchwackeApiServices SchwackeApiServices { get; set; }

        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        [Inject]
        public ILogger<AddVehicleBase> Logger { get; set; }
        /// <summary>
        /// Gets or sets the API services.
        /// </summary>
        /// <value>
        /// The API services.
        /// </value>
        [Inject]
        public IServices ApiServices { get; set; }

        /// <summary>
        /// Gets or sets the product owner service.
        /// </summary>
        /// <value>
        /// The product owner service.
        /// </value>
        [Inject]
        public IProductOwnerService ProductOwnerService { get; set; }

        /// <summary>
        /// These booking resources supply the KBA and registration date warnings shown by Search.
        /// </summary>
        [Inject] public IStringLocalizer<ResourceMainBookings> localizer { get; set; }
        protected Application.Models.VehicleIdentificationQueryModel VehicleIdentificationQuery { get; set; } = new Application.Models.VehicleIdentificationQueryModel();
        protected Application.Models.CarIdentificationDetail SelectedCarIdentification { get; set; } = new Application.Models.CarIdentificationDetail();
        /// <summary>
        /// This is replaced only by a successful natcode lookup. Otherwise it keeps its last value,
        /// which is then stored for the next page.
        /// </summary>
        protected Application.Models.VehicleModelDetailByNatcodeResponse VehicleResponse = new Application.Models.VehicleModelDetailByNatcodeResponse();

        /// <summary>
        /// This localizer is handed to DisplayHelper and also supplies the service plan not found
        /// text.
        /// </summary>
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }

        /// <summary>
        /// A non-empty NewId is one of the three conditions for repeating the stored search on
        /// load.
        /// </summary>
        [Parameter]
        public string NewId { get; set; }

        [Inject]
        private ISessionStorageService SessionStorage { get; set; }


        /// <summary>
        /// The vehicle model variant service
        /// </summary>
        [Inject] private IVehicleModelVariantService VehicleModelVariantService { get; set; }
        /// <summary>
        /// Gets or sets the notification component.
        /// </summary>
        /// <value>
        /// The notification component.
        /// </value>
        public TelerikNotification NotificationComponent { get; set; }

        /// <summary>
        /// The product owner response
        /// </summary>
        public List<GetAllProductOwnerResponseModel> GetAllProductOwnerResponse { get; set; } = new List<GetAllProductOwnerResponseModel>();

        /// <summary>
        /// This holds the first product owner returned by GetAllProductOwner, or a new empty model
        /// when none is returned.
        /// </summary>
        public GetAllProductOwnerResponseModel UpdateProductOwnerCommand { get; set; } = new GetAllProductOwnerResponseModel();

        /// <summary>
        /// This is used only by Navigate.
        /// </summary>
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Gets or sets the display helper.
        /// </summary>
        /// <value>
        /// The display helper.
        /// </value>
        private DisplayHelper DisplayHelper { get; set; }

        /// <summary>
        /// Initializes the asynchronous.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            // DisplayHelper must exist before Search can run from this method, because Search and
            // its catch blocks call DisplayHelper without a null check.
            this.DisplayHelper = new DisplayHelper(LocalizerComman);
            await GetAllProductOwner();

            // ViewCarDetails stores these session values before it leaves the page. Reading them
            // back here repeats the last search when the page is opened again with a NewId.
            string getKBAData = await SessionStorage.GetItemAsync<string>("KbaField21");
            KBA1 = getKBAData;

            getKBAData = await SessionStorage.GetItemAsync<string>("KbaField22");
            KBA2 = getKBAData;
            // The search is repeated only when both KBA values and NewId are non-empty.
            if (!string.IsNullOrEmpty(KBA1) && !string.IsNullOrEmpty(KBA2)
                && !string.IsNullOrEmpty(NewId))
            {
                DateTime regDate = await SessionStorage.GetItemAsync<DateTime>("VRegistrationDate");
                RegDate = regDate;
                VehicleIdentificationQuery.KbaField21 = KBA1;
                VehicleIdentificationQuery.KbaField22 = KBA2;
                VehicleIdentificationQuery.RegDate = RegDate;
                await Search();

                // These keys are set to empty strings after use. On a later visit the
                // IsNullOrEmpty check fails, so the search does not repeat.
                await SessionStorage.SetItemAsync("KbaField21", string.Empty);
                await SessionStorage.SetItemAsync("KbaField22", string.Empty);
                await SessionStorage.SetItemAsync("VRegistrationDate", string.Empty);
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        protected async Task Clear()
        {
            VehicleIdentificationQuery.KbaField21 = string.Empty;
            VehicleIdentificationQuery.KbaField22 = string.Empty;
            // RegistrationDate keeps its value here, because Search only overwrites it when
            // RegDate has a value.
            VehicleIdentificationQuery.RegDate = null;
        }

        /// <summary>
        /// The car identification result
        /// </summary>
        protected Application.Models.GetCarIdentificationModel GetCarIdentification { get; set; } = new Application.Models.GetCarIdentificationModel();
        protected bool PageProcessing = true;

        /// <summary>
        /// Searches this instance.
        /// </summary>
        protected async Task Search()
        {
            try
            {
                //reseting on Click
                Loader = true;
                // The results are hidden and cleared before the call, so a failed search never
                // shows the previous vehicles.
                ViewCarIdentification = false;
                if (VehicleIdentificationQuery.RegDate != null)
                {
                    // RegistrationDate is not nullable, so the nullable RegDate is copied only
                    // when it is set.
                    VehicleIdentificationQuery.RegistrationDate = VehicleIdentificationQuery.RegDate.GetValueOrDefault();
                }
                GetCarIdentification = new GetCarIdentificationModel();
                string apiRoute = ApiConstants.DynamicPriceCalculator.GetCarIdentification;
                // HSN and TSN are trimmed copies of the KBA fields. A null field stays null
                // because of the null-conditional call.
                VehicleIdentificationQuery.HSN = VehicleIdentificationQuery.KbaField21?.Trim();
                VehicleIdentificationQuery.TSN = VehicleIdentificationQuery.KbaField22?.Trim();
                VehicleIdentificationQuery.PageName = PageName;
                VehicleIdentificationQuery.ActionName = "Load";
                var result = await SchwackeApiServices.Post<Application.Models.GetCarIdentificationModel>(apiRoute, VehicleIdentificationQuery);
                
                if (result.Succeeded)
                {
                    GetCarIdentification = result.Data;
                    ViewCarIdentification = true;
                    // An empty list shows the no-record block and hides the vehicle list. Any
                    // other count shows the list.
                    if (result.Data.CarIdentificationDetails.Count == 0)
                    {
                        NoRecordFound = "block";
                        displayVehicles = "none";
                    }
                    else
                    {
                        displayVehicles = "block";
                    }
                }
                else
                {
                    // Only the first service message is shown. When there are none, the localized
                    // KBA check hint is shown instead.
                    if (result is not null && result.Messages.Count > 0)
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(result.Messages.FirstOrDefault().ToString()));
                    }
                    else
                    {
                        NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(localizer["pleaseverifyKBA"]));
                    }
                }
                this.StateHasChanged();
            }
            catch (FormatException)
            {
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(localizer["Registrationdateformat"]));
            }
            catch (Exception ex)
            {
                NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // The loader is cleared in finally, so it goes away on success, on failure and on
                // any exception.
                Loader = false;
            }
        }
        /// <summary>
        /// Shows the vehicle list.
        /// </summary>
        protected async Task ShowVehicleList()
        {
            displayMsgForNullNatcode = "none";
            displayVehicles = "block";
        }

        /// <summary>
        /// Views the car details.
        /// </summary>
        /// <param name="model">The car identification detail.</param>
        protected async Task ViewCarDetails(CarIdentificationDetail model)
        {
            displayIdentifyVehicle = "none";
            displayServicePlan = "block";
            // The lookup uses the RegistrationDate that Search last copied from RegDate.
            ByNatcodeRequestModel.Natcode = model.NatCode;
            ByNatcodeRequestModel.RegistrationDate = VehicleIdentificationQuery.RegistrationDate;

            // With an empty NatCode no lookup is made. The page navigates with whatever
            // VehicleResponse already holds.
            if (!string.IsNullOrEmpty(model.NatCode))
            {
                var getVehicleDetails = await VehicleModelVariantService.GetVehicleModelDetailByNatcode<Application.Models.VehicleModelDetailByNatcodeResponse>(ByNatcodeRequestModel);
                if (getVehicleDetails.Succeeded && getVehicleDetails.Data != null && getVehicleDetails.Data.Natcode != null)
                {
                    // The trimmed HSN and TSN are saved, not the raw fields. OnInitializedAsync
                    // reads them back to repeat this search.
                    await SessionStorage.SetItemAsync("KbaField21", VehicleIdentificationQuery.HSN);
                    await SessionStorage.SetItemAsync("KbaField22", VehicleIdentificationQuery.TSN);
                    await SessionStorage.SetItemAsync("VRegistrationDate", VehicleIdentificationQuery.RegDate);
                    VehicleResponse = getVehicleDetails.Data;
                    displayMsgForNullNatcode = "none";
                }
                else if (getVehicleDetails.Data != null && getVehicleDetails.Data.Natcode == null)
                {
                    displayIdentifyVehicle = "block";
                    displayMsgForNullNatcode = "block";
                    displayVehicles = "none";
                    return;
                }
                else if (getVehicleDetails.Data == null && !getVehicleDetails.Succeeded)
                {
                    displayIdentifyVehicle = "block";
                    displayServicePlan = "none";
                    NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["servicePlanNotFound"]));
                    return;
                }
            }
            // The next page gets the vehicle detail and the selected car through session storage,
            // so both must be written before Navigate.
            await SessionStorage.SetItemAsync("VehicleModelDetailByNatcode", VehicleResponse);
            await SessionStorage.SetItemAsync("SelectedCarIdentification", model);
            Navigate("/AddUpdateVehicleInformation");
        }
        //Get Product owner Informations
        public async Task GetAllProductOwner()
        {
            try
            {
                Loader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = "GetAllProductOwner";
                // Only the first page of up to ConstantVariables.PageSize owners is requested.
                var officeNoResponse = await ProductOwnerService.Get<GetAllProductOwnerResponseModel>(baseModel, 1, ConstantVariables.PageSize);
                GetAllProductOwnerResponse = officeNoResponse.Data;
                // TotalCount above zero is the guard for using the first owner, whose HotLineEmail
                // is kept for the page.
                if (officeNoResponse.TotalCount > 0)
                {
                    UpdateProductOwnerCommand = GetAllProductOwnerResponse.ToList().FirstOrDefault();
                    HotLineEmail= UpdateProductOwnerCommand.HotLineEmail;
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                Loader = false;
            }
        }
        protected void Navigate(string url)
        {
            // With forceLoad and replace both false, this is a client-side navigation that adds a
            // history entry.
            NavigationManager.NavigateTo(url, false, false);
        }



        /// <summary>
        /// The provider
        /// </summary>
        private CultureInfo provider = CultureInfo.InvariantCulture;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="AddVehicleBase"/> is loader.
        /// </summary>
        /// <value>
        ///   <c>true</c> if loader; otherwise, <c>false</c>.
        /// </value>
        protected bool Loader
        {
            // Search and GetAllProductOwner set this to true for the duration of their calls.
            get; set;
        }
        /// <summary>
        /// Gets or sets a value indicating whether [view car identification].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [view car identification]; otherwise, <c>false</c>.
        /// </value>
        protected bool ViewCarIdentification = false;
        /// <summary>
        /// Gets or sets a value indicating whether [view car identification details].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [view car identification details]; otherwise, <c>false</c>.
        /// </value>
        protected bool ViewCarIdentificationDetails = false;

        /// <summary>
        /// The kb a2
        /// </summary>
        private string KBA2 = string.Empty;
        /// <summary>
        /// The kb a1
        /// </summary>
        private string KBA1;
        /// <summary>
        /// The registration date
        /// </summary>
        private DateTime RegDate { get; set; }
        /// <summary>
        /// Gets or sets the display identify vehicle.
        /// </summary>
        /// <value>
        /// The display identify vehicle.
        /// </value>
        protected string displayIdentifyVehicle { get; set; } = "block";

        /// <summary>
        /// Gets or sets the display vehicles.
        /// </summary>
        /// <value>
        /// The display vehicles.
        /// </value>
        protected string displayVehicles { get; set; } = "block";

        /// <summary>
        /// Gets or sets the no record found.
        /// </summary>
        /// <value>
        /// The no record found.
        /// </value>
        protected string NoRecordFound { get; set; } = "none";
        /// <summary>
        /// Gets or sets the display MSG for null natcode.
        /// </summary>
        /// <value>
        /// The display MSG for null natcode.
        /// </value>
        protected string displayMsgForNullNatcode { get; set; } = "none";
        /// <summary>
        /// The page name
        /// </summary>
        protected string PageName { get; set; } = "AddVehicle";

        /// <summary>
        /// Gets or sets the hot line email.
        /// </summary>
        /// <value>
        /// The hot line email.
        /// </value>
        protected string HotLineEmail { get; set; }
        /// <summary>
        /// Gets or sets the display service plan.
        /// </summary>
        /// <value>
        /// The display service plan.
        /// </value>
        protected string displayServicePlan { get; set; } = "none";

        /// <summary>
        /// The base model
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        /// <summary>
        /// Gets or sets the by natcode request model.
        /// </summary>
        /// <value>
        /// The by natcode request model.
        /// </value>
        protected Application.Models.VehicleModelDetailByNatcodeRequestModel ByNatcodeRequestModel = new Application.Models.VehicleModelDetailByNatcodeRequestModel();

        /// <summary>
        /// VehicleResponse changes only on a successful call with data. An empty Natcode, a failure
        /// or an exception leaves the previous value in place.
        /// </summary>
        protected async Task GetVehicleDetailsByNatCode(Application.Models.VehicleModelDetailByNatcodeRequestModel natCodeModel)
        {
            try
            {
                if (!string.IsNullOrEmpty(natCodeModel.Natcode))
                {
                    var getVehicleDetails = await VehicleModelVariantService.GetVehicleModelDetailByNatcode<Application.Models.VehicleModelDetailByNatcodeResponse>(natCodeModel);
                    if (getVehicleDetails.Succeeded && getVehicleDetails.Data != null)
                    {
                        VehicleResponse = getVehicleDetails.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                // The request model is logged as JSON together with the method name before the
                // generic message is shown.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(GetVehicleDetailsByNatCode),
                    new { natCodeModel }.ToJson());

                NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }
    }
}
