/*
 * Loads the booking and its additional work once on start. Each choice passed to
 * AdditionalWorkOnChangeHandler is then sent to the API at once as a one-item approval. The
 * pending-approval flag comes from the booking's status text. Load failures are logged and shown
 * through the shared notification, and the loader flag is cleared either way.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Resources.Common;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;

namespace Fleet.Pages.AdditionalService
{
    /// <summary>
    /// The booking's additional work: listed, and approved or rejected one by one while the booking awaits approval.
    /// </summary>
    public class AdditionalServicesListBase : ComponentBase
    {
        [Inject] public IBookingAdditionalService BookingAdditionalService { get; set; }
        [Inject] public IBookingService BookingService { get; set; }
        [Inject] public GlobalValueState ValueStateManagement { get; set; }
        [Inject] public IDisplayHelper DisplayHelper { get; set; }
        [Inject] public ILogger<AdditionalServicesListBase> Logger { get; set; }
        [Inject] private IStringLocalizer<ResourceCommon> Localizer { get; set; }

        [Parameter] public int BookingId { get; set; }

        protected readonly AdditionalServicesListView ViewModel = new AdditionalServicesListView();
        protected bool Loader = true;
        protected bool gridColumnDisplay = true;
        protected bool isPendingApproval;
        protected bool? ModifyServiceIsApproved;
        /// <summary>
        /// Maps the localized approve and reject labels to the values stored in IsApproved; it is
        /// filled in OnInitializedAsync because the localizer is injected after field initializers
        /// run.
        /// </summary>
        protected Dictionary<string, bool?> AdditonalServiceApprove = new Dictionary<string, bool?>();
        private readonly string pageName = "AdditionalServicesList";

        protected override async Task OnInitializedAsync()
        {
            // The same BaseModel, whose Id is the booking id, drives both the booking read and the
            // additional work list.
            var baseModel = new BaseModel { Id = BookingId, PageName = pageName, ActionName = "GetAll" };
            try
            {
                AdditonalServiceApprove = new Dictionary<string, bool?> { { Localizer["approve"], true }, { Localizer["reject"], false } };
                var booking = await BookingService.GetByBookingId<BookingModel>(baseModel, BookingId);
                // Exact text match: a missing booking or any other status leaves isPendingApproval
                // false.
                isPendingApproval = booking.Data?.Status == "Pending Approval";
                var response = await BookingAdditionalService.GetAll<GetAdditionalWorkByBookingIdResponseModel>(baseModel);
                // A null list becomes an empty one, so the ForEach below and the page never see
                // null.
                ViewModel.GetAdditionalWorkByBookingIdResponse = response.Data ?? new List<GetAdditionalWorkByBookingIdResponseModel>();
                // Only rejected work (IsApproved false) gets ApproveRejectEnable true; approved
                // (true) or undecided (null) work gets false.
                ViewModel.GetAdditionalWorkByBookingIdResponse.ForEach(work => work.ApproveRejectEnable = work.IsApproved == false);
                ViewModel.TotalRecord = response.TotalCount;
            }
            catch (Exception exception)
            {
                // Logs the action name with the booking id as JSON for context.
                Logger?.LogError(exception, LoggerErrorMessageConstant.ActionNameWithViewModel, nameof(OnInitializedAsync), JsonHelper.ToJson(new { BookingId }));
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForExeception());
            }
            finally
            {
                // Runs on success and failure alike, so the page always stops showing its loader.
                Loader = false;
            }
        }

        /// <summary>
        /// Receives the row whose IsApproved was just changed, sends only that row's decision, and
        /// reports the outcome.
        /// </summary>
        protected async Task AdditionalWorkOnChangeHandler(GetAdditionalWorkByBookingIdResponseModel work)
        {
            // Recomputed first so the flag follows the new choice: choosing reject sets it and
            // choosing approve clears it.
            work.ApproveRejectEnable = work.IsApproved == false;
            // A rejection needs a comment; with IsApproved false and a null or empty comment,
            // nothing is sent and a warning asks for the reason.
            if (work.IsApproved == false && string.IsNullOrEmpty(work.ApproveRejectComment))
            {
                work.IsApproved = null; // not kept as chosen: choosing it again once the reason is typed sends it
                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper.DisplayMessageForWarning(Localizer["rejectReason"]));
                return;
            }
            // Wraps the single row in a list, taking Price from the row's LabourCost.
            var approval = new ApproveFleetBookingModel
            {
                PageName = pageName,
                ActionName = "Approve",
                BookingId = BookingId,
                AdditionalServiceApprovalRejection = new List<AdditionalServiceApprovalRejection>
                {
                    new AdditionalServiceApprovalRejection { Id = work.Id, IsApproved = work.IsApproved, ApproveRejectComment = work.ApproveRejectComment, Description = work.Description, Price = work.LabourCost }
                }
            };
            var result = await BookingService.ApproveByPackage<bool>(approval);
            // On failure, shows the first API message, or the generic localized text when there is
            // none.
            ValueStateManagement?.NotificationComponent?.Show(result.Succeeded
                ? DisplayHelper.DisplayMessageForInfo(Localizer["changesUpdated"])
                : DisplayHelper.DisplayMessageForValidation(result.Messages.FirstOrDefault() ?? Localizer["somethingwentwrong"]));
        }
    }
}
