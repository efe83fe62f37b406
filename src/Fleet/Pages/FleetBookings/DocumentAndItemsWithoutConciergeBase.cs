/*
 * Loads a booking's selected documents and items, then two catalogues of documents and items, and
 * marks each catalogue entry the booking has selected. OnInitializedAsync runs the three loads in
 * order, and the selected load must finish first: the shared and received loads read
 * vehicleDocumentAndItemsModel to set IsSelected. Shared entries are matched against the booking's
 * onboarding documents and received entries against its handover documents. Each load catches its
 * own exceptions, logs them with the request model and shows a localized error notification, so
 * one failed load does not stop the loads after it.
 */
using Application.Models;
using Fleet.Constants;
using Fleet.Helper;
using Fleet.Services.Interface;
using Fleet.StateManagement;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Localization;
using Fleet.Resources.Common;

namespace Fleet.Pages.FleetBookings
{
    public class DocumentAndItemsWithoutConciergeBase : ComponentBase
    {
        #region INJECT

        [Inject]
        public IDocumentsAndItemsService DocumentsAndItemsService { get; set; }

        [Inject]
        public GlobalValueState ValueStateManagement { get; set; }

        [Inject]
        private IBookingService BookingService { get; set; }

        [Inject]
        public ILogger<DocumentAndItemsWithoutConciergeBase> Logger { get; set; }

        [Inject]
        private IStringLocalizer<ResourceCommon> LocalizerComman { get; set; } = default!;

        #endregion

        #region PARAMETER

        [Parameter]
        public string BookingId { get; set; }

        #endregion

        #region VARIABLE
        /// <summary>
        /// Sent as PageName with every request this component makes.
        /// </summary>
        private readonly string pageName = "DocumentAndItemsWithoutConcierge";

        /// <summary>
        /// Starts as an empty model so the later loads can read its collections even when the fetch
        /// fails or returns no data.
        /// </summary>
        protected VehicleDocumentAndItemsModel vehicleDocumentAndItemsModel = new VehicleDocumentAndItemsModel();

        protected List<DocumentsAndItemsModel> SharedDocumemtAndItemsModel { get; set; } = new();

        protected List<DocumentsAndItemsModel> ReceivedDocumemtAndItemsModel { get; set; } = new();

        private DisplayHelper DisplayHelper { get; set; }

        #endregion

        #region LIFE CYCLE METHOD

        protected override async Task OnInitializedAsync()
        {
            try
            {
                // Created before any load because every catch block takes its error message from
                // it; the null-conditional calls cover a failure in this constructor.
                DisplayHelper = new DisplayHelper(LocalizerComman);
                // Keep this first: the next two loads copy selection flags from the model it
                // fills.
                await LoadSelectedDocumentsAndItems();
                await LoadSharedDocumentsAndItems();
                await LoadReceivedDocumentsAndItems();
            }
            catch (Exception ex)
            {
                // Reached only by exceptions outside the loads' own handlers, such as the
                // DisplayHelper constructor, since each load catches everything it throws.
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "OnInitializedAsync", Helper.JsonHelper.ToJson(new
                {
                    BookingId = BookingId
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

        #region LOAD DATA

        private async Task LoadSelectedDocumentsAndItems()
        {
            var validate = new BaseModel();
            try
            {
                // A non-numeric BookingId such as "abc" makes Convert.ToInt32 throw a
                // FormatException, which is caught below; a null BookingId converts to 0.
                validate.Id = Convert.ToInt32(BookingId);
                validate.PageName = pageName;
                validate.ActionName = "Get";

                var result = await BookingService.GetSelectedBookingDocumentAndItem<VehicleDocumentAndItemsModel>(validate, Convert.ToInt32(BookingId));
                // When Data is null, the empty default model is kept.
                if (result.Data != null)
                {
                    vehicleDocumentAndItemsModel = result.Data;
                }
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadSelectedDocumentsAndItems", Helper.JsonHelper.ToJson(new
                {
                    Validate = validate
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }

        }

        private async Task LoadSharedDocumentsAndItems()
        {
            var validate = new BaseModel();
            try
            {
                // Reset before the fetch so a failing request leaves an empty list.
                SharedDocumemtAndItemsModel = new List<DocumentsAndItemsModel>();

                validate.PageName = pageName;
                validate.ActionName = "LoadSharedDocumentsAndItems";

                // The request carries no booking id and differs from the received request only by
                // ActionName.
                var result = await DocumentsAndItemsService.GetByDocumentsName<DocumentsAndItemsModel>(validate);

                SharedDocumemtAndItemsModel = result.Data == null ? new List<DocumentsAndItemsModel>() : result.Data;

                // Skips marking when the booking has no onboarding documents; the catalogue is
                // still shown.
                if (vehicleDocumentAndItemsModel.VehicleOnBoardingDocuments != null && vehicleDocumentAndItemsModel.VehicleOnBoardingDocuments.Any())
                {
                    SharedDocumemtAndItemsModel.ForEach(x =>
                    {
                        // For example, the catalogue entry with Id 7 is marked when any onboarding
                        // record has DocumentAndItemId 7 and IsSelected true. Entries are never
                        // set back to false here, so a flag already true from the service stays
                        // true.
                        if (vehicleDocumentAndItemsModel.VehicleOnBoardingDocuments.Where(v => v.DocumentAndItemId == x.Id && v.IsSelected == true).Count() > 0)
                        {
                            x.IsSelected = true;
                        }
                    });
                }

                // Replaces the property with a new list holding the same item objects, so the
                // property now refers to a different list instance.
                SharedDocumemtAndItemsModel = new List<DocumentsAndItemsModel>(SharedDocumemtAndItemsModel);

            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadDocumentsAndItems", Helper.JsonHelper.ToJson(new
                {
                    Validate = validate
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }

        private async Task LoadReceivedDocumentsAndItems()
        {
            var validate = new BaseModel();
            try
            {
                ReceivedDocumemtAndItemsModel = new List<DocumentsAndItemsModel>();

                validate.PageName = pageName;
                validate.ActionName = "LoadReceivedDocumentsAndItems";

                var result = await DocumentsAndItemsService.GetByDocumentsName<DocumentsAndItemsModel>(validate);

                ReceivedDocumemtAndItemsModel = result.Data == null ? new List<DocumentsAndItemsModel>() : result.Data;

                // Same marking as the shared list, but matched against the booking's handover
                // documents.
                if (vehicleDocumentAndItemsModel.VehicleHandoverDocuments != null && vehicleDocumentAndItemsModel.VehicleHandoverDocuments.Any())
                {
                    ReceivedDocumemtAndItemsModel.ForEach(x =>
                    {
                        if (vehicleDocumentAndItemsModel.VehicleHandoverDocuments.Where(v => v.DocumentAndItemId == x.Id && v.IsSelected == true).Count() > 0)
                        {
                            x.IsSelected = true;
                        }
                    });
                }

                // Gives the property a new list instance holding the same items, as with the
                // shared list.
                ReceivedDocumemtAndItemsModel = new List<DocumentsAndItemsModel>(ReceivedDocumemtAndItemsModel);
            }
            catch (Exception ex)
            {
                Logger?.LogError(ex, LoggerErrorMessageConstant.ActionNameWithViewModel, "LoadDocumentsAndItems", Helper.JsonHelper.ToJson(new
                {
                    Validate = validate
                }));

                ValueStateManagement?.NotificationComponent?.Show(DisplayHelper?.DisplayMessageForExeception());
            }
        }
        #endregion

    }
}
