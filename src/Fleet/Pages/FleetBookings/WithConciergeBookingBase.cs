/*
 * Loads lookup lists and booking data for a booking page component and reacts when the wheel
 * location type changes. On initialization it reads company and user ids from session storage,
 * seeds a few fields, loads ID types, and then runs Load, which calls three setup steps in a fixed
 * order. Metadata lookups build a MetaDataBaseModel tagged with page, action and metadata names.
 * Choosing the "ronyahotel" type triggers a paged wheel hotel search and a fetch of the booking's
 * hotel address. Each method catches its own exceptions, logs them and shows a generic
 * notification, and five of them reset the shared LoaderSeventh flag in finally.
 */
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Fleet.Helper;
using Application.Models;
using AntDesign;
using Infrastructure.Wrapper;
using Fleet.Constants;
using Fleet.Constants.CommonProperty;
using CoreLibrary.Helper;
using System.Linq;
using System;

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        /// <summary>
        /// Retrieves the tier location address for the current booking.
        /// </summary>
        /// <returns>The task representing the asynchronous operation.</returns>
        protected async Task GetTierLocationAddress()
        {
            try
            {
                BookingId = BookingId;
                // baseModel is a shared field, so its page and action names are overwritten on
                // each call before it reaches the service.
                baseModel.PageName = pageName;
                baseModel.ActionName = "GetTierLocationAddress";
                var response = await BookingWheelHotelAddressService.GetByBookingId<TierHotelModel>(baseModel, BookingId);
                // tierHotelModel is replaced only when the call succeeds with data; otherwise the
                // earlier value stays.
                if (response.Succeeded && response.Data != null)
                {
                    tierHotelModel = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetTierLocationAddress), JsonHelper.ToJson(new { BookingId }));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // This method never sets the flag itself but still clears it, so it ends any
                // loading state left by the caller.
                LoaderSeventh = false;
            }
        }

        /// <summary>
        /// Retrieves the tyre profiles from the MetaDataService.
        /// </summary>
        /// <returns>The task representing the asynchronous operation.</returns>
        protected async Task GetTyreProfiles()
        {
            try
            {
                // The flag is raised before the request, and the finally block lowers it whether
                // the call succeeds or throws.
                LoaderSeventh = true;
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetTyreProfiles";
                metaDataBaseModel.MetaDataName = "TyreProfile";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                // There is no Succeeded check here, so TyreProfiles takes whatever Data the
                // response holds.
                TyreProfiles = response.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetTyreProfiles));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderSeventh = false;
            }
        }

        /// <summary>
        /// Retrieves the WheelLocation metadata.
        /// </summary>
        protected async Task GetWheelLocation()
        {
            try
            {
                LoaderSeventh = true;
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "GetWheelLocation";
                metaDataBaseModel.MetaDataName = "WheelLocation";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);

                // WheelLocation changes only on success, so a failed call keeps the previous list.
                if (response.Succeeded) WheelLocation = response.Data;

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelLocation));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderSeventh = false;
            }
        }

        /// <summary>
        /// Retrieves the wheel location address for a given wheel hotel search query.
        /// </summary>
        public async Task GetWheelLocationAddress()
        {
            try
            {
                // The shared query is changed in place: the page number comes from the component
                // and the page size from a constant.
                searchWheelHotelQuery.PageNumber = PageNumber;
                searchWheelHotelQuery.PageName = pageName;
                searchWheelHotelQuery.PageSize = ConstantVariables.PageSize;
                // The helper's result replaces the query before it is sent, so a later catch logs
                // the trimmed query.
                searchWheelHotelQuery = WhiteSpaceHelper.RtrimLtrim(searchWheelHotelQuery);
                var response = await WheelHotelService.GetAll<WheelHotelModel>(searchWheelHotelQuery);
                if (response.Succeeded)
                {
                    wheelHotelModels = response.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetWheelLocationAddress), JsonHelper.ToJson(new { searchWheelHotelQuery }));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderSeventh = false;
            }
        }

        /// <summary>
        /// Retrieves the ID card types asynchronously.
        /// </summary>
        protected async Task IDCardTypes()
        {
            try
            {
                var metaDataBaseModel = new MetaDataBaseModel();
                metaDataBaseModel.PageName = pageName;
                metaDataBaseModel.ActionName = "IDCardTypes";
                metaDataBaseModel.MetaDataName = "IDType";
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                // This method has no finally block, so it leaves LoaderSeventh untouched.
                IDTypes = response.Data;
            }
            catch (Exception ex)
            {
                // The log records the current IDTypes value, not the request model.
                this.Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(IDCardTypes), Helper.JsonHelper.ToJson(new { IDTypes }));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Method called when the component is being initialized asynchronously.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                // DisplayHelper is created first because every catch block, including the one
                // below, uses it to build the notification text.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // The map holds a single entry, from "+49" to "49".
                contryCodes = new Dictionary<string, string> { { "+49", "49" } };

                // Both ids come from session storage before any service call, so the later loads
                // can use them.
                CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");

                // An empty list is created here so later code adds to it instead of finding null.
                createBookingModel.ServicePriceMatrixDetails = new List<ServicePriceMatrixDetails>();
                // The list is rebuilt on every initialization with three fixed lowercase strings.
                BookingStatus = new List<string>();
                BookingStatus.Add("bookingcancel");
                BookingStatus.Add("booking completed");
                BookingStatus.Add("booking rejected");
                StaticData.GetDriverLicenseClasses(DriverLicenseClasses);
                // ID types are loaded before Load and are awaited one after the other.
                await IDCardTypes();
                await this.Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { CompanyId, AspNetUserId }));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Loads the component data asynchronously.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                 // Order is fixed: general settings, then the existing booking details, then
                 // services. If one step throws, the remaining steps are skipped and the catch
                 // below handles it.
                 await SetGernalSetting();
                 await GetExistBookingDetails();
                 await BindServices();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Called when the WheelLocationType changes.
        /// </summary>
        public async void OnWheeLocationChange(string WheelLocationType)
        {
            // The handler is async void, so callers cannot await it or see its exceptions, and
            // every failure has to be caught here.
            try
            {
                // The new type is stored on the booking response before the check, so null, empty
                // or any other value is recorded.
                this.GetBookingByIdResponse.WheelLocationType = WheelLocationType;
                // The comparison ignores case through ToLower. For example, "RonyaHotel" matches,
                // while null or empty skips the fetches.
                if (!string.IsNullOrEmpty(WheelLocationType) && this.GetBookingByIdResponse.WheelLocationType.ToLower() == "ronyahotel")
                {
                    // The hotel search runs first and the booking's own hotel address second. Each
                    // call clears LoaderSeventh when it ends.
                    await GetWheelLocationAddress();
                    await GetTierLocationAddress();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,nameof(OnWheeLocationChange), Helper.JsonHelper.ToJson(new { WheelLocationType }));
                this.ValueStateManagement?.NotificationComponent?.Show(this.DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // This clears the flag even when no fetch ran or when the handler threw.
                LoaderSeventh = false;
            }
        }
    }
}
