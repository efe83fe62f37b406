/*
 * Loads and holds the state of a concierge booking page. BindAddress picks which address service
 * to call from the loaded GetBookingByIdResponse: the employee, the manager or the authorized
 * user. It fills the pickup and delivery lists and preselects their default addresses. Other
 * members switch which step panel and which change links are shown, toggle the tier-hotel editor,
 * and ask the address service whether a postcode allows concierge service. Every service call
 * reuses baseModel, stamped first with the page and action name. LoaderSixth is raised for the
 * duration of BindAddress and CheckPostCode.
 */
#region using directive
#pragma warning disable 1591

using Blazored.SessionStorage;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using Application.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Blazor.Components;
using Fleet.Services.Interface;
using Azure;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.StateManagement;
using Blazored.LocalStorage;

#endregion using directive


namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        /// <summary>
        /// Copied into baseModel.PageName before each service call, so logs and requests name this
        /// page.
        /// </summary>
        private string pageName = "Create booking";

        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new();

        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new();
        protected BookingAuthorizedUserModel deleteAuthorizedUserModel = new();

        /// <summary>
        /// After BindAddress, PickupAddressModel, DeliveryAddressModel and addressesListModel all
        /// refer to the same list instance, so a change to one is seen through the others.
        /// </summary>
        protected List<ManagerAddressModel> PickupAddressModel = new();
        protected List<ManagerAddressModel> DeliveryAddressModel = new();

        protected List<ManagerAddressModel> addressesListModel = new();
        /// <summary>
        /// A copy of the same addresses, reordered so pickup defaults come first and then delivery
        /// defaults.
        /// </summary>
        protected List<ManagerAddressModel> addressesSortListModel = new();

        protected ManagerAddressModel selectedPickupModel = new();
        protected ManagerAddressModel selectedDropoffModel = new();
        public List<MetaDataModel> TyreProfiles = new();
        public List<MetaDataModel> WheelLocation = new();
        protected List<WheelHotelModel> wheelHotelModels = new();
        protected TierHotelModel tierHotelModel = new();
        public int PageNumber { get; set; } = 1;
        protected bool checkTierHotel = true;
        protected string contryCode = "49";
        protected CollectionDeliveryTimeSlotModel CollectionTimeSlots { get; set; } = new CollectionDeliveryTimeSlotModel();
        public List<GetDropOffDateTimeModel> getDropOffDateTimeModel { get; set; } = new List<GetDropOffDateTimeModel>();

        protected List<string> BookingStatus = new();

        protected string AspNetUserId = string.Empty;

        protected bool ExistingBooking = true;
        protected string BookingBy = string.Empty;
        protected bool DisplayAllUser = true;
        protected bool TotalUserAdded = true;
        protected bool DisplayAddress = true;
        protected string NewAddressAspNetUserId = string.Empty;

        protected List<DateTime> DisabledDates = new();
        private List<DateTime> eabledDates = new();

        protected bool DisableBookinglink = true;
        protected string SendBookinglinkDisplay = "none";

        public List<MetaDataModel> IDTypes = new();
        public List<MetaDataModel> DriverLicenseClasses = new();
        /// <summary>
        /// Computed once at construction. For a current year Y, the range runs from 1 January of
        /// Y-3 to 31 December of Y+25.
        /// </summary>
        private DateTime min = new DateTime(DateTime.Now.Year - 3, 1, 1);
        private DateTime max = new DateTime(DateTime.Now.Year + 25, 12, 31);
        public SearchWheelHotelQuery searchWheelHotelQuery = new();
        protected bool LoaderSecond = true;

        /// <summary>
        /// CSS display values for the step panels. "block" shows a panel and "none" hides it. In
        /// changeWheelDetails and changeERPOrder exactly one of these is set to "block".
        /// </summary>
        protected string displayTwo = "block";
        protected string displayThree = "none";
        protected string displayFour = "none";
        protected string displayFive = "none";
        protected string displaySix = "none";
        protected string displaySeven = "none";
        protected string displayEight = "none";
        protected string displayNine = "none";

        /// <summary>
        /// CSS display values for the change links of the steps, which are shown for steps already
        /// passed.
        /// </summary>
        protected string changeTwo = "none";
        protected string changeThree = "none";
        protected string changeFour = "none";
        protected string changeFive = "none";
        protected string changeSix = "none";
        protected string changeSeven = "none";
        protected string changeEight = "none";
        protected string changeNine = "none";
        protected List<GetCompanyServiceAndPriceModel> getCompanyServiceAndPriceModels = new();

        protected BookingModel GetBookingByIdResponse = new();
        protected BookingModel BookingDetailsToDisplay = new();
        protected CreateBookingModel createBookingModel = new();
        protected string DiscountEnabled = string.Empty;
        /// <summary>
        /// A single instance shared by all calls here. PageName and ActionName are overwritten
        /// right before each request.
        /// </summary>
        private BaseModel baseModel = new();

        #region Bind Address When BookingTab Changes
        /// <summary>
        /// Reloads the address choices whenever the booking tab changes. The service is chosen from
        /// the owner fields of GetBookingByIdResponse, so that response must already be loaded.
        /// With no employee id and no manager-owned car, the lookup falls back to the
        /// authorized-user addresses for BookingId.
        /// </summary>
        protected async Task BindAddress()
        {
            try
            {
                LoaderSixth = true;

                // Clears earlier selections so an address from a different owner is not kept when
                // the default lookup below finds none.
                createBookingModel.PickupAddressId = null;
                createBookingModel.DeliveryAddressId = null;

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(BindAddress);
                // Order matters: an employee id wins even if manager data is present. The manager
                // branch is taken only when IsManagerOwnedCar is exactly true.
                if (!string.IsNullOrEmpty(GetBookingByIdResponse.AspnetUserId))
                {
                    BookingBy = "Employee";
                    var requestResult = await EmployeeAddressService.ByCustomerId<ManagerAddressModel>(baseModel, GetBookingByIdResponse.AspnetUserId);
                    PickupAddressModel = requestResult.Data;
                    DeliveryAddressModel = requestResult.Data;
                    addressesListModel = requestResult.Data;
                    // Descending on a boolean puts true before false. For example, an address that
                    // is the pickup default sorts ahead of one that is only the delivery default.
                    // If Data is null, this sort throws, and control ends in the catch block.
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                }
                else if (!string.IsNullOrEmpty(GetBookingByIdResponse.ManagerAspnetUserId) && GetBookingByIdResponse.IsManagerOwnedCar != null && GetBookingByIdResponse.IsManagerOwnedCar == true)
                {
                    BookingBy = "Manager";
                    var requestResult = await ManagerAddressService.GetByManagerId<ManagerAddressModel>(baseModel, GetBookingByIdResponse.ManagerAspnetUserId);
                    PickupAddressModel = requestResult.Data;
                    DeliveryAddressModel = requestResult.Data;
                    addressesListModel = requestResult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                }
                else
                {
                    BookingBy = "AuthorizedUser";
                    var requestResult = await AuthorizedAddressService.GetByBookingId<ManagerAddressModel>(baseModel, BookingId);
                    PickupAddressModel = requestResult.Data;
                    DeliveryAddressModel = requestResult.Data;
                    addressesListModel = requestResult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault == true).ToList();
                }

                // FirstOrDefault passes null when no address is flagged as default. Only the first
                // flagged address is used if several are flagged.
                SelectPickUpAddress(PickupAddressModel?.Where(m => m.IsPickUpDefault == true)?.FirstOrDefault());
                SelectDeliveryAddress(DeliveryAddressModel?.Where(m => m.IsDeliveryDefault == true)?.FirstOrDefault());

                // With no addresses on file, the add-address flow starts at once so the user can
                // create one.
                if (addressesListModel.Count()==0)
                {
                    CallAddAddress();

                }
            }
            catch (Exception e)
            {
                 // Logs the booking context together with createBookingModel so a failed load can
                 // be traced. The user sees only a generic message.
                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindAddress), JsonHelper.ToJson(new { BookingId, Mileage, VehicleId, CompanyId, AspNetUserId, createBookingModel }));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                // Runs on success and on failure, so the spinner never stays on.
                LoaderSixth = false;
            }
        }
        #endregion

 

        #region Wheel Location
        private void CheckReplacementMobilityServiceSelected()
        {
            // A nullable result: it is null when the response or its price matrix details are
            // missing. It is true only if one line's SubComponentName is "ReplacementMobility".
            IsReplacementMobilityServiceSelected = GetBookingByIdResponse?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");

        }
        /// <summary>
        /// An empty EditTier marks the tier form as add mode. Setting checkTierHotel to false
        /// leaves the listing state.
        /// </summary>
        protected void AddTierAddress()
        {
            EditTier = string.Empty;
            checkTierHotel = false;
        }
        /// <summary>
        /// Same as AddTierAddress, but EditTier "Update" puts the form in edit mode.
        /// </summary>
        protected void UpdateTierHotel()
        {
            EditTier = "Update";
            checkTierHotel = false;
        }


        /// <summary>
        /// Only opens the confirmation dialog. The actual handling runs later in CancelTierHotel
        /// with the user's yes or no.
        /// </summary>
        protected void DeleteTierHotel()
        {
            try
            {
                IsDeleteConfirmDialogVisible = true;
                // Wires the dialog's bool answer to CancelTierHotel. It is set before
                // StateHasChanged so the dialog renders with this callback.
                UserResponse = EventCallback.Factory.Create<bool>(this, CancelTierHotel);
                StateHasChanged();
            }
            catch (Exception e)
            {
                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteTierHotel), JsonHelper.ToJson(new { BookingId }));
                 ValueStateManagement?.NotificationComponent?.Show( DisplayHelper.DisplayMessageForExeception());

            }
        }
        /// <summary>
        /// Returns to the listing state and reloads the tier locations so any add, update or delete
        /// is reflected.
        /// </summary>
        protected async Task CloseTeir()
        {
            checkTierHotel = true;
            await GetTierLocationAddress();
        }
        /// <summary>
        /// Writes the chosen hotel id to both the loaded booking and the model being submitted,
        /// keeping the two in step.
        /// </summary>
        protected void selecedHotelAddress(int dranerixHotelId)
        {
            GetBookingByIdResponse.WheelLocationId = dranerixHotelId;
            createBookingModel.WheelLocationId = dranerixHotelId;
        }
        /// <summary>
        /// Opens step seven. Steps two to six stay reachable through their change links, and later
        /// steps are hidden.
        /// </summary>
        protected void changeWheelDetails()
        {
            displayTwo = "none";
            displayThree = "none";
            displayFour = "none";
            displayFive = "none";
            displaySix = "none";
            displaySeven = "block";
            displayEight = "none";
            displayNine = "none";

            changeTwo = "block";
            changeThree = "block";
            changeFour = "block";
            changeFive = "block";
            changeSix = "block";
            changeSeven = "none";
            changeEight = "none";
            changeNine = "none";
        }
        #endregion

        #region Erp Order
        /// <summary>
        /// Opens step nine, the last panel. Change links for steps two to eight are shown.
        /// </summary>
        protected void changeERPOrder()
        {
            displayTwo = "none";
            displayThree = "none";
            displayFour = "none";
            displayFive = "none";
            displaySix = "none";
            displaySeven = "none";
            displayEight = "none";
            displayNine = "block";

            changeTwo = "block";
            changeThree = "block";
            changeFour = "block";
            changeFive = "block";
            changeSix = "block";
            changeSeven = "block";
            changeEight = "block";
            changeNine = "none";
        }
        #endregion



        /// <summary>
        /// Returns true only when the request succeeds with data whose IswithConcierge is true. A
        /// failed call, missing data, a null or false flag, or an exception all give false. Unlike
        /// BindAddress, an exception here is logged without notifying the user.
        /// </summary>
        private async Task<bool> CheckPostCode(string postCode)
        {
            try
            {
                LoaderSixth = true;

                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(CheckPostCode);
                // "B2B" is passed to the service together with the postcode.
                var requestResult = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, postCode, "B2B");
                if (requestResult != null && requestResult.Succeeded && requestResult.Data != null)
                {
                    if (requestResult.Data.IswithConcierge != null)
                    {
                        if (requestResult.Data.IswithConcierge == true)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception e)
            {

                 Logger?.LogError(e, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CheckPostCode), JsonHelper.ToJson(new {  postCode }));

                return false;
            }
            finally
            {
                LoaderSixth = false;
            }
        }
    }
}
