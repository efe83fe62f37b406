/*
 * Loads and edits parts of a concierge booking inside a Blazor component: the booking's authorized
 * users, the pickup time slots for a chosen date, and the company services with their prices. It
 * also deletes an authorized user or a tier hotel record. Each method raises its own loader flag,
 * calls a service with a model that carries the page and action names, stores the result in
 * component fields, and clears the flag in finally. Exceptions are logged with a JSON snapshot of
 * the relevant inputs and shown as a generic notification instead of being rethrown. Both cancel
 * methods share IsDeleteConfirmDialogVisible and hide that dialog on every path.
 */
using Application.Models;
using Blazored.LocalStorage;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.DataSource;
using Telerik.SvgIcons;

namespace Fleet.Pages.FleetBookings
{
    public partial class WithConciergeBookingBase : ComponentBase
    {
        /// <summary>
        /// Fetches the authorized users for BookingId and replaces the list with a copy sorted
        /// newest first, by PickUp and then by Delivery. A missing PickUp or Delivery counts as its
        /// type's default value in the sort. It then re-evaluates the replacement mobility
        /// selection against the new list.
        /// </summary>
        public async Task BindAuthorizedUsers()
        {
            try
            {
                this.LoaderFifth = true;
                baseModel.PageName = pageName;
                baseModel.ActionName = nameof(BindAuthorizedUsers);
                var result = await BookingAuthorizedUserService.GetByBookingId<BookingAuthorizedUserModel>(baseModel, BookingId);
                this.bookingAuthorizedUserModels = result.Data;
                this.bookingAuthorizedUserModels = bookingAuthorizedUserModels.OrderByDescending(b => b.PickUp.GetValueOrDefault()).ThenByDescending(b => b.Delivery.GetValueOrDefault()).ToList();
                // This only ever switches DisplayAllUser off, when the list is empty. A value that
                // was already false stays false after users appear; turning it back on happens
                // elsewhere, if at all.
                if(bookingAuthorizedUserModels.Count() == 0)
                {
                    DisplayAllUser = false;
                }
                CheckReplacementMobilityServiceSelected();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindAuthorizedUsers), JsonHelper.ToJson(new
                {
                    this.BookingId
                }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                this.LoaderFifth = false;
            }
        }

        /// <summary>
        /// Rebuilds the pickup time slots for PickUpDate. The list is emptied first, so no slots
        /// from an earlier date remain when the date is null, the call fails or an exception is
        /// thrown.
        /// </summary>
        public async Task BindCollectionTimeSlot()
        {
            PickupTimeSlotFromPickupDate pickupTimeSlotFromPickupDate = new PickupTimeSlotFromPickupDate();
            try
            {
                this.LoaderForth = true;
                this.CollectionTimeSlots.AvailableTimeSlots = new List<AvailableTimeSlots>();
                // The custom format yields a four-digit year, then a two-digit month and day
                // joined by hyphens. A null PickUpDate leaves this null, so the service is not
                // called and the slot list stays empty.
                pickupTimeSlotFromPickupDate.PickUpDate = PickUpDate?.ToString("yyyy-MM-dd");
                if (pickupTimeSlotFromPickupDate.PickUpDate != null)
                {
                    pickupTimeSlotFromPickupDate.AppName = VehicleType.B2B.ToString();
                    pickupTimeSlotFromPickupDate.PageName = pageName;
                    // The action name here is the POST verb text rather than the method name used
                    // by the other bind methods.
                    pickupTimeSlotFromPickupDate.ActionName = HttpType.Post.ToString();
                    pickupTimeSlotFromPickupDate = WhiteSpaceHelper.RtrimLtrim(pickupTimeSlotFromPickupDate);
                    var result = await CollectionDeliveryTimeSlotService.GetPickupTime<CollectionDeliveryTimeSlotModel>(pickupTimeSlotFromPickupDate);
                    // On an unsuccessful result, the emptied list from above is kept instead of
                    // any partial data.
                    if (result.Succeeded)
                    {
                        this.CollectionTimeSlots = result.Data;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindCollectionTimeSlot), JsonHelper.ToJson(new
                {
                    pickupTimeSlotFromPickupDate,
                    CollectionTimeSlots,
                }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                this.LoaderForth = false;
            }
        }

        /// <summary>
        /// Loads the company services and prices for the vehicle's entered mileage and Id. It then
        /// re-selects every service that the loaded booking already contains, so the cart matches
        /// the saved booking.
        /// </summary>
        public async Task BindServices()
        {
            try
            {
                this.baseModel.PageName = pageName;
                this.baseModel.ActionName = nameof(BindServices);
                LoaderSecond = true;
                // The price matrix details start empty before the re-selection loop calls
                // ChangeSelection for each matching service.
                this.createBookingModel.ServicePriceMatrixDetails = new();
                var result = await CompanySettingService.GetCompanyServiceAndPrice<GetCompanyServiceAndPriceModel>(baseModel, Convert.ToInt32(VehicleDeatail.EnteredMileage), VehicleDeatail.Id, "false");
                this.getCompanyServiceAndPriceModels = result.Data;
                // Re-selection runs only when a booking response exists and has at least one saved
                // service. For a new booking, the fetched list is left as returned.
                if (this.GetBookingByIdResponse != null && GetBookingByIdResponse.ServicePriceMatrixDetails != null && GetBookingByIdResponse.ServicePriceMatrixDetails.Count() > 0)
                {
                    var service = new GetCompanyServiceAndPriceModel();
                    foreach (var item in GetBookingByIdResponse.ServicePriceMatrixDetails)
                    {
                        // A saved ServiceId that is missing from the fetched list is skipped
                        // silently. If a ServiceId appears twice in the booking, ChangeSelection
                        // is called twice on the same service object.
                        service = getCompanyServiceAndPriceModels.Where(s => s.ServiceId == item.ServiceId).FirstOrDefault();
                        if (service != null)
                        {
                            service.AddToCart = true;
                            ChangeSelection(service);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(BindServices), JsonHelper.ToJson(new
                {
                    VehicleDeatail
                }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                LoaderSecond = false;
            }
        }

        /// <summary>
        /// Deletes the authorized user described by deleteAuthorizedUserModel, which must already
        /// be filled in before the dialog confirms. With isConfirmed false, nothing is sent and
        /// only the dialog is hidden.
        /// </summary>
        public async Task CancelAuthorizeUser(bool isConfirmed)
        {
            try
            {
                if (isConfirmed)
                {
                    try
                    {
                        this.LoaderFifth = true;
                        deleteAuthorizedUserModel.PageName = pageName;
                        deleteAuthorizedUserModel.ActionName = HttpType.Delete.ToString();
                        IResult<int> result = await this.BookingAuthorizedUserService.Delete<int>(deleteAuthorizedUserModel);
                        if (result.Succeeded)
                        {
                            this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(this.LocalizerComman["deleteAuthorized"]!));
                            // Reloading after a successful delete refreshes the list and its sort,
                            // and may switch DisplayAllUser off if no users remain.
                            // BindAuthorizedUsers manages LoaderFifth itself and clears it before
                            // this method's finally runs.
                            await BindAuthorizedUsers();
                        }
                        else
                        {
                            if (result != null)
                            {
                                if (!result.Succeeded)
                                {
                                    // Only the first server message is shown. A failure that
                                    // returns no messages gives no notification at all.
                                    if (result.Messages.Count > 0)
                                    {
                                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelAuthorizeUser), JsonHelper.ToJson(new
                        {
                            deleteAuthorizedUserModel
                        }));
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                    }
                    finally
                    {
                        this.LoaderFifth = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelAuthorizeUser), JsonHelper.ToJson(new
                {
                    deleteAuthorizedUserModel
                }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs for both the confirmed and the cancelled choice, so the dialog always
                // closes.
                IsDeleteConfirmDialogVisible = false;
            }
        }


        /// <summary>
        /// Deletes the tier hotel address held in tierHotelModel, following the same confirm,
        /// notify and hide pattern as CancelAuthorizeUser. It uses LoaderSeventh as its loader
        /// flag.
        /// </summary>
        public async Task CancelTierHotel(bool isConfirmed)
        {
            try
            {
                if (isConfirmed)
                {
                    try
                    {
                        this.LoaderSeventh = true;
                        tierHotelModel.PageName = pageName;
                        tierHotelModel.ActionName = HttpType.Delete.ToString();
                        IResult<int> result = await this.BookingWheelHotelAddressService.Delete<int>(tierHotelModel);
                        if (result.Succeeded)
                        {
                            // On success the model is replaced with a fresh instance, so the
                            // deleted address no longer shows. Unlike the authorized user case,
                            // nothing is reloaded from the server.
                            this.tierHotelModel = new();
                            this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(this.LocalizerComman["tierHotelDeleted"]));
                        }
                        else
                        {
                            if (result != null)
                            {
                                if (!result.Succeeded)
                                {
                                    if (result.Messages.Count > 0)
                                    {
                                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(result.Messages[0]));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelTierHotel), JsonHelper.ToJson(new
                        {
                            BookingId, tierHotelModel
                        }));
                        this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
                    }
                    finally
                    {
                        this.LoaderSeventh = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // This outer handler logs a wider set of identifiers than the inner handler does,
                // including mileage, vehicle, company and user Ids.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelTierHotel), JsonHelper.ToJson(new
                {
                    BookingId, Mileage, VehicleId, CompanyId, AspNetUserId, tierHotelModel
                }));
                this.ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                IsDeleteConfirmDialogVisible = false;
            }
        }
    }
}
