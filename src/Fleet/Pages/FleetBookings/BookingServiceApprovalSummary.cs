/*
 * Backs a Blazor page that shows the service summary of one booking and lets the user approve or
 * reject each booked service and each pending additional work item. On initialisation it loads two
 * settings and then the summary for the booking passed in as a parameter. The approve methods
 * validate the user's choices, build a request on the ViewModel and post it. They then show an
 * outcome message and call Load again to refresh. Load must run first, because both approve
 * methods read ViewModel.getServiceSummaryModel. The ViewModel flags Loader and PageProcessing
 * drive progress state, and baseModel carries the page and action names for the load calls.
 */
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.VisualBasic;
using Azure.Core;
using Infrastructure.Wrapper;

namespace Fleet.Pages.FleetBookings
{
    public class BookingServiceApprovalSummaryBase : ComponentBase
    {
        [Inject] private IDisplayHelper DisplayHelper { get; set; }
        /// <summary>
        /// Holds every piece of state this class reads or writes: progress flags, the two settings,
        /// the loaded summary and the request objects that the approve methods fill before posting.
        /// </summary>
        public BookingServiceApprovalSummaryView ViewModel { get; set; } = new BookingServiceApprovalSummaryView();
        /// <summary>
        /// The booking whose Id is converted to int and used as the key for loading the summary and
        /// for both approval requests.
        /// </summary>
        [Parameter] public Application.Models.BookingModel? GetBookingByIdResponse { get; set; } = new Application.Models.BookingModel();
        #region Inject Params
        [Inject] private IBookingService BookingService { get; set; }
        [Inject] public IBookingRecommendationService BookingRecommendationService { get; set; }

        [Inject] private ISettingService SettingService { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public ILogger<BookedServicesDetailsBase> Logger { get; set; }
        [Inject] public IStringLocalizer<Resources.Bookings.ResourceMainBookings> Localizer { get; set; }
        [Inject] public IAccidentDamageService AccidentDamageService { get; set; }
        #endregion  
        private Application.Models.BookingSaveRecommendation bookingSaveRecommendation = new Application.Models.BookingSaveRecommendation();
        /// <summary>
        /// Shared by Load and SetGernalSetting; each call overwrites ActionName before making its
        /// service calls.
        /// </summary>
        private Application.Models.BaseModel baseModel = new Application.Models.BaseModel();
        protected override async Task OnInitializedAsync()
        {
            try
            {
                ViewModel.Loader = true;
                // Maps each possible IsApproved value to its localized label, so true pairs with
                // the approve text and false with the reject text.
                ViewModel.ServiceApprove = new Dictionary<bool, string>() { { true, @Localizer["approve"] }, { false, @Localizer["reject"] } };

                // Load catches and reports its own errors, so this catch mainly covers failures
                // while building the dictionary above.
                await Load();
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
            finally
            {
                // Clears the loader whether loading succeeded or threw.
                ViewModel.Loader = false;
            }

        }

        /// <summary>
        /// Leaves change mode by clearing both change flags; there are no awaits, so it completes
        /// synchronously.
        /// </summary>
        public async Task OnChangeServicesClose()
        {
            try
            {
                ViewModel.IsChangeServices = false;
                ViewModel.IsChangeEnabled = false;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServicesClose), Fleet.Helper.JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }
        /// <summary>
        /// Enters change mode; Loader is set and then cleared by the finally within the same
        /// synchronous call, so it ends false.
        /// </summary>
        public async Task OnChangeServices()
        {
            try
            {
                ViewModel.Loader = true;
                ViewModel.IsChangeServices = true;
                ViewModel.IsChangeEnabled = true;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnChangeServices), Fleet.Helper.JsonHelper.ToJson(new { ViewModel.IsChangeServices }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.Loader = false;
            }
        }

        /// <summary>
        /// Fetches the settings first and then the summary section named
        /// "ServiceAndPendingAdditionalWork", storing its Data on the ViewModel. Runs at start-up
        /// and again after each successful approval post, so the page shows the saved statuses.
        /// Errors are logged and shown rather than rethrown.
        /// </summary>
        protected async Task Load()
        {
            try
            {
                ViewModel.PageProcessing = true;
                await SetGernalSetting();
                // Must come after SetGernalSetting, because that method overwrites ActionName on
                // the shared baseModel.
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "Load";
                // A null response here throws when Data is read; the catch below logs it.
                var getServiceSummary = await BookingService.GetBookingServiceSummary<Application.Models.GetBookingServiceSummaryModel>(baseModel, Convert.ToInt32(GetBookingByIdResponse.Id), "ServiceAndPendingAdditionalWork");
                ViewModel.getServiceSummaryModel = getServiceSummary.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(Load), Fleet.Helper.JsonHelper.ToJson(new { GetBookingByIdResponse.Id, GetBookingByIdResponse, ViewModel.getServiceSummaryModel }));
                ValueStateManagement.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.PageProcessing=false;
            }
        }

        /// <summary>
        /// Reads the discount and FSL-price display settings as strings. When a response wrapper is
        /// null, the ViewModel keeps its previous value. Exceptions are logged and not rethrown, so
        /// Load still goes on to fetch the summary.
        /// </summary>
        private async Task SetGernalSetting()
        {
            try
            {
                baseModel.PageName = ViewModel.PageName;
                baseModel.ActionName = "SetGernalSetting";

                var discount = await SettingService.GetSettingValue<string>(baseModel, SettingConstant.DiscountEnabled);
                if (discount != null)
                    ViewModel.DiscountEnabled = discount.Data;

                var displayFSLPriceToManager = await SettingService.GetSettingValue<string>(baseModel, SettingConstant.DisplayFSLPriceToManager);
                if (displayFSLPriceToManager != null)
                    ViewModel.DisplayFSLPriceToManagerEnabled = displayFSLPriceToManager.Data;
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(SetGernalSetting), Fleet.Helper.JsonHelper.ToJson(new { GetBookingByIdResponse.Id, ViewModel.DiscountEnabled,GetBookingByIdResponse, ViewModel.DisplayFSLPriceToManagerEnabled }));
                ValueStateManagement.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
        }

        /// <summary>
        /// Keeps the reject-comment input in step with the choice for an additional work item.
        /// Approving clears any typed comment and disables the input, so switching from reject to
        /// approve discards the reason. A false or null choice enables the input.
        /// </summary>
        public void AdditionalOnChangeHandler(Application.Models.AdditionalWorkItemDetails model)
        {
            if (model.IsApproved == true)
            {
                model.ApproveRejectComment = null;
                model.ApproveRejectEnable = false;
            }
            else
            {
                model.ApproveRejectEnable = true;
            }
        }
        /// <summary>
        /// Same rule as AdditionalOnChangeHandler, applied to a booked service row.
        /// </summary>
        public void OnChangeHandler(Application.Models.ServicesDetails model)
        {           
            if (model.IsApproved == true)
            {
                model.ApproveRejectComment = null;
                model.ApproveRejectEnable = false;
            }
            else
            {
                model.ApproveRejectEnable = true;
            }
        }
        /// <summary>
        /// Builds and posts the approve or reject decisions for the pending additional work items.
        /// Items are checked in order, and the first one that is undecided, or rejected without a
        /// comment, shows a warning and returns before anything is posted.
        /// </summary>
        protected async Task ApproveRecommendation()
        {
            try
            {
                ViewModel.PageProcessing = true;

                ViewModel.BookingSaveRecommendation.BookingId = Convert.ToInt32(GetBookingByIdResponse.Id);
                ViewModel.BookingSaveRecommendation.PageName = ViewModel.PageName;
                ViewModel.BookingSaveRecommendation.ActionName = "Post";
                // A fresh list is created on each call, so items gathered before an earlier early
                // return do not carry over.
                ViewModel.BookingSaveRecommendation.BookingRecommendationItems = new List<Application.Models.BookingRecommendationItems>();

                // With no items, an empty list is posted; after success both counts on the message
                // check are 0, so the "approved" message is shown.
                foreach (var item in ViewModel.getServiceSummaryModel.CompanyPendingAdditionalWorkDetails.AdditionalWorkItemDetails)
                {
                    if (item.IsApproved == null)
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(@Localizer["approveAdditionalWork"]));
                        ViewModel.PageProcessing = false;
                        return;
                    }

                    if (item.IsApproved != null && item.IsApproved == false && string.IsNullOrEmpty(item.ApproveRejectComment))
                    {
                        ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(@Localizer["rejectReason"]));
                        ViewModel.PageProcessing = false;
                        return;
                    }
                    ViewModel.BookingSaveRecommendation.BookingRecommendationItems.Add(new Application.Models.BookingRecommendationItems()
                    {
                        Id = item.Id,
                        IsApproved = item.IsApproved == null ? false : item.IsApproved,
                        ApproveRejectComment = item.ApproveRejectComment,
                    });
                }

                ViewModel.BookingSaveRecommendation.BookingRecommendationItems = ViewModel.BookingSaveRecommendation.BookingRecommendationItems.ToList();
                ViewModel.BookingSaveRecommendation.ActionName = "Post";

                var result = await BookingRecommendationService.ApproveRecommendationById<bool>(ViewModel.BookingSaveRecommendation);
                // Cleared before the reload; Load sets PageProcessing again and its own finally
                // clears it.
                ViewModel.PageProcessing = false;

                if (result.Succeeded)
                {
                    // Picks the message by comparing counts. Example: 3 items with 2 approved
                    // gives 3 versus 2 approved and 1 rejected, so neither full match holds and
                    // the partial message is shown. All 3 approved shows the approved message, and
                    // all 3 rejected shows the rejected message.
                    if (ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Count() == ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == true).Count()) { ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(@Localizer["Additionalworkhasbeenapproved"])); }
                    else if (ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Count() == ViewModel.BookingSaveRecommendation?.BookingRecommendationItems?.Where(x => x.IsApproved == false).Count()) { ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(@Localizer["Additionalworkhasbeenrejected"])); }
                    else { ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(@Localizer["Additionalworkhasbeenpartiallyapproved"])); }                    
                    await Load();
                }
                else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                {
                    // Only the first returned message is shown; Messages is assumed non-null here.
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveRecommendation),Fleet.Helper.JsonHelper.ToJson(new {GetBookingByIdResponse.Id, ViewModel.getServiceSummaryModel, ViewModel.BookingSaveRecommendation }));
                ValueStateManagement.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.PageProcessing = false;
            }
        }
        /// <summary>
        /// Builds and posts per-service decisions for the booking. Services with
        /// DisableApproveRejectButton set skip both checks but are still added to the request.
        /// Enabled services must be decided, and a rejection needs a comment.
        /// </summary>
        protected async Task ApproveByService()
        {
            try
            {
                ViewModel.PageProcessing = true;

                var serviceDetails = ViewModel.getServiceSummaryModel.ServiceDetails.BookingServiceDetails.ToList();
                if (serviceDetails.Count > 0)
                {
                    // Reset on each call so repeated submits do not accumulate entries.
                    ViewModel.ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections = new List<Application.Models.ServicePackagePriceApprovalRejections>();
                    foreach (var item in serviceDetails)
                    {
                        // Disabled rows are exempt, so a disabled service with no decision passes
                        // this check.
                        if (!item.DisableApproveRejectButton && item.IsApproved == null)
                        {
                            ValueStateManagement.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(@Localizer["approveService"]));
                            ViewModel.PageProcessing = false;
                            return;
                        }

                        if (!item.DisableApproveRejectButton && item.IsApproved == false && string.IsNullOrEmpty(item.ApproveRejectComment))
                        {
                            ValueStateManagement.NotificationComponent.Show(DisplayHelper.DisplayMessageForWarning(@Localizer["rejectReason"]));
                            ViewModel.PageProcessing = false;
                            return;
                        }
                        // The request is keyed by BookingServiceId, not by the row's own Id. A
                        // null IsApproved, which can only reach here on a disabled row, is sent as
                        // false.
                        var servicePackagePriceApprovalRejections = new Application.Models.ServicePackagePriceApprovalRejections()
                        {
                            Id = item.BookingServiceId,
                            IsApproved = item == null || item.IsApproved == null ? false : item.IsApproved,
                            ApproveRejectComment = item?.ApproveRejectComment,
                        };
                        ViewModel.ApproveFleetBooking.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections.Add(servicePackagePriceApprovalRejections);
                    }
                }

                // Set only after validation passes, since a warning returns before this point.
                ViewModel.ApproveFleetBooking.BookingId = Convert.ToInt32(GetBookingByIdResponse.Id);
                ViewModel.ApproveFleetBooking.PageName = ViewModel.PageName;
                ViewModel.ApproveFleetBooking.ActionName = "Post";

                // Posts the collected service decisions for this booking through
                // BookingService.ApproveByPackage.
                var result = await BookingService.ApproveByPackage<bool>(ViewModel.ApproveFleetBooking);
                ViewModel.PageProcessing = false;

                if (result.Succeeded)
                {
                    // Same three-way message as for additional work, counted over all entries,
                    // disabled rows included. Example: one disabled row sent as false and one
                    // approved row gives 2 versus 1 and 1, so the partial message is shown.
                    if (ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Count() == ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == true).Count()) { ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(@Localizer["Bookinghasbeenapproved"])); }
                    else if (ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Count() == ViewModel.ApproveFleetBooking?.PriceMatrixDynamicServiceApprovalRejectionApprovalRejections?.Where(x => x.IsApproved == false).Count()) { ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(@Localizer["Bookinghasbeenrejected"])); }
                    else { ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForInfo(@Localizer["Bookinghasbeenpartiallyapproved"])); }                    
                    // Reloads so the updated service statuses and the button states are read back
                    // from the server.
                    await Load();
                }
                else if (result != null && !result.Succeeded && result.Messages.Count > 0)
                {
                    ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForValidation(result.Messages[0]));
                }
            }
            catch (Exception ex)
            {
                // Logs the loaded summary together with the request as it stood when the failure
                // happened.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(ApproveByService), Fleet.Helper.JsonHelper.ToJson(new { GetBookingByIdResponse.Id, ViewModel.getServiceSummaryModel, ViewModel.ApproveFleetBooking }));
                ValueStateManagement.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                ViewModel.PageProcessing = false;
            }
        }
    }


}
