/*
 * Drives the service-selection step of a booking flow. On load it reads the user id and the
 * in-progress booking from session storage, puts any earlier selections back into the cart, and
 * then fetches service categories and the services of the first category. Adding and removing
 * services keeps concierge and replacement-mobility services mutually exclusive by toggling
 * ServiceDisable in the visible list. SubmitCart validates the cart, copies it back into the
 * session booking, then creates or updates the booking through the API and moves to the next page
 * based on the kinds of service chosen.
 */
using Application.Models;
using CoreLibrary.Helper;
using Fleet.Constants;
using Fleet.Resources.Common;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Blazored.SessionStorage;
using Fleet.Services.Interface;
using Fleet.Helper;
using AntDesign;
using Fleet.Constants.CommonProperty;


namespace Fleet.Pages.CreateBooking
{
    /// <summary>
    /// Code-behind base for the services-list page; the Razor markup binds to its protected fields
    /// and handlers.
    /// </summary>
    public class CALLALIODynamicBookingServicesListBase : ComponentBase
    {
        /// <summary>
        /// In-progress booking carried between pages in session storage under
        /// "DynamicBookingProperty"; it is read on init and written back by SubmitCart after a
        /// successful save.
        /// </summary>
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new DynamicBookingPropertyModel();
        private string AspNetUserId = string.Empty;
        /// <summary>
        /// Groups of categories, one entry per successful GetCategoryList call, so it holds at most
        /// two groups here.
        /// </summary>
        protected List<CategoryListModel> CategoryListModels = new List<CategoryListModel>();
        /// <summary>
        /// Holds whichever batch of categories was fetched last; after init that is the second
        /// batch if it was non-empty, otherwise the first.
        /// </summary>
        protected List<CategoryModel> categoryModels = new List<CategoryModel>();
        protected CategoryModel categoryModel = new CategoryModel();
        /// <summary>
        /// Services of the currently active category; replaced on every GetServicePackages call.
        /// </summary>
        protected List<ServicesResponseModel> servicesResponseModels = new List<ServicesResponseModel>();
        /// <summary>
        /// The cart: services the user has picked across all categories, kept while switching
        /// categories.
        /// </summary>
        protected List<ServicesResponseModel> AddServices = new();
        protected BookingModel GetBookingByIdResponse = new BookingModel();
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new BookingAuthorizedUserModel();

        private readonly string PageName = "CALLALIODynamicBookingServicesList";
        /// <summary>
        /// Page-wide busy flag; set during init and submit and cleared in the finally blocks of
        /// GetServiceCategoryList and SubmitCart.
        /// </summary>
        protected bool Loader;
        /// <summary>
        /// Busy flag only for the services list, so switching category does not block the whole
        /// page.
        /// </summary>
        protected bool ServiceLoader;
        /// <summary>
        /// Enables moving on; true whenever the cart has at least one service.
        /// </summary>
        protected bool NextButtonEnable;
        protected string buttonIdName = "btn";
        protected string buttonName;
        #region Dependency Injection
        [Inject]
        public IVehicleServiceBooking vehicleServiceBooking { get; set; }
        [Inject]
        public IBookingService BookingService { get; set; }
        [Inject]
        public ICompanySettingService CompanySettingService { get; set; }
        [Inject]
        private IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; }
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private ILogger<CALLALIODynamicBookingBase> Logger { get; set; }
        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }
        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject]
        private IDisplayHelper DisplayHelper { get; set; }
        [Inject]
        private ISessionStorageService SessionStorage { get; set; }

        #endregion
        /// <summary>
        /// Loader is cleared by GetServiceCategoryList's finally block rather than here, so if
        /// session reading throws before that call, the flag stays true.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                   AspNetUserId = await SessionStorage.GetItemAsync<string>("AspNetUserId");
                // Entries restored here have AddToCart false, which in this class marks a service
                // as already in the cart (RemoveItemFromCart sets it back to true).
                dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                if (dynamicBookingPropertyModel.ServiceList != null && dynamicBookingPropertyModel.ServiceList.Count() > 0)
                {
                    foreach (var service in dynamicBookingPropertyModel.ServiceList)
                    {
                        AddServices.Add(new ServicesResponseModel
                        {
                            IsAdditionalService = service.IsAdditionalService,
                            WerkStarsId = service.WerkStarsId,
                            Id = service.PriceMatrixId,
                            ServiceId = service.ServiceId,
                            ServiceName = service.ServiceName,
                            SubComponentName = service.SubComponentName,
                            AddToCart = false
                        });
                    }
                    NextButtonEnable = true;
                }
                // Category loading depends on dynamicBookingPropertyModel, since
                // GetServicePackages sends its mileage, plate id and concierge flag, so it must
                // run after the session read.
                await GetServiceCategoryList();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        #region Start Calling API
        /// <summary>
        /// Fetches two batches of categories with the arguments (1, 5) and (2, 5), and loads
        /// services for the first batch's lowest-SortBy category before that batch is added to
        /// CategoryListModels.
        /// </summary>
        protected async Task GetServiceCategoryList()
        {
            BaseModel baseModel = new BaseModel();
            try
            {
                Loader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = "Load";
                var _serviceCategoryResult = await BookingService.GetCategoryList<CategoryModel>(baseModel, 1, 5);
                categoryModels = _serviceCategoryResult.Data;
                // If the first batch is empty this is null and GetServicePackages returns without
                // loading anything; a null Data list throws instead and ends in the catch.
                categoryModel = categoryModels.OrderBy(x => x.SortBy).FirstOrDefault();
                // At this point CategoryListModels is still empty, so the active-flag reset inside
                // GetServicePackages touches nothing and only this category gets marked "active".
                await GetServicePackages(categoryModel);
                CategoryListModels.Add(new CategoryListModel { CategoryModels = categoryModels });

                var _serviceCategoryList = await BookingService.GetCategoryList<CategoryModel>(baseModel, 2, 5);
                // The second batch is added as its own group only when it has entries, so a single
                // short catalogue gives one group.
                if (_serviceCategoryList.Data.Count > 0)
                {
                    categoryModels = _serviceCategoryList.Data;
                    CategoryListModels.Add(new CategoryListModel { CategoryModels = categoryModels });
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetServiceCategoryList), JsonHelper.ToJson(new { baseModel = baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        /// <summary>
        /// Loads the services of one category and applies the concierge and replacement-mobility
        /// exclusion rules based on what is already in the cart; a null model does nothing.
        /// </summary>
        protected async Task GetServicePackages(CategoryModel model)
        {
            BaseModel baseModel = new BaseModel();
            try
            {
                if (model != null)
                {
                    ServiceLoader = true;
                    // Clears the active marker on every category in every group so exactly one
                    // category, the one passed in, ends up marked "active".
                    CategoryListModels.ForEach(c =>
                    {
                        c.CategoryModels.ForEach(m =>
                        {
                            m.activeCategory = string.Empty;
                        });
                    });
                    model.activeCategory = "active";
                    baseModel.PageName = PageName;
                    baseModel.ActionName = "Load";

                    // EnteredMileage is converted to int for the query; a value that cannot be
                    // converted throws and is reported through the catch.
                    var _serviceResult = await CompanySettingService.GetServiceListByCategoryId<ServicesResponseModel>(baseModel, Convert.ToInt32(dynamicBookingPropertyModel.EnteredMileage), dynamicBookingPropertyModel.LicensePlateId, dynamicBookingPropertyModel.IsWithOutConcierge, model.Id);
                    if (_serviceResult.Data.Count > 0)
                    {
                        servicesResponseModels = _serviceResult.Data;

                        (from s in servicesResponseModels where AddServices.Any(x=>s.ServiceId == x.ServiceId) select s).ToList().ForEach(f => f.AddToCart = false);

                        // Rule order matters: a concierge in the cart disables replacement
                        // mobility only when this category also lists a concierge service;
                        // otherwise a replacement-mobility service in the cart disables every
                        // concierge entry in this list.
                        if (AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).Count() > 0)
                        {
                            if (servicesResponseModels.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).Count() > 0)
                            {
                                servicesResponseModels.Where(s => s.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility).ForEach(f => f.ServiceDisable = true);
                            }
                        }
                        else if (AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility).Count() > 0)
                        {
                            servicesResponseModels.Where(s => s.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).ForEach(f => f.ServiceDisable = true);
                        }
                    }
                    else
                    {
                        // An empty result clears the list so services of the previous category are
                        // not shown under the new one.
                        servicesResponseModels = new List<ServicesResponseModel>();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(GetServiceCategoryList), JsonHelper.ToJson(new { model = model, baseModel = baseModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                ServiceLoader = false;
            }
        }
        /// <summary>
        /// The same object is both appended to the cart and left in servicesResponseModels, so
        /// flags set on it show in both places; no duplicate check is made here.
        /// </summary>
        public void AddItemToCart(ServicesResponseModel Service)
        {
            try
            {
                AddServices.Add(Service);
                // Subcomponent names are lowercased before comparison, so matching depends on the
                // ServiceSubcomponent constants being lowercase; picking one of the two exclusive
                // kinds disables the other in the current list.
                if (Service.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge)
                {
                    servicesResponseModels.Where(s => s.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility).ForEach(f => f.ServiceDisable = true);
                }
                else if (Service.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility)
                {
                    servicesResponseModels.Where(s => s.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).ForEach(f => f.ServiceDisable = true);
                }
                // False flips the item's button to the "added" state, the same meaning used on
                // restore.
                Service.AddToCart = false;
                NextButtonEnable = true;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(AddItemToCart), JsonHelper.ToJson(new { AddServices = AddServices }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Removes every cart entry with the same ServiceId, so duplicates added twice all go at
        /// once, and re-enables the opposite exclusive kind in the visible list.
        /// </summary>
        protected void RemoveItemFromCart(ServicesResponseModel RemoveService)
        {
            try
            {
                AddServices.RemoveAll(a => a.ServiceId == RemoveService.ServiceId);
                if (RemoveService.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge)
                {
                    servicesResponseModels.Where(s => s.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility).ForEach(f => f.ServiceDisable = false);
                }
                else if (RemoveService.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility)
                {
                    servicesResponseModels.Where(s => s.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).ForEach(f => f.ServiceDisable = false);
                }
                RemoveService.AddToCart = true;
                // Example: a cart of one service becomes empty after removal, so Count is 0 and
                // moving on is disabled.
                NextButtonEnable = AddServices.Count > 0 ? true : false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(RemoveItemFromCart), JsonHelper.ToJson(new { RemoveService = RemoveService }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion
        /// <summary>
        /// Validates the cart, rebuilds the session booking's service list and the API payload from
        /// it, then updates the booking if its status is "incart" or creates a new one otherwise,
        /// and navigates on success.
        /// </summary>
        protected async Task SubmitCart()
        {
            DynamicCreateBookingModel dynamicCreateBooking = new DynamicCreateBookingModel();
            try
            {
                Loader = true;
                // The session model's service list is cleared before validation and rebuilt from
                // the cart below.
                dynamicBookingPropertyModel.ServiceList = new List<SelectedServices>();

                // A concierge may not be booked on its own: a cart holding only a concierge
                // service is rejected, while concierge plus any other service passes.
                if ((AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).Count()) > 0 && AddServices.Count() == 1)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["validationConcierge"]));
                    return;
                }
                // Replacement mobility needs at least one service of another kind; example: a cart
                // of two replacement-mobility services gives a count of 0 other services and is
                // rejected.
                if ((AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.ReplacementMobility).Count()) > 0)
                {
                    if ((AddServices.Where(a => a.SubComponentName?.ToLower() != ServiceSubcomponent.ReplacementMobility).Count()) < 1)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["validationReplacementMobility"]));
                        return;
                    }
                }
                foreach (var service in AddServices)
                {
                    dynamicBookingPropertyModel.ServiceList.Add(new SelectedServices
                    {
                        WerkStarsId = (service.IsAdditionalService == true ? 0 : service.WerkStarsId),
                        PriceMatrixId = (service.Id == null ? 0 : service.Id),
                        ServiceId = service.ServiceId,
                        ServiceName = service.ServiceName,
                        SubComponentName = service.SubComponentName
                    });
                }

                dynamicCreateBooking.ServicePriceMatrixDetails = new List<ServicePriceMatrixDetails>();
                foreach (var service in AddServices)
                {
                    dynamicCreateBooking.ServicePriceMatrixDetails.Add(new ServicePriceMatrixDetails
                    {
                        PriceMatrixId = (service.Id == null ? 0 : service.Id),
                        ServiceId = service.ServiceId,
                        ServiceName = service.ServiceName
                    });
                }

                dynamicCreateBooking.PageName = PageName;
                // WithOutConcierge is derived only from the cart: any concierge service makes it
                // false, otherwise it is true.
                if (AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).Count() > 0)
                {
                    dynamicCreateBooking.WithOutConcierge = false;
                }
                else
                {
                    dynamicCreateBooking.WithOutConcierge = true;
                }
                dynamicCreateBooking.AspnetUserId = AspNetUserId;
                dynamicCreateBooking.CompanyVehicleId = dynamicBookingPropertyModel.LicensePlateId;
                dynamicCreateBooking.MileageSelectedForBooking = dynamicBookingPropertyModel.EnteredMileage;
                dynamicCreateBooking.Remarks = dynamicBookingPropertyModel.Remarks;
                dynamicCreateBooking.PostCode = dynamicBookingPropertyModel.Postcode;
                // Status "incart", compared case-insensitively, means a booking already exists
                // from an earlier pass, so it is updated by BookingId instead of a new one being
                // created.
                if (!string.IsNullOrEmpty(dynamicBookingPropertyModel.StatusCode)
                    && dynamicBookingPropertyModel.StatusCode.ToLower() == "incart")
                {
                    dynamicCreateBooking.ManagerAspnetUserId = AspNetUserId;
                    dynamicCreateBooking.ActionName = "Update";
                    dynamicCreateBooking.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                    // Strings in the payload are trimmed on both sides before sending.
                    dynamicCreateBooking = WhiteSpaceHelper.RtrimLtrim(dynamicCreateBooking);
                    var bookingResult = await BookingService.UpdateBooking<int>(dynamicCreateBooking);
                    if (bookingResult != null && bookingResult.Succeeded)
                    {
                        // The session copy is saved only after a successful update, so later pages
                        // see the rebuilt service list.
                        await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);
                        // Navigation priority: a direct or diagnosis service goes to the free-text
                        // page first, even when a concierge is also in the cart; then concierge
                        // goes to concierge garage selection; anything else to plain garage
                        // selection.
                        if (AddServices.Where(x => (x.SubComponentName ?? string.Empty).ToLower() == "directservice").Count() > 0)
                        {
                            NavigationManager?.NavigateTo("/service-freetext", false, false);
                        }
                        else if (AddServices.Where(x => x.SubComponentName != null && x.SubComponentName.ToLower() == "diagnosis").Count() > 0)
                        {
                            NavigationManager?.NavigateTo("/service-freetext", false, false);
                        }
                        else if (AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).Count() > 0)
                        {
                            NavigationManager?.NavigateTo("/garage-selection-concierge");
                        }
                        else
                        {
                            NavigationManager?.NavigateTo("/garage-selection");
                        }
                    }
                    else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(bookingResult.Messages[0]));
                    }
                }
                else
                {
                    // Create path: after success the new booking id is stored in the session
                    // model, the booking is marked "AddedServices" and saved to session, and then
                    // the stored booking is read back to decide which authorized user to register.
                    SuccessData data = new SuccessData();
                    dynamicCreateBooking.ActionName = "Create";
                    dynamicCreateBooking = WhiteSpaceHelper.RtrimLtrim(dynamicCreateBooking);
                    var bookingResult = await BookingService.CreateBooking<SuccessData>(dynamicCreateBooking);
                    if (bookingResult != null && bookingResult.Succeeded)
                    {
                        data = bookingResult.Data;
                        // The new id must be stored before the session write so that, on returning
                        // to this page, the update path has a booking to work on.
                        dynamicBookingPropertyModel.BookingId = Convert.ToInt32(data.Id);
                        CommonAPIServiceCallMethod bookingInCartStatus = new Fleet.Helper.CommonAPIServiceCallMethod(BookingService);
                        await bookingInCartStatus.BookingInCartStatusUpdate(PageName, Convert.ToInt32(data.Id), "AddedServices");
                        await SessionStorage.SetItemAsync("DynamicBookingProperty", dynamicBookingPropertyModel);
                        BaseModel bookingGetBaseModel = new BaseModel
                        {
                            Id = Convert.ToInt32(data.Id),
                            PageName = PageName,
                            ActionName = "Get"
                        };
                        var getBooking = await BookingService.GetByBookingId<BookingModel>(bookingGetBaseModel, Convert.ToInt32(data.Id));
                        // If the read-back fails and Data is null, the next line throws and the
                        // catch reports an error even though the booking was already created.
                        GetBookingByIdResponse = getBooking.Data;

                        // An employee user on the booking takes precedence: the employee's contact
                        // details are registered as the authorized user for both pickup and
                        // delivery.
                        if (!string.IsNullOrEmpty(GetBookingByIdResponse.AspnetUserId))
                        {
                            if (data != null)
                            {
                                bookingAuthorizedUserModel.BookingId = Convert.ToInt32(data.Id);
                                bookingAuthorizedUserModel.UserName = GetBookingByIdResponse.EmployeeName;
                                bookingAuthorizedUserModel.Mobile = GetBookingByIdResponse.EmployeePhone;
                                bookingAuthorizedUserModel.Email = GetBookingByIdResponse.EmployeeEmail;
                                bookingAuthorizedUserModel.UserType = "EMPLOYEE";
                                bookingAuthorizedUserModel.PickUp = true;
                                bookingAuthorizedUserModel.Delivery = true;
                                bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                                await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                            }
                            else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(bookingResult.Messages[0]));
                            }
                        }
                        else if (!string.IsNullOrEmpty(GetBookingByIdResponse.ManagerAspnetUserId) && GetBookingByIdResponse.IsManagerOwnedCar != null && GetBookingByIdResponse.IsManagerOwnedCar == true)
                        {
                            if (data != null)
                            {
                                bookingAuthorizedUserModel.BookingId = Convert.ToInt32(data.Id);
                                bookingAuthorizedUserModel.UserName = GetBookingByIdResponse.ManagerName;
                                bookingAuthorizedUserModel.Mobile = GetBookingByIdResponse.ManagerPhone;
                                bookingAuthorizedUserModel.Email = GetBookingByIdResponse.ManagerEmail;
                                bookingAuthorizedUserModel.UserType = "MANAGER";
                                bookingAuthorizedUserModel.PickUp = true;
                                bookingAuthorizedUserModel.Delivery = true;
                                bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                                // The result of posting the authorized user is not inspected, so
                                // navigation below goes ahead whether or not it succeeded.
                                await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                            }
                            else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(bookingResult.Messages[0]));
                            }
                        }
                        // Same navigation order as the update path: free-text page for direct or
                        // diagnosis services, then concierge garage selection, then plain garage
                        // selection.
                        if (AddServices.Where(x => (x.SubComponentName ?? string.Empty).ToLower() == "directservice").Count() > 0)
                        {
                            NavigationManager?.NavigateTo("/service-freetext", false, false);
                        }
                        else if (AddServices.Where(x => x.SubComponentName != null && x.SubComponentName.ToLower() == "diagnosis").Count() > 0)
                        {
                            NavigationManager?.NavigateTo("/service-freetext", false, false);
                        }
                        else if (AddServices.Where(a => a.SubComponentName?.ToLower() == ServiceSubcomponent.Concierge).Count() > 0)
                        {
                            NavigationManager?.NavigateTo("/garage-selection-concierge");
                        }
                        else
                        {
                            NavigationManager?.NavigateTo("/garage-selection");
                        }
                    }
                    else if (bookingResult != null && !bookingResult.Succeeded && bookingResult.Messages.Count > 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(bookingResult.Messages[0]));
                    }
                }

            }
            catch (Exception ex)
            {
                // The payload is logged as JSON with the error, so the logged entry shows how far
                // it was filled when the exception occurred.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SubmitCart), JsonHelper.ToJson(new { dynamicCreateBooking = dynamicCreateBooking }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Clearing the flag here also covers the early returns from the two validation
                // checks.
                Loader = false;
            }
        }
    }
}
