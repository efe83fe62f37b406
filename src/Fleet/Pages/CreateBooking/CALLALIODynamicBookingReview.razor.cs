/*
 * Drives a booking review page: it loads one booking whose id comes from the session
 * "DynamicBookingProperty" entry, then lets the user manage the booking's authorized users, pick
 * pickup and delivery addresses, edit remarks and an ERPOrderId, and finally create the order.
 * OnInitializedAsync loads the review, then the authorized users, then the addresses when a
 * concierge service line is present, then the price-display setting. The address and user handlers
 * share createBookingModel, the selected address models and bookingAuthorizedUserModels, and
 * SubmitCart checks all of them again before it posts. Many paired string fields hold
 * "block"/"none" values that switch the page between viewing and editing states.
 */
namespace Fleet.Pages.CreateBooking
{
    using Application.Models;
    using Blazored.LocalStorage;
    using Fleet.Constants;
    using Fleet.Helper;
    using Fleet.Resources.Common;
    using Fleet.Services.Interface;
    using Fleet.StateManagement;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.JsonPatch;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using Blazored.SessionStorage;
    using CoreLibrary.Helper;
    using Infrastructure.Managers;
    using Infrastructure.Wrapper;

    public class CALLALIODynamicBookingReviewBase : ComponentBase
    {
        /// <summary>
        /// Busy flags for the page, the remark editor, the authorized-user panel and the address
        /// panel. Each is set before its awaited calls and cleared in a finally block, so it is
        /// cleared even when the work fails or returns early.
        /// </summary>
        protected bool Loader;
        protected bool RemarkLoader;
        protected bool LoaderForAuthUser;
        protected bool LoaderAddrss;
        /// <summary>
        /// Copied from the session booking property once the review loads; later calls pass it
        /// through Convert.ToInt32, which turns a null into 0.
        /// </summary>
        protected int? BookingId;
        protected bool isReplacementService;
        protected bool isDiagnosticService;
        /// <summary>
        /// Read from session storage in GetToDisplayPrice and used only to load the company
        /// settings.
        /// </summary>
        private int CompanyId;
        protected bool IsClientManager;
        /// <summary>
        /// True when price columns may be shown; GetToDisplayPrice sets it and nothing here sets it
        /// back to false.
        /// </summary>
        protected bool gridColumnDisplay;
        protected BookingReviewModel bookingReviewModel { get; set; } = new();
        protected DynamicBookingPropertyModel dynamicBookingPropertyModel = new();
        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new();
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new();
        /// <summary>
        /// Holds the row chosen for deletion while the confirmation dialog is open;
        /// CancelAuthorizeUser deletes this instance.
        /// </summary>
        protected BookingAuthorizedUserModel deleteAuthorizedUserModel = new();
        /// <summary>
        /// BindAddress assigns these two lists and addressesListModel from the same apiresult.Data.
        /// When that property returns one stored list, all three share the same items.
        /// </summary>
        protected List<ManagerAddressModel> PickupAddressModel = new();
        protected List<ManagerAddressModel> DeliveryAddressModel = new();
        protected List<ManagerAddressModel> addressesListModel = new();
        /// <summary>
        /// A reordered copy of addressesListModel with default-pickup items first and then
        /// default-delivery items; it holds the same address objects.
        /// </summary>
        protected List<ManagerAddressModel> addressesSortListModel = new();
        protected ManagerAddressModel selectedPickupModel = new();
        protected ManagerAddressModel selectedDropoffModel = new();
        /// <summary>
        /// On this page it carries only the chosen PickupAddressId, DeliveryAddressId and
        /// ERPOrderId. Null or 0 in an address id means nothing is selected.
        /// </summary>
        protected CreateBookingModel createBookingModel = new();
        private string PageName = "CALLALIODynamicBookingReview";
        /// <summary>
        /// True while the remark editor is open. It starts closed when the booking already has
        /// remarks.
        /// </summary>
        protected bool EnableRemark = true;
        /// <summary>
        /// True while the full authorized-user list is shown; false while a single user is being
        /// added or edited, or when the list is empty.
        /// </summary>
        protected bool DisplayAllUser = true;
        /// <summary>
        /// Put in front of every mobile number before it is saved, and removed again (two
        /// characters) when an existing user is loaded for editing.
        /// </summary>
        protected string contryCode = "49";
        protected List<DiagnosticServiceTypeModel> diagnosticServiceTypeModel = new();
        protected DiagnosticServiceTypeResponseModel diagnosticServiceTypeResponse = new();
        protected DiagnosticServiceTypeRequestModel diagnosticServiceTypeRequest = new();
        protected List<MetaDataModel> DiagnosisService = new();
        /// <summary>
        /// Owner id passed to the new-address form: the booking's employee, the manager when the
        /// car is manager-owned, or empty otherwise.
        /// </summary>
        protected string NewAddressAspNetUserId = string.Empty;
        /// <summary>
        /// This pair is always set to opposite values: SetPickupDeliveryUser switches to the
        /// confirmed-user view and changeUser switches back.
        /// </summary>
        protected string displayChangeAuthUser = "block";
        protected string displayAuthUser = "none";
        /// <summary>
        /// Address list versus confirmed-address summary, switched by SetPickupDropOffAddress and
        /// changePikupDropAddress.
        /// </summary>
        protected string displayAddresses = "block";
        protected string changeAddress = "none";
        /// <summary>
        /// ERPOrderId editor versus its read-only view, switched by changeERPOrder and SetERPOrder.
        /// </summary>
        protected string displayOrderNumber = "none";
        protected string changeDisplayOrderNumber = "block";
        /// <summary>
        /// False while the address form is open. CallAddAddress and Edit set it to false; Close
        /// sets it back to true after reloading.
        /// </summary>
        protected bool DisplayAddress = true;
        protected string AspNetUserId = string.Empty;
        /// <summary>
        /// Records which source BindAddress used: "Employee", "Manager" or "AuthorizedUser".
        /// </summary>
        protected string BookingBy = string.Empty;
        protected CompanySettingResponseModel CompanySettingResponse = new();
        /// <summary>
        /// Result flag for AddUpdateAddressForDynamic, which cannot return a value to SubmitCart
        /// because it returns only Task.
        /// </summary>
        private bool IsAddressSaved;
        #region Injection
        [Inject] public IVehicleServiceBooking vehicleServiceBooking { get; set; }
        [Inject] private IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; }
        [Inject] private IManagerAddressService ManagerAddressService { get; set; }
        [Inject] private IEmployeeAddressService EmployeeAddressService { get; set; }
        [Inject] private IAuthorizedAddressService AuthorizedAddressService { get; set; }
        [Inject] private IAddressService AddressService { get; set; }
        [Inject] public IOrderService OrderService { get; set; }
        [Inject] public IBookingService BookingService { get; set; }
        [Inject] private IManagerService ManagerService { get; set; }
        [Inject] private IEmployeeService EmployeeService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        [Inject] private ILogger<CALLALIODynamicBookingReviewBase> Logger { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; }
        [Inject] public IMetaDataService metaDataService { get; set; }
        [Inject] private ILocalStorageService LocalStorage { get; set; }
        [Inject] private ISessionStorageService SessionStorage { get; set; }
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        [Inject] private ICompanySettingService CompanySettingService { get; set; }
        [Inject] private IServices ApiServices { get; set; }
        #endregion Injection

        #region ConfirmationPopUp
        /// <summary>
        /// When true, the confirmation dialog is shown; UserResponse is the callback the dialog
        /// calls with the user's answer.
        /// </summary>
        public bool IsDeleteConfirmDialogVisible { get; set; }
        public EventCallback<bool> UserResponse { get; set; }
        #endregion ConfirmationPopUp
        /// <summary>
        /// 0 tells the address form to create a new address; a positive value is the id of the
        /// address to edit.
        /// </summary>
        protected int AddressId { get; set; }
        /// <summary>
        /// Runs once when the component is first initialized. Any exception, including a missing
        /// session entry that leaves dynamicBookingPropertyModel null, is logged and shown as a
        /// generic error, and the page loader is always cleared.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                Loader = true;
                // The booking id and the entered mileage come only from this session entry, which
                // an earlier step must have stored.
                dynamicBookingPropertyModel = await SessionStorage.GetItemAsync<DynamicBookingPropertyModel>("DynamicBookingProperty");
                // Convert.ToInt32 on a null BookingId gives 0, so the request is still sent, with
                // id 0.
                var model = new BaseModel
                {
                    Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId),
                    PageName = PageName,
                    ActionName = "Load",
                };
                var apiresult = await BookingService.BookingReviewGetById<BookingReviewModel>(model);
                if (apiresult.Succeeded && apiresult != null)
                {
                    bookingReviewModel = apiresult.Data;
                    BookingId = dynamicBookingPropertyModel.BookingId;
                    // BookingId must be set before this call, because BindAuthorizedUsers reads
                    // the field and not the session model.
                    await BindAuthorizedUsers();
                    // Addresses are loaded only when at least one price line has the sub-component
                    // "concierge", compared in lower case, so "Concierge" also matches.
                    if (bookingReviewModel != null && bookingReviewModel.ServicePriceMatrixDetails != null && bookingReviewModel.ServicePriceMatrixDetails.Where(x => x.SubComponentName != null && x.SubComponentName.ToLower() == "concierge").Count() > 0)
                    {
                        await BindAddress();
                    }
                    // Existing remarks open the page with the editor closed; an empty remark
                    // leaves it open for input.
                    if (!string.IsNullOrEmpty(bookingReviewModel.Remarks))
                    {
                        EnableRemark = false;
                    }
                    // Both flags use the same case-insensitive match; a null SubComponentName
                    // becomes an empty string and never matches.
                    isReplacementService = bookingReviewModel.ServicePriceMatrixDetails.Any(x => (x.SubComponentName ?? string.Empty).ToLower() == "replacementmobility");
                    isDiagnosticService = bookingReviewModel.ServicePriceMatrixDetails.Any(x => (x.SubComponentName ?? string.Empty).ToLower() == "diagnosis");
                }

                // Runs even when the review fetch did not succeed. Exceptions from it are caught
                // by this method's catch block, because GetToDisplayPrice has no handler of its
                // own.
                await GetToDisplayPrice();
            }
            catch (Exception ex)
            {
                // Errors are logged with the action name and shown through the shared notification
                // component; the method does not rethrow.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }

        #region GetMetadataDiagnosisService
        /// <summary>
        /// Loads the "DiagnosisService" metadata list and maps each entry to a value/display-text
        /// pair for diagnostic service selection.
        /// </summary>
        protected async Task GetMetadataDiagnosisService()
        {
            try
            {
                MetaDataBaseModel metaDataBaseModel = new();
                metaDataBaseModel.PageName = PageName;
                metaDataBaseModel.ActionName = "Get";
                metaDataBaseModel.MetaDataName = "DiagnosisService";
                var apiresult = await metaDataService.GetByMetadataName<MetaDataModel>(metaDataBaseModel);
                if (apiresult.Succeeded)
                {
                    DiagnosisService = apiresult.Data;
                    // Appends without clearing diagnosticServiceTypeModel first, so a second call
                    // lists each entry twice.
                    foreach (var item in DiagnosisService)
                    {
                        diagnosticServiceTypeModel.Add(new DiagnosticServiceTypeModel { ServiceTypeValue = item.MetadataValue, ServiceTypeDisplayText = item.DisplayValue });
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetMetadataDiagnosisService");
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion GetMetadataDiagnosisService

        #region GetDiagnosticType
        /// <summary>
        /// This method is used to get the Diagnostic Type
        /// </summary>
        /// <returns></returns>
        protected async Task GetDiagnosticType()
        {
            // Loads the saved diagnosis services for the session's booking; the booking id is
            // passed both in the model and as a separate argument.
            var model = new BaseModel();
            try
            {
                model.Id = Convert.ToInt32(dynamicBookingPropertyModel.BookingId);
                model.PageName = PageName;
                model.ActionName = "GetDiagnosticType";
                var result = await BookingService.GetDiagnosisServiceList<DiagnosticServiceTypeResponseModel>(model, Convert.ToInt32(dynamicBookingPropertyModel.BookingId));
                if (result.Succeeded && result.Data != null)
                {
                    diagnosticServiceTypeResponse = result.Data;
                    // Copies the stored additional text into the request model so that an edit
                    // starts from the saved value.
                    diagnosticServiceTypeRequest.AdditionalText = diagnosticServiceTypeResponse.AdditionalText;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetDiagnosticType", JsonHelper.ToJson(new { model }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion GetDiagnosticType

        #region CompanySetting
        /// <summary>
        /// This method is used get company price detail
        /// </summary>
        /// <returns></returns>
        protected async Task GetToDisplayPrice()
        {
            // Decides whether prices are shown. If the settings call fails or returns no data,
            // gridColumnDisplay keeps its previous value, which is false on first load.
            var model = new BaseModel();
            IsClientManager = await LocalStorage.GetItemAsync<bool>("IsClientManager");
            CompanyId = await SessionStorage.GetItemAsync<int>("CompanyId");
            model.PageName = PageName;
            model.ActionName = "Get";
            var result = await CompanySettingService.CompanySettingById<CompanySettingResponseModel>(model, CompanyId);
            if (result.Succeeded && result.Data is not null)
            {

                CompanySettingResponse = result.Data;
                // Example: a user who is not a client manager always sees prices; a client manager
                // sees them only if IfShowPricesToClientManager is true, and a null value counts
                // as false.
                if (!IsClientManager 
                    || (CompanySettingResponse is not null && CompanySettingResponse.IfShowPricesToClientManager.GetValueOrDefault()))
                {
                    gridColumnDisplay = true;
                }


            }
        }
        #endregion CompanySetting

        #region BindAuthorizedUsers
        /// <summary>
        /// Reloads the booking's authorized users and puts the users marked for pickup or delivery
        /// first. It is called again after every save, delete or cancel, so the list reflects the
        /// server.
        /// </summary>
        protected async Task BindAuthorizedUsers()
        {
            try
            {
                LoaderForAuthUser = true;
                var model = new BaseModel
                {
                    PageName = PageName,
                    ActionName = "BindAuthorizedUsers"
                };
                var apiresult = await BookingAuthorizedUserService.GetByBookingId<BookingAuthorizedUserModel>(model, Convert.ToInt32(BookingId));
                bookingAuthorizedUserModels = apiresult.Data;
                // Descending on bools puts true before false. Example: A (pickup false, delivery
                // true), B (pickup true, delivery false), C (both false) sort as B, A, C.
                bookingAuthorizedUserModels = bookingAuthorizedUserModels.OrderByDescending(b => b.PickUp.GetValueOrDefault()).ThenByDescending(b => b.Delivery.GetValueOrDefault()).ToList();
                // An empty list hides the list view, so the page starts in add or edit mode for
                // the first user.
                if (bookingAuthorizedUserModels.Count() == 0)
                {
                    DisplayAllUser = false;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "BindAuthorizedUsers", JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }
        #endregion BindAuthorizedUsers

        #region UpdateAuthorizedUser
        /// <summary>
        /// Loads one user into the edit form. The source depends on the row's UserType, and the
        /// fetched record is then made to carry the row's own identity and flags.
        /// </summary>
        protected async Task UpdateAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                LoaderForAuthUser = true;
                BaseModel baseModel = new BaseModel();
                baseModel.PageName = PageName;
                baseModel.ActionName = "UpdateAuthorizedUser";
                IResult<BookingAuthorizedUserModel> apiresult;
                // For EMPLOYEE and MANAGER rows the lookup uses the booking's employee or manager
                // AspnetUserId, not the row's Id; all other types are loaded by the row Id.
                if (_bookingAuthorizedUserModel?.UserType == "EMPLOYEE")
                {
                    apiresult = await EmployeeService.ById<BookingAuthorizedUserModel>(baseModel, bookingReviewModel.EmployeeDetail.AspnetUserId);
                }
                else if (_bookingAuthorizedUserModel?.UserType == "MANAGER")
                {
                    apiresult = await ManagerService.GetById<BookingAuthorizedUserModel>(baseModel, bookingReviewModel.ManagerDetail.AspnetUserId);
                }
                else
                {
                    apiresult = await BookingAuthorizedUserService.GetById<BookingAuthorizedUserModel>(baseModel, _bookingAuthorizedUserModel.Id);
                }
                if (apiresult.Data != null && apiresult.Succeeded)
                {
                    bookingAuthorizedUserModel = apiresult.Data;
                    // These five values come from the list row, so a save afterwards uses the
                    // row's Id and type and keeps its pickup and delivery choices, whatever the
                    // source record holds.
                    bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                    bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                    bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                    bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                    bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                }

                // Removes the two-character prefix added on save. Example: "4915123456789" becomes
                // "15123456789", so the form shows only the number the user typed.
                bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel?.Mobile?.Trim()?.Substring(2);
                // Switches the panel to the single-user form.
                DisplayAllUser = false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "UpdateAuthorizedUser", JsonHelper.ToJson(new { _bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }
        #endregion UpdateAuthorizedUser

        #region AddAuthorizedUser
        /// <summary>
        /// Starts the form with a blank model whose Id is 0, which SaveUpdateAuthorizedUser treats
        /// as a new user.
        /// </summary>
        protected void AddAuthorizedUser()
        {
            bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
            DisplayAllUser = false;
        }
        #endregion AddAuthorizedUser

        #region SaveUpdateAuthorizedUser
        /// <summary>
        /// Saves the user in the form. Id 0 posts a new user; any other Id puts an update. Each
        /// failed check shows a localized message and returns, and the finally block still clears
        /// the loader.
        /// </summary>
        protected async Task SaveUpdateAuthorizedUser()
        {
            try
            {
                LoaderForAuthUser = true;
                Regex regEmail = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");
                bookingAuthorizedUserModel.BookingId = BookingId;
                // New users are checked in this order: name, mobile present, digits only, length,
                // email present, email format, ID dates, licence dates. The first failure stops
                // the save.
                if (bookingAuthorizedUserModel.Id == 0)
                {
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel?.UserName))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterName"]));
                        return;
                    }
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Mobile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterMobile"]));
                        return;
                    }
                    // Spaces and a leading "+" are rejected here, so a number must be entered
                    // without the country prefix.
                    if (!IsDigitsOnly(bookingAuthorizedUserModel.Mobile))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                        return;
                    }
                    // At least 9 digits: "12345678" is rejected and "123456789" passes. Both this
                    // check and the digits check use the "minPhoneLenght" message.
                    if (bookingAuthorizedUserModel.Mobile.Length < 9)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                        return;
                    }
                    if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Email))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterEmail"]));
                        return;
                    }
                    // The email is trimmed only for this match; the stored value is trimmed later
                    // by WhiteSpaceHelper.
                    if (!regEmail.IsMatch(bookingAuthorizedUserModel.Email.Trim()))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["validEmail"]));
                        return;
                    }
                    // Rejects an issue date later than the validity or control date; equal dates
                    // pass.
                    if (bookingAuthorizedUserModel.DateOfIdissue > bookingAuthorizedUserModel.IDvalidUntilDate)
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["idDateValidation"]));
                        return;
                    }
                    if (bookingAuthorizedUserModel.DateOfLicenseIssue > bookingAuthorizedUserModel.LicenseControlDate)
                    {
                        ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["licenseDateValidation"]));
                        return;
                    }
                    // The trimmed input is kept so that it can be put back if the save fails.
                    // Example: "15123456789" is sent as "4915123456789".
                    var enteredMobile = bookingAuthorizedUserModel.Mobile.Trim();
                    bookingAuthorizedUserModel.Mobile = (contryCode + enteredMobile);
                    bookingAuthorizedUserModel.UserType = "AUTHORIZEDUSER";
                    // WhiteSpaceHelper.RtrimLtrim returns the model that is then posted; the field
                    // is reassigned so the form shows the trimmed values.
                    bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                    var result = await BookingAuthorizedUserService.Post<int>(bookingAuthorizedUserModel);
                    // The returned new id is stored before the success check, so after a failure
                    // Id may hold whatever Data the failed result carried.
                    bookingAuthorizedUserModel.Id = result.Data;
                    if (result.Succeeded)
                    {
                        await BindAuthorizedUsers();
                        DisplayAllUser = true;
                    }
                    else
                    {
                        // Puts back the number without the prefix, so the form shows what the user
                        // typed and a retry does not add the prefix twice.
                        bookingAuthorizedUserModel.Mobile = enteredMobile;
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }

                }
                else
                {
                    // Only authorized-user and guest rows are validated on update; employee and
                    // manager rows go straight to the prefix and put. A null Mobile on those rows
                    // throws at Trim and is handled by the catch block.
                    if (bookingAuthorizedUserModel.UserType == "AUTHORIZEDUSER" || bookingAuthorizedUserModel.UserType == "GUESTAUTHORIZEDUSER")
                    {
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.UserName))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterName"]));
                            return;
                        }
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Mobile))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterMobile"]));
                            return;
                        }
                        if (!IsDigitsOnly(bookingAuthorizedUserModel.Mobile))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                            return;
                        }
                        if (bookingAuthorizedUserModel.Mobile.Length < 9)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["minPhoneLenght"]));
                            return;
                        }
                        if (string.IsNullOrEmpty(bookingAuthorizedUserModel.Email))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["enterEmail"]));
                            return;
                        }
                        if (!regEmail.IsMatch(bookingAuthorizedUserModel.Email.Trim()))
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["validEmail"]));
                            return;
                        }
                    }
                    // Same prefix step as for new users; the trimmed input is kept so the failure
                    // path can restore it.
                    var enteredMobile = bookingAuthorizedUserModel.Mobile.Trim();
                    bookingAuthorizedUserModel.Mobile = (contryCode + enteredMobile);
                    bookingAuthorizedUserModel = WhiteSpaceHelper.RtrimLtrim(bookingAuthorizedUserModel);
                    // The returned id replaces the model's Id only on success; the list is then
                    // reloaded and shown again.
                    var result = await BookingAuthorizedUserService.Put<int>(bookingAuthorizedUserModel);
                    if (result.Succeeded)
                    {
                        bookingAuthorizedUserModel.Id = result.Data;
                        await BindAuthorizedUsers();
                        DisplayAllUser = true;
                    }
                    else
                    {
                        bookingAuthorizedUserModel.Mobile = enteredMobile;
                        if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }

                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveUpdateAuthorizedUser", JsonHelper.ToJson(new { bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }
        #endregion SaveUpdateAuthorizedUser

        #region IsDigitsOnly
        /// <summary>
        /// This method is used validate digits only
        /// </summary>
        private bool IsDigitsOnly(string str)
        {
            // Returns true only when every character is an ASCII digit 0–9; an empty string
            // returns true, so callers check for empty input first.
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }
        #endregion IsDigitsOnly

        #region DeleteAuthorizedUser

        /// <summary>
        /// Only opens the confirmation dialog; nothing is deleted until the dialog answers through
        /// UserResponse.
        /// </summary>
        protected void DeleteAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                deleteAuthorizedUserModel = _bookingAuthorizedUserModel;
                LoaderForAuthUser = true;
                IsDeleteConfirmDialogVisible = true;
                // Created with this component as receiver, so the component re-renders after the
                // callback completes.
                UserResponse = EventCallback.Factory.Create<bool>(this, CancelAuthorizeUser);
                StateHasChanged();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "DeleteAuthorizedUser", JsonHelper.ToJson(new { deleteAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderForAuthUser = false;
            }
        }
        /// <summary>
        /// Receives the dialog's answer: true deletes deleteAuthorizedUserModel and reloads the
        /// list, false only closes the dialog.
        /// </summary>
        public async Task CancelAuthorizeUser(bool isConfirmed)
        {
            try
            {
                // The inner try lets a failed delete clear the user loader, while the outer
                // finally always hides the dialog.
                if (isConfirmed)
                {
                    try
                    {
                        LoaderForAuthUser = true;
                        deleteAuthorizedUserModel.PageName = PageName;
                        deleteAuthorizedUserModel.ActionName = "Delete";
                        var result = await BookingAuthorizedUserService.Delete<int>(deleteAuthorizedUserModel);
                        if (result.Succeeded)
                        {
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["deleteAuthorized"]));
                            await BindAuthorizedUsers();
                        }
                        else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                    }
                    catch (Exception ex)
                    {
                        Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CancelAuthorizeUser", JsonHelper.ToJson(new { deleteAuthorizedUserModel }));
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
                    }
                    finally
                    {
                        LoaderForAuthUser = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "CancelAuthorizeUser", JsonHelper.ToJson(new { deleteAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // The dialog closes on every answer and outcome, including errors.
                IsDeleteConfirmDialogVisible = false;
            }
        }
        #endregion DeleteAuthorizedUser

        #region CancelUpdate
        /// <summary>
        /// Discards the edit form by reloading users from the server, which also undoes local
        /// changes to list rows, and then shows the list.
        /// </summary>
        protected async Task CancelUpdate()
        {
            await BindAuthorizedUsers();
            DisplayAllUser = true;
        }
        #endregion CancelUpdate

        #region PickupDeliveryUser
        /// <summary>
        /// Accepts the current users only if at least one is marked for pickup and at least one for
        /// delivery; one user may fill both roles.
        /// </summary>
        protected void SetPickupDeliveryUser()
        {

            if (bookingAuthorizedUserModels.Where(b => b.PickUp.GetValueOrDefault()).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));
                return;
            }

            if (bookingAuthorizedUserModels.Where(b => b.Delivery.GetValueOrDefault()).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));
                return;
            }

            displayChangeAuthUser = "none";
            displayAuthUser = "block";
        }
        /// <summary>
        /// Reopens the user selection view.
        /// </summary>
        protected void changeUser()
        {
            displayChangeAuthUser = "block";
            displayAuthUser = "none";
        }
        #endregion PickupDeliveryUser

        #region PickupDeliveryAddress
        /// <summary>
        /// CallAddAddress.
        /// </summary>
        protected void CallAddAddress()
        {
            // Resets to new-address mode and picks the owner for the new address with the same
            // rules BindAddress uses to load addresses.
            AddressId = 0;
            // Employee takes priority; the manager is used only when the vehicle is flagged as
            // manager-owned (a null flag counts as not owned); otherwise the owner is empty.
            if (bookingReviewModel != null && bookingReviewModel.EmployeeDetail != null && !string.IsNullOrEmpty(bookingReviewModel.EmployeeDetail.AspnetUserId))
            {
                NewAddressAspNetUserId = bookingReviewModel.EmployeeDetail.AspnetUserId;
            }
            else if (bookingReviewModel != null && bookingReviewModel.ManagerDetail != null && !string.IsNullOrEmpty(bookingReviewModel.ManagerDetail.AspnetUserId)
                  && bookingReviewModel.CompanyVehicleDetail != null && bookingReviewModel.CompanyVehicleDetail.IsManagerOwnedCar != null && bookingReviewModel.CompanyVehicleDetail.IsManagerOwnedCar.GetValueOrDefault())
            {
                NewAddressAspNetUserId = bookingReviewModel.ManagerDetail.AspnetUserId;
            }
            else
            {
                NewAddressAspNetUserId = string.Empty;
            }
            // Opens the address form in place of the list.
            DisplayAddress = false;
        }
        /// <summary>
        /// BindAddress method to bind the addresses
        /// </summary>
        /// <returns></returns>
        protected async Task BindAddress()
        {
            // Reloads the address choices for whoever owns the booking and preselects the default
            // pickup and delivery addresses.
            try
            {
                LoaderAddrss = true;
                // Clears both selections first, so after a reload the only selected ids are those
                // coming from default addresses.
                createBookingModel.PickupAddressId = null;
                createBookingModel.DeliveryAddressId = null;
                BaseModel baseModel = new BaseModel();
                baseModel.PageName = PageName;
                baseModel.ActionName = "BindAddress";
                // The owner is chosen in the same order as in CallAddAddress: employee, manager
                // with a manager-owned car, otherwise the addresses stored for this booking.
                if (bookingReviewModel.EmployeeDetail != null && !string.IsNullOrEmpty(bookingReviewModel.EmployeeDetail.AspnetUserId))
                {
                    BookingBy = "Employee";
                    var apiresult = await EmployeeAddressService.ByCustomerId<ManagerAddressModel>(baseModel, bookingReviewModel.EmployeeDetail.AspnetUserId);
                    PickupAddressModel = apiresult.Data;
                    DeliveryAddressModel = apiresult.Data;
                    addressesListModel = apiresult.Data;
                    // Descending on nullable bools orders true, then false, then null.
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault.GetValueOrDefault()).ToList();
                }
                else if (bookingReviewModel != null && bookingReviewModel.ManagerDetail != null && !string.IsNullOrEmpty(bookingReviewModel.ManagerDetail.AspnetUserId)
                  && bookingReviewModel.CompanyVehicleDetail != null && bookingReviewModel.CompanyVehicleDetail.IsManagerOwnedCar != null && bookingReviewModel.CompanyVehicleDetail.IsManagerOwnedCar.GetValueOrDefault())
                {
                    BookingBy = "Manager";
                    var apiresult = await ManagerAddressService.GetByManagerId<ManagerAddressModel>(baseModel, bookingReviewModel.ManagerDetail.AspnetUserId);
                    PickupAddressModel = apiresult.Data;
                    DeliveryAddressModel = apiresult.Data;
                    addressesListModel = apiresult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault.GetValueOrDefault()).ToList();
                }
                else
                {
                    // Addresses for this case are looked up by booking, not by user.
                    BookingBy = "AuthorizedUser";
                    var apiresult = await AuthorizedAddressService.GetByBookingId<ManagerAddressModel>(baseModel, Convert.ToInt32(BookingId));
                    PickupAddressModel = apiresult.Data;
                    DeliveryAddressModel = apiresult.Data;
                    addressesListModel = apiresult.Data;
                    addressesSortListModel = addressesListModel.OrderByDescending(a => a.IsPickUpDefault).ThenByDescending(a => a.IsDeliveryDefault.GetValueOrDefault()).ToList();
                }
                // Passes the first default address, or null when none is flagged. With null, the
                // select methods clear every flag and leave the id cleared above.
                SelectPickUpAddress(PickupAddressModel?.Where(m => m.IsPickUpDefault.GetValueOrDefault())?.FirstOrDefault());
                SelectDeliveryAddress(DeliveryAddressModel?.Where(m => m.IsDeliveryDefault.GetValueOrDefault())?.FirstOrDefault());
                // With no addresses at all, the new-address form opens straight away, with the
                // owner set as in CallAddAddress.
                if (addressesListModel.Count() == 0)
                {
                    CallAddAddress();
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "BindAddress", JsonHelper.ToJson(new { BookingId, AspNetUserId, createBookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                LoaderAddrss = false;
            }
        }
        /// <summary>
        /// Makes pickupModel the only pickup default in PickupAddressModel and stores its id.
        /// Because the flags are cleared first, exactly one item is marked after a valid choice.
        /// </summary>
        protected void SelectPickUpAddress(ManagerAddressModel pickupModel)
        {
            try
            {
                // Clears the flag on every item first; when the lists share items, this also
                // changes the items in the delivery and sorted lists.
                PickupAddressModel.ForEach(m => m.IsPickUpDefault = false);
                if (pickupModel != null && pickupModel.Id > 0)
                {
                    createBookingModel.PickupAddressId = pickupModel.Id;
                    selectedPickupModel = pickupModel;
                    pickupModel.IsPickUpDefault = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectPickUpAddress", JsonHelper.ToJson(new { BookingId, AspNetUserId, createBookingModel, pickupModel, selectedPickupModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Same single-selection rule as SelectPickUpAddress, applied to the delivery list and
        /// DeliveryAddressModel.
        /// </summary>
        protected void SelectDeliveryAddress(ManagerAddressModel deliveryModel)
        {
            try
            {
                DeliveryAddressModel.ForEach(m => m.IsDeliveryDefault = false);
                if (deliveryModel != null && deliveryModel.Id > 0)
                {
                    createBookingModel.DeliveryAddressId = deliveryModel.Id;
                    selectedDropoffModel = deliveryModel;
                    deliveryModel.IsDeliveryDefault = true;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SelectDeliveryAddress", JsonHelper.ToJson(new { deliveryModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Opens the address form for an existing address id.
        /// </summary>
        protected void Edit(int Id)
        {
            AddressId = Id;
            DisplayAddress = false;
        }
        /// <summary>
        /// Closes the address form and reloads addresses, so a new or edited address appears and
        /// defaults are selected again.
        /// </summary>
        protected async Task Close()
        {
            await BindAddress();
            DisplayAddress = true;
        }
        /// <summary>
        /// Confirms the address choice: both addresses must be selected and both postcodes must
        /// pass CheckPostCode before the summary view is shown.
        /// </summary>
        protected async Task SetPickupDropOffAddress()
        {
            try
            {
                if (createBookingModel.PickupAddressId == null || createBookingModel.PickupAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                    return;
                }
                if (createBookingModel.DeliveryAddressId == null || createBookingModel.DeliveryAddressId == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                    return;
                }
                // A postcode that fails clears only that side's id, so the user must choose that
                // address again; the other selection is kept.
                if (!await CheckPostCode(selectedPickupModel.PostCode))
                {
                    createBookingModel.PickupAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongPickupPostcode"]));
                    return;
                }
                if (!await CheckPostCode(selectedDropoffModel.PostCode))
                {
                    createBookingModel.DeliveryAddressId = null;
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongDropoffPostcode"]));
                    return;
                }
                // Shows the confirmed-address summary in place of the list.
                displayAddresses = "none";
                changeAddress = "block";
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetPickupDropOffAddress", JsonHelper.ToJson(new { createBookingModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Returns from the summary to the address list without changing the selection.
        /// </summary>
        protected void changePikupDropAddress()
        {
            displayAddresses = "block";
            changeAddress = "none";
        }
        /// <summary>
        /// This method is used save Additional Information
        /// </summary>
        /// <returns></returns>
        protected async Task SaveRemark()
        {
            // Saves the remark as a JSON Patch on the booking. An empty remark sends nothing and
            // just closes the editor.
            var model = new PatchBaseModel();
            try
            {
                // The remark typed into the editor is bound to bookingReviewModel.Remarks, so this
                // checks the text being saved.
                if (!string.IsNullOrEmpty(bookingReviewModel.Remarks))
                {
                    RemarkLoader = true;
                    JsonPatchDocument<BookingReviewModel> req = new JsonPatchDocument<BookingReviewModel>();
                    // A single replace operation on Remarks, serialized with Newtonsoft into the
                    // patch body string.
                    req.Replace(e => e.Remarks, bookingReviewModel.Remarks);
                    var jsonRequestBody = JsonConvert.SerializeObject(req);
                    model.ActionName = "Patch";
                    model.PageName = PageName;
                    model.PatchRequestBody = jsonRequestBody;
                    // The patch is sent through BookingService.GarageAppointmentDateTime with the
                    // booking id, the same call AddUpdateAddressForDynamic uses for the address
                    // ids.
                    var result = await BookingService.GarageAppointmentDateTime<int>(model, Convert.ToInt32(BookingId));
                    if (result.Succeeded)
                    {
                        EnableRemark = false;
                        #region BookingInCartStatusUpdate
                        // After a successful save the booking's cart status is updated with
                        // "AddedAdditionalInfo"; the returned flag is not checked.
                        bool isUpdated = await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(PageName, Convert.ToInt32(BookingId), "AddedAdditionalInfo");
                        #endregion BookingInCartStatusUpdate  
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["addtionalInfo"]));

                    }
                    else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));

                }
                else
                {
                    // With nothing to save, the editor simply closes.
                    EnableRemark = false;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveRemark", JsonHelper.ToJson(new { model }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                RemarkLoader = false;
            }
        }
        /// <summary>
        /// Reopens the remark editor with the current text.
        /// </summary>
        protected void EditRemark()
        {
            EnableRemark = true;
        }
        #region SubmitCart
        /// <summary>
        /// Creates the order. For concierge bookings it first checks and saves both addresses; it
        /// then requires pickup and delivery users, posts the order and moves to the confirmation
        /// page. Every early return still runs the finally that clears Loader.
        /// </summary>
        protected async Task SubmitCart()
        {
            OrderModel orderModel = new();
            try
            {
                Loader = true;
                // Same concierge test as in OnInitializedAsync; other bookings skip all address
                // checks and the address patch.
                if (bookingReviewModel != null && bookingReviewModel.ServicePriceMatrixDetails != null && bookingReviewModel.ServicePriceMatrixDetails.Where(x => x.SubComponentName != null && x.SubComponentName.ToLower() == "concierge").Count() > 0)
                {
                    if (createBookingModel.PickupAddressId == null || createBookingModel.PickupAddressId == 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPickupAddress"]));
                        return;
                    }
                    if (createBookingModel.DeliveryAddressId == null || createBookingModel.DeliveryAddressId == 0)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryAddress"]));
                        return;
                    }
                    if (!await CheckPostCode(selectedPickupModel.PostCode))
                    {
                        createBookingModel.PickupAddressId = null;
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongPickupPostcode"]));
                        return;
                    }
                    if (!await CheckPostCode(selectedDropoffModel.PostCode))
                    {
                        createBookingModel.DeliveryAddressId = null;
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["wrongDropoffPostcode"]));
                        return;
                    }
                    // The addresses are saved on the booking before the order is created; if the
                    // patch fails, the order is not attempted.
                    await AddUpdateAddressForDynamic();
                    if (!IsAddressSaved)
                    {
                        return;
                    }
                }
                // Same pickup and delivery user rule as SetPickupDeliveryUser, checked again here
                // because the user may submit without confirming the selection.
                if (bookingAuthorizedUserModels.Where(b => b.PickUp.GetValueOrDefault()).Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));
                    return;
                }

                if (bookingAuthorizedUserModels.Where(b => b.Delivery.GetValueOrDefault()).Count() == 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));
                    return;
                }
                orderModel.BookingId = BookingId;
                orderModel.PageName = PageName;
                orderModel.ActionName = "CreateOrder";
                // The order is always created with "Pay Later" and WithOutConcierge set to true,
                // whatever services the booking holds.
                orderModel.PaymentMethod = "Pay Later";
                orderModel.WithOutConcierge = true;
                // The mileage comes from the session property read in OnInitializedAsync, not from
                // the review data.
                orderModel.MileageSelectedForBooking = dynamicBookingPropertyModel.EnteredMileage;
                orderModel = WhiteSpaceHelper.RtrimLtrim(orderModel);
                var result = await OrderService.CreateOrder<CreateOrderResponseModel>(orderModel);
                if (result.Succeeded)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForInfo(LocalizerComman["bookingCreated"]));
                    // Navigates away only after success; on failure the first server message is
                    // shown and the user stays on the page.
                    NavigationManager?.NavigateTo("/service-order-booked");
                }
                else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SaveRemark", JsonHelper.ToJson(new { orderModel }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                Loader = false;
            }
        }
        #endregion SubmitCart

        #region AddUpdateAddressForDynamic
        /// <summary>
        /// This method is used update the address value for dynamic
        /// </summary>
        /// <returns></returns>
        protected async Task AddUpdateAddressForDynamic()
        {
            // Patches the booking's pickup and delivery address ids and reports the outcome
            // through IsAddressSaved.
            var model = new PatchBaseModel();
            // Reset before the call, so an exception or a failed result leaves it false and
            // SubmitCart stops.
            IsAddressSaved = false;
            try
            {
                var req = new JsonPatchDocument<BookingModel>();
                // Two replace operations in one patch document, so both ids are sent in the same
                // request.
                req.Replace(e => e.PickupAddressId, createBookingModel.PickupAddressId);
                req.Replace(e => e.DeliveryAddressId, createBookingModel.DeliveryAddressId);
                var jsonRequestBody = JsonConvert.SerializeObject(req);
                model.ActionName = "Patch";
                model.PageName = PageName;
                model.PatchRequestBody = jsonRequestBody;
                var result = await BookingService.GarageAppointmentDateTime<int>(model, Convert.ToInt32(BookingId));
                // Only a non-null successful result counts as saved; otherwise the first server
                // message, if any, is shown.
                if (result != null && result.Succeeded)
                    IsAddressSaved = true;
                else if (result != null && result.Messages.Count > 0)
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "AddUpdateAddressForDynamic", JsonHelper.ToJson(new { createBookingModel }));
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion AddUpdateAddressForDynamic

        #region CheckPostCode
        /// <summary>
        /// This method is used check valid postcode or not
        /// </summary>
        /// <param name="postCode"></param>
        /// <returns></returns>
        private async Task<bool> CheckPostCode(string postCode)
        {
            // Returns true only when the postcode lookup succeeds and returns data with
            // IswithConcierge set to true; no data, a null flag, a failed result or an exception
            // all give false.
            BaseModel baseModel = new BaseModel();
            try
            {
                LoaderAddrss = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = "CheckPostCode";
                // The lookup is called with the fixed "B2B" argument as well as the postcode.
                var apiresult = await AddressService.GetByPostCodeActive<DefaultPostalCodeModel>(baseModel, postCode, "B2B");
                if (apiresult != null && apiresult.Succeeded && apiresult.Data != null)
                {
                    // A null IswithConcierge counts as false, so the address is rejected.
                    if (apiresult.Data.IswithConcierge != null && apiresult.Data.IswithConcierge.GetValueOrDefault())
                    {
                        return true;
                    }
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "GetCityStateCountryFromPostCode", JsonHelper.ToJson(new { PostCode = postCode }));
                // An exception is logged but not shown to the user; callers show their own
                // wrong-postcode message instead.
                return false;
            }
            finally
            {
                LoaderAddrss = false;
            }
        }
        #endregion CheckPostCode

        #region SetERPOrder

        /// <summary>
        /// This method is used to update the ERPOrderID
        /// </summary>
        /// <returns></returns>
        protected async Task SetERPOrder()
        {
            // Saves the ERPOrderId typed into createBookingModel as a JSON Patch through the
            // generic Patch call on the booking endpoint, using the booking id as a string.
            var model = new PatchBaseModel();
            try
            {
                createBookingModel.ERPOrderId = createBookingModel.ERPOrderId;
                var req = new JsonPatchDocument<BookingModel>();
                // Trims the whole model before the value is read, so the patch carries the trimmed
                // ERPOrderId.
                createBookingModel = WhiteSpaceHelper.RtrimLtrim(createBookingModel);
                req.Replace(e => e.ERPOrderId, createBookingModel.ERPOrderId);
                var jsonRequestBody = JsonConvert.SerializeObject(req);
                model.ActionName = "Patch";
                model.PageName = PageName;
                model.PatchRequestBody = jsonRequestBody;
                // The result is not checked; the view goes back to read-only whether or not the
                // patch succeeded.
                var result = await ApiServices.Patch<int>(ApiConstants.Booking.PatchBooking, model, BookingId.ToString());
                displayOrderNumber = "none";
                changeDisplayOrderNumber = "block";
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "SetERPOrder", JsonHelper.ToJson(new { model }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }

        /// <summary>
        /// Opens the ERPOrderId editor.
        /// </summary>
        protected void changeERPOrder()
        {
            displayOrderNumber = "block";
            changeDisplayOrderNumber = "none";
        }
        #endregion SetERPOrder



        #endregion PickupDeliveryAddress
    }
}
