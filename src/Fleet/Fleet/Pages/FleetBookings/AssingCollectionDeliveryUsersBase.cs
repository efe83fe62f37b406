/*
 * Drives a Blazor form that adds a person to a booking for collection and delivery, or edits one
 * already there. OnInitializedAsync sets up helpers, loads ID card types from metadata and then
 * calls Load. Load reads an existing person's details from the employee, manager or
 * authorized-user service, chosen by the user type. SaveUpdateAuthorizedUser validates the form,
 * prefixes the country code to the mobile number, posts or puts the record, and hands control back
 * to the parent through CloseAuthorizedUser. ViewModel holds the form state, its busy flag and its
 * lookup lists across all these steps.
 */
using Application.Models;
using Azure;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.JsonPatch.Internal;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Telerik.Blazor.Components;
using BaseModel = Application.Models.BaseModel;

namespace Fleet.Pages.FleetBookings
{
    public class AssingCollectionDeliveryUsersBase : ComponentBase
    {
        /// <summary>
        /// Bound to the current ViewModel.BookingAuthorizedUser instance, so it is rebuilt whenever
        /// that object is replaced.
        /// </summary>
        protected EditContext editContext;

        [Inject]
        public IBookingService BookingService { get; set; }

        [Inject]
        IManagerService ManagerService { get; set; }

        [Inject]
        IMetaDataService MetaDataService { get; set; }


        [Inject]
        IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; }

        [Inject]
        private ILogger<AssingCollectionDeliveryUsersBase> Logger { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        IStringLocalizer<Resources.Common.ResourceCommon> Localizer { get; set; }

        [Inject]

        IEmployeeService EmployeeService { get; set; }

        /// <summary>
        /// Not injected but built from Localizer in OnInitializedAsync; every catch block uses it
        /// to build its error message.
        /// </summary>
        DisplayHelper DisplayHelper { get; set; }

        /// <summary>
        /// Must be set by the parent: Load reads User.Id straight away. An Id above zero opens the
        /// form in update mode, and its UserType chooses which service loads the details.
        /// </summary>
        [Parameter]

        public BookingAuthorizedUserModel User { get; set; }

        [Parameter]

        public bool? IsManagerOwnedCar { get; set; }

        [Parameter]

        public string BookingId { get; set; }

        /// <summary>
        /// Passed to the employee service, and to nothing else here, when User.UserType is
        /// EMPLOYEE; ManagerAspnetUserId plays the same part for MANAGER.
        /// </summary>
        [Parameter]

        public string EmployeeAspnetUserId { get; set; }

        [Parameter]

        public string ManagerAspnetUserId { get; set; }

        /// <summary>
        /// Raised after a successful save and by Close, so the parent can hide the form or reload.
        /// </summary>
        [Parameter]

        public EventCallback CloseAuthorizedUser { get; set; }

        [Parameter]
        public bool? IsReplacementMobilityServiceSelected { get; set; }
        [Parameter]
        public bool IsNWC { get; set; }

        /// <summary>
        /// When true, a save asks the server to send an update notification with an encoded section
        /// name.
        /// </summary>
        [Parameter]
        public bool BookingUpdation { get; set; }



        /// <summary>
        /// Shared form state: the edited person, lookup lists, page header, editability and the
        /// Loader flag that marks a call in progress.
        /// </summary>
        public AssingCollectionDeliveryUsersView ViewModel = new AssingCollectionDeliveryUsersView();

        /// <summary>
        /// Reused by Load to carry the page and action names to the employee, manager and
        /// authorized-user services.
        /// </summary>
        BaseModel baseModel = new BaseModel();
        /// <summary>
        /// Order matters here. DisplayHelper must exist before any catch block runs. ID types are
        /// fetched before Load replaces the edited person.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            DisplayHelper = new DisplayHelper(Localizer);
            // Gives the form a context for its first render: Blazor can render while the awaits
            // below are still pending.
            editContext = new EditContext(ViewModel.BookingAuthorizedUser);
            // The country code dictionary has one entry, so the form offers one choice.
            ViewModel.ContryCodes = new Dictionary<string, string> { { "+49", "49" } };
            StaticData.GetDriverLicenseClasses(ViewModel.DriverLicenseClasses);
            // Runs before Load finishes, so the ID type list is filled before the loaded person is
            // shown.
            await IDCardTypes();
            await Load();
        }
        /// <summary>
        /// In update mode this replaces ViewModel.BookingAuthorizedUser with fetched data. For a
        /// new person (Id zero or less) it keeps the blank model and only rebuilds the edit
        /// context. Any exception is logged with the parameters and shown as a generic message.
        /// </summary>
        public async Task Load()
        {
            try
            {
                ViewModel.Loader = true;


                // User.Id zero or less means a new person, so no lookup is done and the default
                // header is kept.
                if (User.Id > 0)
                {
                    baseModel.PageName = ViewModel.PageName;
                    baseModel.ActionName = nameof(Load);
                    ViewModel.PageHeader = "update-authorized-user";
                    // Employees and managers are fetched by their ASP.NET user id from their own
                    // services; every other type is fetched by User.Id from the authorized-user
                    // service.
                    IResult<BookingAuthorizedUserModel> response;
                    if (User.UserType == StaticData.UserType.EMPLOYEE)
                    {
                        response = await EmployeeService.ById<BookingAuthorizedUserModel>(baseModel, EmployeeAspnetUserId);
                    }
                    else if (User.UserType == StaticData.UserType.MANAGER)
                    {
                        response = await ManagerService.GetById<BookingAuthorizedUserModel>(baseModel, ManagerAspnetUserId);
                    }
                    else
                    {
                        response = await BookingAuthorizedUserService.GetById<BookingAuthorizedUserModel>(baseModel, User.Id);
                    }

                    // On a failed or empty response the blank model stays, so the form opens empty
                    // even in update mode.
                    if (response.Data != null && response.Succeeded)
                    {
                        ViewModel.BookingAuthorizedUser = response.Data;
                        //NOTE: Mapping Old Data
                        ViewModel.BookingAuthorizedUser.UserType = User.UserType;
                        ViewModel.BookingAuthorizedUser.UserName = User.UserName;
                        // The fetched record comes from another service, so its own fields are
                        // overwritten by the booking's values. Setting Id to User.Id, which is
                        // above zero here, sends a later save down the Put branch.
                        ViewModel.BookingAuthorizedUser.Id = User.Id;
                        ViewModel.BookingAuthorizedUser.PickUp = User.PickUp;
                        ViewModel.BookingAuthorizedUser.Delivery = User.Delivery;
                        // Employees and managers are shown read-only under a different header;
                        // only free-form authorized users can be edited.
                        if (ViewModel.BookingAuthorizedUser?.UserType == StaticData.UserType.EMPLOYEE || ViewModel.BookingAuthorizedUser?.UserType == StaticData.UserType.MANAGER)
                        {
                            ViewModel.IsFormEditatble = false;
                            ViewModel.PageHeader = "update-assigned-user";
                        }

                        // The stored number carries the country code in front, so the first two
                        // characters are dropped after trimming. For example "491701234567"
                        // becomes "1701234567". Save puts ViewModel.contryCode back in front.
                        ViewModel.BookingAuthorizedUser.Mobile = ViewModel.BookingAuthorizedUser.Mobile?.Trim()?.Substring(2);
                    }
                }

                // Rebuilt because the model object may have been replaced above; the old context
                // would track the discarded instance.
                editContext = new EditContext(ViewModel.BookingAuthorizedUser);
            }
            catch (Exception exception)
            {
                // Logs the parameters and the current model as JSON so the failing state can be
                // reproduced.
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), JsonHelper.ToJson(new { this.IsManagerOwnedCar, this.User, this.BookingId, ViewModel.BookingAuthorizedUser }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                // Clears the busy flag on every path, including after an exception.
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Nothing happens until ValidateUserInputes passes; it shows the first failing message
        /// itself. A person with Id zero is posted and one with an Id is put. Success shows a
        /// message and closes the form; failure restores the mobile number and shows the server's
        /// first message.
        /// </summary>
        protected async Task SaveUpdateAuthorizedUser()
        {
            try
            {
                if (ValidateUserInputes())
                {
                    ViewModel.Loader = true;
                    // Convert.ToInt32 gives 0 for a null BookingId. A non-numeric id throws, and
                    // the catch below handles it.
                    ViewModel.BookingAuthorizedUser.BookingId = Convert.ToInt32(BookingId);
                    // send mail notification
                    if (BookingUpdation)
                    {
                        // The section name is encoded before it is sent along with the update
                        // notification flag.
                        ViewModel.BookingAuthorizedUser.SendUpdateNotification = true;
                        ViewModel.BookingAuthorizedUser.SectionName = CommonMethod.EnCodeString("User detail for Drop and Pick-up");
                    }
                    // Id zero means no record exists yet; Load sets a positive Id for every
                    // existing person.
                    if (ViewModel.BookingAuthorizedUser.Id == 0)
                    {
                        var mobile = ViewModel.BookingAuthorizedUser.Mobile;
                        // The untrimmed value is kept in mobile so it can be restored if the save
                        // fails. With contryCode "49" and input "1701234567", the server receives
                        // "491701234567".
                        ViewModel.BookingAuthorizedUser.Mobile = ViewModel.contryCode + ViewModel.BookingAuthorizedUser.Mobile.Trim();
                        // A newly added person is always stored as an authorized user, whatever
                        // UserType the model held.
                        ViewModel.BookingAuthorizedUser.UserType = "AUTHORIZEDUSER";
                        var response = await BookingAuthorizedUserService.Post<int>(ViewModel.BookingAuthorizedUser);
                        ViewModel.BookingAuthorizedUser.Id = response.Data;
                        if (response.Succeeded)
                        {
                            // Only for new persons: marks the booking as having gained an
                            // authorized user before the form closes.
                            await new CommonAPIServiceCallMethod(BookingService).BookingInCartStatusUpdate(ViewModel.PageName, Convert.ToInt32(BookingId), "AddedAuthUser");
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["addAuthorizedUser"]));
                            // Awaited last, so the parent only reacts once the save and the status
                            // update have finished.
                            await CloseAuthorizedUser.InvokeAsync();

                        }
                        else
                        {
                            // Puts back the number without its country code, so a second save
                            // attempt does not add the prefix twice.
                            ViewModel.BookingAuthorizedUser.Mobile = mobile;
                            if (response != null && !response.Succeeded && response.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                            }
                        }
                    }
                    else
                    {

                        var mobile = ViewModel.BookingAuthorizedUser.Mobile;
                        ViewModel.BookingAuthorizedUser.Mobile = ViewModel.contryCode + ViewModel.BookingAuthorizedUser.Mobile.Trim();
                        // The update sends the same prefixed mobile format as the insert; the Put
                        // result carries the record id.
                        var response = await BookingAuthorizedUserService.Put<int>(ViewModel.BookingAuthorizedUser);
                        if (response.Succeeded)
                        {
                            // The Id is only replaced when the update succeeded.
                            ViewModel.BookingAuthorizedUser.Id = response.Data;
                            ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(Localizer["updateAuthorizedUser"]));
                            await CloseAuthorizedUser.InvokeAsync();

                        }
                        else
                        {
                            // Restores the form's local number on failure, for the same reason as
                            // in the insert branch.
                            ViewModel.BookingAuthorizedUser.Mobile = mobile;
                            if (response.Messages != null && response.Messages.Count > 0)
                            {
                                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(response.Messages[0]));
                            }
                        }
                    }

                }
            }
            catch (Exception exception)
            {
                // Logs the booking id and the model, including the prefixed mobile if the failure
                // happened after prefixing.
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SaveUpdateAuthorizedUser), JsonHelper.ToJson(new { this.BookingId, this.IsManagerOwnedCar, ViewModel.BookingAuthorizedUser }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure, showing one localized
        /// message. It runs before the country code is added, so lengths count only the local
        /// number.
        /// </summary>
        bool ValidateUserInputes()
        {

            // Requires a non-empty local part, one @, and a domain of dot-separated labels made of
            // letters, digits and hyphens; the email is trimmed before matching.
            Regex regexEmail = new Regex(@"^[a-zA-Z0-9.!#$%&'*+/=?^_`{|}~-]+@[a-zA-Z0-9-]+(?:\.[a-zA-Z0-9-]+)*$");

            if (String.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.UserName))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enterName"]));
                return false;
            }
            if (String.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.Mobile))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enterMobile"]));
                return false;
            }
            // A non-digit character shows the same localized message key as the length check
            // below.
            if (!CommonMethod.IsDigitsOnly(ViewModel.BookingAuthorizedUser.Mobile))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["minPhoneLenght"]));
                return false;
            }
            // Nine digits is the minimum: "12345678" fails and "123456789" passes.
            if (ViewModel.BookingAuthorizedUser.Mobile.Length < 9)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["minPhoneLenght"]));
                return false;
            }
            if (String.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.Email))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enterEmail"]));
                return false;
            }
            // Only the trimmed email is matched; the stored value keeps any spaces.
            if (!regexEmail.IsMatch(ViewModel.BookingAuthorizedUser.Email.Trim()))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["validEmail"]));
                return false;
            }

            // Date order is only checked when both dates are set. An issue date equal to the
            // valid-until date passes here.
            if (ViewModel.BookingAuthorizedUser.DateOfIdissue != null && ViewModel.BookingAuthorizedUser.IDvalidUntilDate != null)
            {
                if (ViewModel.BookingAuthorizedUser.DateOfIdissue > ViewModel.BookingAuthorizedUser.IDvalidUntilDate)
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["idDateValidation"]));
                    return false;
                }
            }
            // As with the ID dates, an issue date equal to the control date passes; only a later
            // issue date is rejected.
            if (ViewModel.BookingAuthorizedUser.DateOfLicenseIssue != null && ViewModel.BookingAuthorizedUser.LicenseControlDate != null)
            {
                if (ViewModel.BookingAuthorizedUser.DateOfLicenseIssue > ViewModel.BookingAuthorizedUser.LicenseControlDate)
                {
                    ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["licenseDateValidation"]));
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Stricter licence checks, stopping at the first failure. The number must be eleven
        /// characters and the issue date must be set and not after today (UTC). The class is
        /// required, a set control date must not be past, and it must fall strictly after the issue
        /// date.
        /// </summary>
        bool ValidateUsersDrivingLicenseInputes()
        {
            // Matches exactly eleven characters from the given ranges, anchored at both ends.
            Regex regexDriveLicenseNumber11Alphanumeric = new Regex("^[A-z0-9]{11}$");

            if (string.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.DrivingLicenceNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-driver-license-number"]));
                return false;
            }

            if (!regexDriveLicenseNumber11Alphanumeric.IsMatch(ViewModel.BookingAuthorizedUser.DrivingLicenceNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-valid-driver-license-number"]));
                return false;
            }
            // A missing issue date fails here, so the later checks that test it for null always
            // see a value.
            if (!ViewModel.BookingAuthorizedUser.DateOfLicenseIssue.HasValue)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-driver-license-date-of-issue"]));
                return false;
            }
            else if (ViewModel.BookingAuthorizedUser.DateOfLicenseIssue > DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-valid-driver-license-date-of-issue"]));
                return false;
            }


            if (string.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.LicenseClass))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-driver-license-class"]));
                return false;
            }
            // Compared with today's UTC date, so a control date of today still passes.
            if (ViewModel.BookingAuthorizedUser.LicenseControlDate != null &&
                ViewModel.BookingAuthorizedUser.LicenseControlDate < DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["driver-license-is-expried"]));
                return false;
            }

            if ((ViewModel.BookingAuthorizedUser.DateOfLicenseIssue != null
                && ViewModel.BookingAuthorizedUser.LicenseControlDate != null) &&
                ViewModel.BookingAuthorizedUser.DateOfLicenseIssue > ViewModel.BookingAuthorizedUser.LicenseControlDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["licenseDateValidation"]));
                return false;
            }
            // Unlike ValidateUserInputes, this rejects an issue date equal to the control date.
            if ((ViewModel.BookingAuthorizedUser.DateOfLicenseIssue != null
                && ViewModel.BookingAuthorizedUser.LicenseControlDate != null) &&
                ViewModel.BookingAuthorizedUser.DateOfLicenseIssue == ViewModel.BookingAuthorizedUser.LicenseControlDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["driver-licesne-date-of-issue-and-license-control-date-should-not-be-same-date"]));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks the ID document in order: type, number, a per-type number format, place of issue,
        /// an issue date not after today, and a valid-until date not past and strictly after issue.
        /// It stops at the first failure.
        /// </summary>
        bool ValidateUsersIdentityCardInputes()
        {
            Regex regexDriveLicenseNumber11Alphanumeric = new Regex("^[A-z0-9]{11}$");
            Regex regexPassportNumber9Alphanumeric = new Regex("^[A-z0-9]{9}$");
            Regex regexIdentityCardNumber9Alphanumeric = new Regex("^[A-z0-9]{9}$");

            if (string.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.IDtype))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["select-id-card-type"]));
                return false;
            }

            if (string.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-id-card-number"]));
                return false;
            }
            // Only the three listed ID types get a format check: eleven characters for a driving
            // licence, nine for an identity card or passport. Other types pass with any non-empty
            // number.
            if (ViewModel.BookingAuthorizedUser.IDtype == StaticData.IDCardTypes.DrivingLicense &&
                !regexDriveLicenseNumber11Alphanumeric.IsMatch(ViewModel.BookingAuthorizedUser.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-valid-driver-license-number"]));
                return false;
            }
            if (ViewModel.BookingAuthorizedUser.IDtype == StaticData.IDCardTypes.IdentityCard &&
                !regexIdentityCardNumber9Alphanumeric.IsMatch(ViewModel.BookingAuthorizedUser.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-valid-identity-card-number"]));
                return false;
            }
            if (ViewModel.BookingAuthorizedUser.IDtype == StaticData.IDCardTypes.Passport &&
                !regexPassportNumber9Alphanumeric.IsMatch(ViewModel.BookingAuthorizedUser.IDcardNumber))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-valid-passport-number"]));
                return false;
            }

            // The place of issue is required whatever the ID type.
            if (string.IsNullOrEmpty(ViewModel.BookingAuthorizedUser.PlaceOfIssue))
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-id-card-place-of-issue"]));
                return false;
            }
            if (ViewModel.BookingAuthorizedUser.DateOfIdissue == null)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-id-card-date-of-issue"]));
                return false;
            }
            else if (ViewModel.BookingAuthorizedUser.DateOfIdissue > DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(Localizer["enter-valid-id-card-date-of-issue"]));
                return false;
            }
            // Like the licence control date, a valid-until date of today (UTC) is accepted.
            if (ViewModel.BookingAuthorizedUser.IDvalidUntilDate != null &&
                ViewModel.BookingAuthorizedUser.IDvalidUntilDate < DateTime.UtcNow.Date)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["id-card-valid-unitl-date-is-expried"]));
                return false;
            }
            if ((ViewModel.BookingAuthorizedUser.DateOfIdissue != null
                && ViewModel.BookingAuthorizedUser.IDvalidUntilDate != null) &&
                ViewModel.BookingAuthorizedUser.DateOfIdissue > ViewModel.BookingAuthorizedUser.IDvalidUntilDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["idDateValidation"]));
                return false;
            }
            // Issue and valid-until on the same day is rejected, which ValidateUserInputes allows.
            if ((ViewModel.BookingAuthorizedUser.DateOfIdissue != null && ViewModel.BookingAuthorizedUser.IDvalidUntilDate != null) &&
                ViewModel.BookingAuthorizedUser.DateOfIdissue == ViewModel.BookingAuthorizedUser.IDvalidUntilDate)
            {
                ValueStateManagement?.NotificationComponent.Show(DisplayHelper.DisplayMessageForValidation(Localizer["id-card-date-of-issue-and-valid-until-date-should-not-be-same-date"]));
                return false;
            }

            return true;
        }
        /// <summary>
        /// Closes without saving. Exceptions thrown by the parent's callback are caught, logged and
        /// shown here instead of reaching the renderer.
        /// </summary>
        protected async Task Close()
        {
            try
            {
                await CloseAuthorizedUser.InvokeAsync();
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(CloseAuthorizedUser), JsonHelper.ToJson(new { this.BookingId, ViewModel.BookingAuthorizedUser }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }
        /// <summary>
        /// Fills ViewModel.IDTypes from the metadata service. On an exception the list keeps its
        /// earlier value and a generic message is shown.
        /// </summary>
        public async Task IDCardTypes()
        {
            try
            {
                MetaDataBaseModel iDCardTypeBasModel = new MetaDataBaseModel();
                iDCardTypeBasModel.PageName = ViewModel.PageName;
                iDCardTypeBasModel.ActionName = nameof(IDCardTypes);
                // The metadata name chooses which lookup list the service returns; here it is the
                // ID type list.
                iDCardTypeBasModel.MetaDataName = MetaDataNameConstant.IDType;
                var response = await MetaDataService.GetByMetadataName<MetaDataModel>(iDCardTypeBasModel);
                // Stores the response data without checking Succeeded.
                ViewModel.IDTypes = response.Data;
            }
            catch (Exception exception)
            {
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(IDCardTypes), JsonHelper.ToJson(new { ViewModel.IDTypes }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());

            }
        }
    }
}
