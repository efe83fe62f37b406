/*
 * Backs a Blazor component that shows and edits the authorized users of one booking, passed in as
 * BookingResponceModel. It switches between a read-only overview and an edit mode through
 * overviewEdit, and inside edit mode between the user list and a single-user form through
 * DisplayAllUser. BindAuthorizedUsers loads the list for the booking, and UpdateAuthorizedUser
 * fills the form from the employee, manager or authorized-user service depending on the row's
 * UserType. onAuthSave leaves edit mode only when the list holds at least one pick-up user and one
 * delivery user. Service failures are logged and shown through the shared notification component,
 * and AuthLoader is cleared in finally either way.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Services.Interface;
using Infrastructure.Wrapper;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Fleet.Pages.Component
{
    public class AuthorizedUserDetailsBase : ComponentBase
    {
        protected bool AuthLoader;
        private string PageName = "AuthorizedUserDetails";
        /// <summary>
        /// True shows the overview; onAuthChange sets it to false, and onAuthSave (after
        /// validation) or onAuthClose set it back to true.
        /// </summary>
        protected bool overviewEdit = true;
        protected List<BookingAuthorizedUserModel> bookingAuthorizedUserModels = new List<BookingAuthorizedUserModel>();
        protected BookingAuthorizedUserModel bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
        protected BookingAuthorizedUserModel deleteAuthorizedUserModel = new BookingAuthorizedUserModel();
        /// <summary>
        /// True shows the list of authorized users; false shows the form bound to
        /// bookingAuthorizedUserModel.
        /// </summary>
        protected bool DisplayAllUser = true;
        /// <summary>
        /// Shared by every service call here; PageName and ActionName are overwritten just before
        /// each call so the request names the current action.
        /// </summary>
        private BaseModel baseModel = new BaseModel();

        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private IManagerService ManagerService { get; set; }
        [Inject]
        public ILogger<AuthorizedUserDetailsBase> Logger { get; set; }
        [Inject]
        private IStringLocalizer<Resources.Common.ResourceCommon> LocalizerComman { get; set; }
        [Inject]
        private IBookingAuthorizedUserService BookingAuthorizedUserService { get; set; }
        [Inject]
        private IEmployeeService EmployeeService { get; set; }
        [Inject]
        public StateManagement.GlobalValueState ValueStateManagement { get; set; }

        [Parameter]
        public BookingModel BookingResponceModel { get; set; }
        [Parameter]
        public bool IsNWC { get; set; }
        [Parameter]
        public bool Dynamic { get; set; }
        /// <summary>
        /// Nullable: it stays null when the booking or its ServicePriceMatrixDetails is null,
        /// otherwise it is true only if some entry has SubComponentName "ReplacementMobility".
        /// </summary>
        protected bool? IsReplacementMobilityServiceSelected { get; set; }
        private Helper.DisplayHelper DisplayHelper { get; set; }

        protected override async Task OnInitializedAsync()
        {
            DisplayHelper = new Helper.DisplayHelper(LocalizerComman);
            // OnParametersSet repeats this check whenever a new booking arrives, so the flag
            // follows the current parameter.
            CheckReplacementMobilityServiceSelected();

        }
        protected override void OnParametersSet()
        {
            BookingResponceModel = this.BookingResponceModel;
            if (BookingResponceModel != null)
            {
                CheckReplacementMobilityServiceSelected();
            }
        }

        private void CheckReplacementMobilityServiceSelected()
        {
            IsReplacementMobilityServiceSelected = BookingResponceModel?.ServicePriceMatrixDetails?.Any(x => x.SubComponentName == "ReplacementMobility");
        }


        /// <summary>
        /// The list is loaded before edit mode opens, so edit mode starts from the stored users.
        /// </summary>
        protected async Task onAuthChange()
        {
            await BindAuthorizedUsers();
            overviewEdit = false;
        }

        #region 

        protected async Task BindAuthorizedUsers()
        {
            try
            {
                AuthLoader = true;
                baseModel.PageName = PageName;
                baseModel.ActionName = nameof(BindAuthorizedUsers);

                var Data = await BookingAuthorizedUserService.GetByBookingId<BookingAuthorizedUserModel>(baseModel, BookingResponceModel.Id);
                bookingAuthorizedUserModels = Data.Data;
                // Pick-up users come first, then delivery users among ties, with null flags
                // treated as false; e.g. A(pick-up), B(delivery), C(neither) come out as A, B, C.
                bookingAuthorizedUserModels = bookingAuthorizedUserModels.OrderByDescending(b => b.PickUp ?? false).ThenByDescending(b => b.Delivery ?? false).ToList();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                    nameof(BindAuthorizedUsers), Fleet.Helper.JsonHelper.ToJson(new { Id = BookingResponceModel.Id }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and on failure, so the loader never stays on after an exception.
                AuthLoader = false;
            }
        }

        protected async Task UpdateAuthorizedUser(BookingAuthorizedUserModel _bookingAuthorizedUserModel)
        {
            try
            {
                AuthLoader = true;
                // Switches to the form before loading, so the form shows while the data arrives.
                DisplayAllUser = false;
                baseModel.PageName = PageName;
                baseModel.ActionName = nameof(UpdateAuthorizedUser);

                IResult<BookingAuthorizedUserModel> result = null;
                // EMPLOYEE and MANAGER rows are looked up by the booking's own user ids, not by
                // the row's Id; any other type is fetched by the row's Id.
                if (_bookingAuthorizedUserModel?.UserType == "EMPLOYEE")
                {
                    result = await EmployeeService.ById<BookingAuthorizedUserModel>(baseModel, BookingResponceModel.AspnetUserId);
                }
                else if (_bookingAuthorizedUserModel?.UserType == "MANAGER")
                {
                    result = await ManagerService.GetById<BookingAuthorizedUserModel>(baseModel, BookingResponceModel.ManagerAspnetUserId);

                }
                else
                {
                    result = await BookingAuthorizedUserService.GetById<BookingAuthorizedUserModel>(baseModel, _bookingAuthorizedUserModel.Id);

                }
                // On success the fetched details are kept, but type, name, Id and flags are copied
                // from the clicked row so the form matches the list entry.
                if (result.Data != null && result.Succeeded)
                {
                    bookingAuthorizedUserModel = result.Data;
                    bookingAuthorizedUserModel.UserType = _bookingAuthorizedUserModel.UserType;
                    bookingAuthorizedUserModel.UserName = _bookingAuthorizedUserModel.UserName;
                    bookingAuthorizedUserModel.Id = _bookingAuthorizedUserModel.Id;
                    bookingAuthorizedUserModel.PickUp = _bookingAuthorizedUserModel.PickUp;
                    bookingAuthorizedUserModel.Delivery = _bookingAuthorizedUserModel.Delivery;
                }
                // Drops the first two characters of the trimmed number, e.g. " 449876" becomes
                // "9876"; a number shorter than two characters throws and ends in the catch block.
                bookingAuthorizedUserModel.Mobile = bookingAuthorizedUserModel?.Mobile?.Trim()?.Substring(2);
            }
            catch (Exception ex)
            {

                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel,
                   nameof(UpdateAuthorizedUser), Fleet.Helper.JsonHelper.ToJson(new { _bookingAuthorizedUserModel = _bookingAuthorizedUserModel }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                AuthLoader = false;
            }

        }
        protected void AddAuthorizedUser()
        {
            // A new empty model makes the form open blank for a new user.
            bookingAuthorizedUserModel = new BookingAuthorizedUserModel();
            DisplayAllUser = false;

        }

        protected async Task CancelUpdate()
        {
            // Reloading from the service discards any flag changes held only in the in-memory
            // list.
            await BindAuthorizedUsers();
            DisplayAllUser = true;
        }

        protected void onAuthSave()
        {
            // Checks the in-memory list, not the form; an empty list fails here, and a null flag
            // counts as not set.
            if (bookingAuthorizedUserModels.Where(b => b.PickUp ?? false).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectPikupuUser"]));
                return;
            }
            if (bookingAuthorizedUserModels.Where(b => b.Delivery ?? false).Count() == 0)
            {
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForValidation(LocalizerComman["selectDeliveryUser"]));
                return;
            }
            overviewEdit = true;
            DisplayAllUser = true;
        }
        /// <summary>
        /// Leaves edit mode without validation and without reloading the list.
        /// </summary>
        protected void onAuthClose()
        {
            overviewEdit = true;
        }
        #endregion

    }
}
