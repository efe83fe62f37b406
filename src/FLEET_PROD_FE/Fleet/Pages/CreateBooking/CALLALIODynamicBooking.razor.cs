/*
 * Backs a page where a user looks up company vehicles by plate number in a paged Telerik grid,
 * then either starts a service booking for a vehicle or deletes or cancels a booking on it. A
 * search resets the page and rebinds the grid, the grid calls ReadItems, and ReadItems calls
 * GetCarDetails to fetch one page using the user and company ids read from session storage at
 * start-up. Choosing a vehicle fills a DynamicBookingPropertyModel, loading the existing services
 * first when the vehicle's booking is in the cart, saves it to session storage and moves to the
 * service-mileage page. Delete and cancel take two steps: one method opens a confirmation dialog
 * and binds a callback, and the response handler calls the booking service and then searches
 * again.
 */
using Application.Models;
using Blazored.SessionStorage;
using Fleet.Constants;
using CommonProperty = Fleet.Constants.CommonProperty;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Telerik.Blazor.Components;

namespace Fleet.Pages.CreateBooking
{
    /// <summary>
    /// Holds the state and handlers that the page markup binds to; its protected and public fields
    /// are read and written by that markup.
    /// </summary>
    public class CALLALIODynamicBookingBase : ComponentBase
    {
        [Inject] public IVehicleServiceBooking vehicleServiceBooking { get; set; } = default!;
        [Inject] private ICompanyVehicleService CompanyVehicleService { get; set; } = default!;
        [Inject] public IBookingService BookingService { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;
        [Inject] private ILogger<CALLALIODynamicBookingBase> Logger { get; set; } = default!;
        [Inject] public GlobalValueState ValueStateManagement { get; set; } = default!;
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;
        [Inject] private ISessionStorageService SessionStorage { get; set; } = default!;
        [Inject] private IDisplayHelper DisplayHelper { get; set; } = default!;

        /// <summary>
        /// The current page of results; each GetCarDetails call replaces it, and ReadItems hands it
        /// to the grid.
        /// </summary>
        protected List<CompanyVehicleModelList> companyVehicleModelLists = new();
        protected TelerikGrid<CompanyVehicleModelList> GridRef { get; set; } = default!;
        /// <summary>
        /// The vehicle last chosen for booking; OnInitializedAsync gives its BookingStatus a
        /// non-null value.
        /// </summary>
        protected CompanyVehicleModelList companyVehicleModelList = new();
        /// <summary>
        /// Written to session storage empty at start-up and again, filled, after a vehicle is
        /// chosen. BookingId, StatusCode, Remarks and ServiceList are set only when the chosen
        /// vehicle's booking is in the cart.
        /// </summary>
        DynamicBookingPropertyModel dynamicBookingPropertyModel = new();
        protected string CarPlateNumber = string.Empty;
        protected string AspNetUserId = string.Empty;
        protected string CompanyId = string.Empty;
        protected string displaySelectCar = "block";
        private string PageName = "CALLALIODynamicBooking";
        /// <summary>
        /// One-based page index, taken from the grid's request and reset to 1 by every new search.
        /// </summary>
        public int PageNumber = 1;
        public int TotalRecord = 0;
        /// <summary>
        /// Callback for the delete dialog, bound in DeleteBooking to DeleteBookingUserResponse.
        /// </summary>
        public EventCallback<bool> UserResponse { get; set; }
        public bool IsDeleteConfirmDialogVisible { get; set; } = false;
        public EventCallback<bool> CancelBookingResponse { get; set; }
        public bool IsBookingCancelConfirmDialogVisible { get; set; } = false;
        /// <summary>
        /// Starts as "hidden" and becomes "visible" after the first search with a non-blank plate.
        /// </summary>
        protected string gridVisible = "hidden";
        protected bool Loader = false;
        /// <summary>
        /// Holds the booking picked in DeleteBooking or CancelBooking until the matching response
        /// handler runs; a successful delete or cancel sets it back to null.
        /// </summary>
        protected int? BookingId;

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Gives GridRef a non-null instance before any grid reference is assigned, so
                // Rebind does not meet null.
                GridRef = new();
                companyVehicleModelList.BookingStatus = new();
                // Both ids are sent with every vehicle query in GetCarDetails.
                AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                CompanyId = await SessionStorage.GetItemAsync<string>("CompanyId");
                // Replaces any DynamicBookingProperty left in session storage with an empty model,
                // so each visit starts with no booking data.
                await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);
            }
            catch (Exception ex)
            {
                // On failure the error is logged and a generic message is shown; the page still
                // renders, with whatever ids were read.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
        }

        protected async Task KeyHandlerTb(KeyboardEventArgs e)
        {
            // Compares the key name in lower case, so only Enter starts a search and every other
            // key is ignored.
            if (e.Key.ToLower() == "enter")
            {
                await SearchCarDetails();
            }
        }
        protected Task SearchCarDetails()
        {
            // Whitespace counts as empty: a plate of "  " trims to "" and shows the enter-plate
            // message without querying.
            if (string.IsNullOrEmpty(CarPlateNumber) || string.IsNullOrEmpty(CarPlateNumber.Trim()))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterCarPlateno"])!);
            }
            else
            {
                gridVisible = "visible";
                // Goes back to page 1 so a new plate is not shown from the page of an earlier
                // query; Rebind makes the grid call ReadItems.
                PageNumber = 1;
                GridRef?.Rebind();
            }
            // Does no asynchronous work, so it returns a completed task that callers can still
            // await.
            return Task.CompletedTask;
        }

        protected async Task GetCarDetails()
        {
            try
            {
                // Checks only for null or empty. When the plate is empty nothing is fetched, and
                // ReadItems passes on the list and total left from the previous call.
                if (!string.IsNullOrEmpty(CarPlateNumber))
                {
                    Loader = true;
                    PaginatedBaseModel paginationbaseModel = new();
                    paginationbaseModel.PageName = PageName;
                    paginationbaseModel.ActionName = "Load";
                    paginationbaseModel.PageNumber = PageNumber;
                    // Requests one page of the fixed vehicle page size at PageNumber.
                    paginationbaseModel.PageSize = CommonProperty.ConstantVariables.VehiclPageSize;
                    // The plate is trimmed before it is sent, and results are filtered by company
                    // and user.
                    var actionResult = await CompanyVehicleService.GetCompanyVehicleModelList<CompanyVehicleModelList>(paginationbaseModel, CarPlateNumber.Trim(), CompanyId, AspNetUserId);
                    companyVehicleModelLists = actionResult.Data!;
                    // TotalRecord falls back to 0 when there is no result.
                    TotalRecord = actionResult?.TotalCount ?? default!;
                    // A successful call with no rows shows "noRecordFound", a failed call shows
                    // its first message, and a successful call with rows shows nothing.
                    if (actionResult!.Succeeded && companyVehicleModelLists.Count() == 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["noRecordFound"])!);
                    }
                    else if (actionResult != null && !actionResult.Succeeded && actionResult.Messages.Any())
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(actionResult.Messages[0])!);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetCarDetails), JsonHelper.ToJson(new { CarPlateNumber }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally
            {
                // Runs whatever the outcome, so the loader never stays on after a fetch.
                Loader = false;
            }
        }

        protected async Task ReadItems(GridReadEventArgs args)
        {
            try
            {
                // The grid supplies the page the user asked for; clicking page 3 sets PageNumber
                // to 3 before the fetch.
                PageNumber = args.Request.Page;
                await GetCarDetails();
                // GetCarDetails handles its own errors, so after a failed fetch the grid gets the
                // list and total left from before.
                args.Data = companyVehicleModelLists;
                args.Total = TotalRecord;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ReadItems), JsonHelper.ToJson(new { PageNumber }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
        }
        protected async Task bookServiceForCar(CompanyVehicleModelList model)
        {
            try
            {
                Loader = true;
                // A vehicle with no manager name, or a blank one, cannot be booked and shows
                // "assignVehicle".
                if (string.IsNullOrEmpty(model.ManagerName) || string.IsNullOrEmpty(model.ManagerName.Trim()))
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["assignVehicle"])!);
                }
                else if (model.ContractEndDate.HasValue && model.ContractEndDate < DateTime.Today)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation($"{LocalizerComman["endedContractDate"]} {model.ContractEndDate?.ToString("dd-MM-yyyy")}.")!);
                }
                else
                {
                    companyVehicleModelList = model;
                    CarPlateNumber = companyVehicleModelList.LicensePlateNumber;
                    // The status code is compared in lower case with "incart"; only then is the
                    // existing booking loaded so its services and remarks carry over.
                    if (companyVehicleModelList.BookingStatus != null && companyVehicleModelList.BookingStatus.StatusCode != null && companyVehicleModelList.BookingStatus.StatusCode.ToLower() == "incart")
                    {
                        BookingModel bookingModel = new();
                        dynamicBookingPropertyModel.BookingId = companyVehicleModelList.BookingStatus.BookingId;
                        dynamicBookingPropertyModel.StatusCode = companyVehicleModelList.BookingStatus.StatusCode;
                        BaseModel baseModelBooking = new();
                        // A null booking id turns into 0 here.
                        baseModelBooking.Id = Convert.ToInt32(companyVehicleModelList.BookingStatus.BookingId);
                        baseModelBooking.PageName = PageName;
                        baseModelBooking.ActionName = "Load";
                        bookingModel = (await BookingService.GetByBookingId<BookingModel>(baseModelBooking)).Data!;
                        dynamicBookingPropertyModel.Remarks = bookingModel?.Remarks!;
                        // Starts a new list so that only this booking's services are carried over.
                        dynamicBookingPropertyModel.ServiceList = new();
                        // Each service row of the loaded booking becomes one SelectedServices
                        // entry, with ServiceId converted to int.
                        foreach (var row in bookingModel.ServicePriceMatrixDetails)
                        {
                            dynamicBookingPropertyModel.ServiceList.Add(new SelectedServices()
                            {
                                IsAdditionalService = row.IsAdditionalService,
                                WerkStarsId = row.WerkStarsServiceId,
                                PriceMatrixId = row.PriceMatrixId,
                                ServiceId = Convert.ToInt32(row.ServiceId),
                                ServiceName = row.ServiceName,
                                SubComponentName = row.SubComponentName
                            });
                        }
                    }
                    // The plate is also stored on its own under "CarPlateNumber", next to the full
                    // model.
                    await SessionStorage.SetItemAsync("CarPlateNumber", CarPlateNumber);
                    // Copies the vehicle, contract mileage, employee and company details that the
                    // next booking step reads.
                    dynamicBookingPropertyModel.LicensePlateId = companyVehicleModelList.Id;
                    dynamicBookingPropertyModel.Make = companyVehicleModelList.Make;
                    dynamicBookingPropertyModel.Model = companyVehicleModelList.Model;
                    dynamicBookingPropertyModel.VariantName = companyVehicleModelList.VariantName;
                    dynamicBookingPropertyModel.LicensePlateNumber = companyVehicleModelList.LicensePlateNumber;
                    dynamicBookingPropertyModel.CurrentMileage = companyVehicleModelList.CurrentMileage;
                    dynamicBookingPropertyModel.TotalMileageInContract = companyVehicleModelList.TotalMileageInContract;
                    dynamicBookingPropertyModel.EmployeeAspnetUserId = companyVehicleModelList.EmployeeAspnetUserId;
                    dynamicBookingPropertyModel.IsManagerOwnedCar = companyVehicleModelList.IsManagerOwnedCar;
                    dynamicBookingPropertyModel.CompanyId = companyVehicleModelList.CompanyId;
                    dynamicBookingPropertyModel.CompanyName = companyVehicleModelList.CompanyName;
                    // Saved before navigating, so the service-mileage page finds the filled model;
                    // passing false to NavigateTo keeps it a client-side navigation.
                    await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);
                    NavigationManager?.NavigateTo("/service-mileage", false);
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(bookServiceForCar), JsonHelper.ToJson(new { CarPlateNumber }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { Loader = false; }
        }

        /// <summary>
        /// First step of a delete: keeps the id, opens the confirmation dialog and binds its answer
        /// to DeleteBookingUserResponse.
        /// </summary>
        protected void DeleteBooking(int? bookingId)
        {
            try
            {
                Loader = true;
                BookingId = bookingId;
                IsDeleteConfirmDialogVisible = true;
                // Creating the callback with this component as receiver makes Blazor re-render
                // this component after the handler runs.
                UserResponse = EventCallback.Factory.Create<bool>(this, DeleteBookingUserResponse);
                // Re-renders now so the dialog appears straight away.
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteBooking), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { Loader = false; }
        }

        /// <summary>
        /// Second step of a delete; the dialog closes whether or not the user confirmed, and
        /// declining changes nothing else.
        /// </summary>
        public async Task DeleteBookingUserResponse(bool isConfirmed)
        {
            try
            {
                IsDeleteConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    Loader = true;
                    BaseModel baseModel = new BaseModel();
                    baseModel.PageName = PageName;
                    baseModel.ActionName = "Delete";
                    // The booking id is passed as a string beside the model rather than inside it.
                    var result = await BookingService.DeleteBooking<int>(baseModel, Convert.ToString(BookingId));
                    if (result.Succeeded)
                    {
                        BookingId = null;
                        // Searching again rebinds the grid at page 1 so the vehicle's booking
                        // status is refreshed; with an empty plate it shows the enter-plate
                        // message instead.
                        await SearchCarDetails();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["deletedBooking"])!);
                    }
                    else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0])!);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(DeleteBookingUserResponse), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { Loader = false; }
        }

        /// <summary>
        /// First step of a cancel, the same as DeleteBooking but with the cancel dialog and
        /// CancelBookingUserResponse.
        /// </summary>
        protected void CancelBooking(int? bookingId)
        {
            try
            {
                Loader = true;
                BookingId = bookingId;
                IsBookingCancelConfirmDialogVisible = true;
                CancelBookingResponse = EventCallback.Factory.Create<bool>(this, CancelBookingUserResponse);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelBooking), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { Loader = false; }
        }

        public async Task CancelBookingUserResponse(bool isConfirmed)
        {
            // Declared outside the try so the catch block can log the model it was building.
            BaseModel baseModel = new BaseModel();
            try
            {
                IsBookingCancelConfirmDialogVisible = false;
                if (isConfirmed)
                {
                    Loader = true;
                    // A null BookingId becomes 0.
                    baseModel.Id = Convert.ToInt32(BookingId);
                    baseModel.PageName = PageName;
                    baseModel.ActionName = "Cancel";
                    // Unlike delete, the booking id goes inside the model.
                    var result = await BookingService.CancleBooking<int>(baseModel);
                    if (result.Succeeded)
                    {
                        BookingId = null;
                        // Refreshes the grid from page 1 so the cancelled booking's status is
                        // shown.
                        await SearchCarDetails();
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["bookingCancelled"])!);
                    }
                    else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0])!);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CancelBookingUserResponse), JsonHelper.ToJson(new { baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception()!);
            }
            finally { Loader = false; }
        }
    }
}
